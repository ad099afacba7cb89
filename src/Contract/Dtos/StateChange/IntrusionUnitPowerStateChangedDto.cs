namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;
    using Enums;

    /// <summary>A change of the unit's power flags; it names no entity, so its UniqueId stays 0.</summary>
    [DataContract]
    public class IntrusionUnitPowerStateChangedDto : StateChangedDto<UnitStatusFlags>
    {
        public IntrusionUnitPowerStateChangedDto(UnitStatusFlags oldState, UnitStatusFlags newState, DateTime timestamp)
            : base(0, oldState, newState, timestamp)
        {
        }
    }
}
