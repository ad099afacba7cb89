namespace Lantedor.IntrusionDetection.UnitSimulation.Events
{
    using System;
    using Enums;

    /// <summary>An entity added to or deleted from an intrusion unit; the sender is the entity.</summary>
    public class EntitiesChangeEventArgs : EventArgs
    {
        public EntitiesChangeEventArgs(EntityType entityType, EntityChangeType entityChangeType)
        {
            this.EntityType = entityType;
            this.EntityChangeType = entityChangeType;
        }

        public EntityType EntityType { get; }
        public EntityChangeType EntityChangeType { get; }
    }
}
