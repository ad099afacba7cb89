/*
 * Holds one state change kept by the unit for the offline log: its kind, the entity's id, the
 * event data and its time, all read-only once built.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Events
{
    using System;
    using Enums;

    /// <summary>A state change kept by an intrusion unit for the offline log.</summary>
    public class StoredEvent
    {
        public StoredEvent(StateChangeType stateChangeType, int entityId, EventArgs args, DateTime timestamp)
        {
            this.StateChangeType = stateChangeType;
            this.EntityId = entityId;
            this.Args = args;
            this.Timestamp = timestamp;
        }

        public StateChangeType StateChangeType { get; }
        public int EntityId { get; }
        /// <summary>
        /// Typed as the base EventArgs, so a reader must cast it to the concrete arguments.
        /// </summary>
        public EventArgs Args { get; }
        public DateTime Timestamp { get; }
    }
}
