namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;
    using Enums;

    /// <summary>A change of an input's bypass state; only the new state is sent.</summary>
    [DataContract]
    public class InputBypassStateChangedDto : BaseStateChangeDto
    {
        public InputBypassStateChangedDto(int uniqueId, BypassedState newState, DateTime timestamp)
            : base(uniqueId, timestamp)
        {
            this.NewState = newState;
        }

        [DataMember]
        public BypassedState NewState { get; set; }
    }
}
