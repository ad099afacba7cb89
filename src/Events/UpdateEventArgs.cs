/*
 * Carries the old and new value of any type, with the time the arguments were built.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Events
{
    using System;

    /// <summary>A value that changed from OldState to NewState.</summary>
    public class UpdateEventArgs<T> : EventArgs
    {
        public UpdateEventArgs(T oldState, T newState)
        {
            this.OldState = oldState;
            this.NewState = newState;
            // UTC time of construction, so build the arguments when the change happens.
            this.Timestamp = DateTime.UtcNow;
        }

        public T OldState { get; }
        public T NewState { get; }
        public DateTime Timestamp { get; }
    }
}
