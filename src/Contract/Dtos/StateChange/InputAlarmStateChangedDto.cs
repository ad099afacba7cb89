/*
 * Reports an input's IsInAlarm flag flipping. Because it is a bool change, OldState is always the
 * opposite of NewState.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>A change of an input's alarm flag.</summary>
    [DataContract]
    public class InputAlarmStateChangedDto : StateChangedDto<bool>
    {
        public InputAlarmStateChangedDto(int uniqueId, bool oldState, bool newState, DateTime timestamp)
            : base(uniqueId, oldState, newState, timestamp)
        {
        }
    }
}
