namespace Lantedor.IntrusionDetection.UnitSimulation.Entities
{
    using System;
    using System.Collections.Generic;
    using Events;
    using Utilities;

    /// <summary>Base of the simulated entities: identity, owning unit, and the set-and-raise step.</summary>
    public abstract class Entity
    {
        /// <summary>
        /// An intrusion unit passes null and is its own unit.
        /// </summary>
        protected Entity(IntrusionUnit unit, int uniqueId)
        {
            this.IntrusionUnit = unit ?? this as IntrusionUnit;
            this.UniqueId = uniqueId;
        }

        public IntrusionUnit IntrusionUnit { get; }
        public int UniqueId { get; }

        /// <summary>
        /// Stores the value and raises the event, with this entity as sender, only when it changes.
        /// </summary>
        protected void Update<T>(ref T field, T value, EventHandler<UpdateEventArgs<T>> handler)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            var oldState = field;
            field = value;
            handler.Raise(this, new UpdateEventArgs<T>(oldState, value));
        }
    }
}
