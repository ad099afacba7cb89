/*
 * Reports an input's IsTwentyFourHour flag flipping. As a bool change, its old and new values are
 * always opposite.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>A change of an input's 24-hour flag.</summary>
    [DataContract]
    public class InputTwentyFourHourStateChangedDto : StateChangedDto<bool>
    {
        public InputTwentyFourHourStateChangedDto(int uniqueId, bool oldState, bool newState, DateTime timestamp)
            : base(uniqueId, oldState, newState, timestamp)
        {
        }
    }
}
