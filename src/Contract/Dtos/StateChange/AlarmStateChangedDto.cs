namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;
    using Enums;

    /// <summary>A change of an intrusion area's alarm state, with the input that raised it.</summary>
    [DataContract]
    public class AlarmStateChangedDto : StateChangedDto<AlarmState>
    {
        public AlarmStateChangedDto(int uniqueId, int sourceInput, AlarmState oldState, AlarmState newState, DateTime timestamp)
            : base(uniqueId, oldState, newState, timestamp)
        {
            this.SourceInput = sourceInput;
        }

        /// <summary>
        /// Id of the input that raised the alarm, 0 for none.
        /// </summary>
        [DataMember]
        public int SourceInput { get; set; }
    }
}
