namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>A state change of one entity, as pushed to or read by a client.</summary>
    [DataContract]
    [KnownType(typeof(AlarmStateChangedDto))]
    [KnownType(typeof(InputStateChangedDto))]
    public abstract class BaseStateChangeDto
    {
        protected BaseStateChangeDto(int uniqueId, DateTime timestamp)
        {
            this.UniqueId = uniqueId;
            this.Timestamp = timestamp;
        }

        [DataMember]
        public DateTime Timestamp { get; set; }
        [DataMember]
        public int UniqueId { get; set; }
    }
}
