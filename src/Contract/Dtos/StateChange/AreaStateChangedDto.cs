/*
 * Reports an area's move between Disarmed, MasterArmed and PerimeterArmed, as raised by
 * IntrusionArea.ArmArea and DisarmArea. The old and new states are stored by the base class.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;
    using Enums;

    /// <summary>A change of an intrusion area's arming state.</summary>
    [DataContract]
    public class AreaStateChangedDto : StateChangedDto<AreaState>
    {
        public AreaStateChangedDto(int uniqueId, AreaState oldState, AreaState newState, DateTime timestamp)
            : base(uniqueId, oldState, newState, timestamp)
        {
        }
    }
}
