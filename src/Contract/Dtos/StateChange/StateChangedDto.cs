/*
 * A generic base that adds OldState and NewState, typed by T, to the id and timestamp in
 * BaseStateChangeDto. Each concrete change class fixes T to an enum or to bool.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>A state change that carries the old and the new value.</summary>
    [DataContract]
    public abstract class StateChangedDto<T> : BaseStateChangeDto
    {
        /// <summary>
        /// The id and timestamp go to the base constructor; this constructor sets only the two
        /// state values.
        /// </summary>
        protected StateChangedDto(int uniqueId, T oldState, T newState, DateTime timestamp)
            : base(uniqueId, timestamp)
        {
            this.OldState = oldState;
            this.NewState = newState;
        }

        [DataMember]
        public T NewState { get; set; }
        [DataMember]
        public T OldState { get; set; }
    }
}
