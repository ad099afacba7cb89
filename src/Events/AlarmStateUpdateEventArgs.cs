namespace Lantedor.IntrusionDetection.UnitSimulation.Events
{
    using Enums;

    /// <summary>A change of an area's alarm state, with the input that raised it.</summary>
    public class AlarmStateUpdateEventArgs : UpdateEventArgs<AlarmState>
    {
        public AlarmStateUpdateEventArgs(AlarmState oldState, AlarmState newState, int sourceInput)
            : base(oldState, newState)
        {
            this.SourceInput = sourceInput;
        }

        /// <summary>
        /// Id of the input that raised the alarm, 0 for none.
        /// </summary>
        public int SourceInput { get; }
    }
}
