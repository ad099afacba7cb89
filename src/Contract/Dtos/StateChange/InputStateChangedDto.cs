/*
 * Reports an input's State change. It is one of the two subclasses BaseStateChangeDto declares as
 * known types, so it can travel inside GetOfflineLogs' base-typed result.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;
    using Enums;

    /// <summary>A change of an input's state.</summary>
    [DataContract]
    public class InputStateChangedDto : StateChangedDto<InputState>
    {
        public InputStateChangedDto(int uniqueId, InputState oldState, InputState newState, DateTime timestamp)
            : base(uniqueId, oldState, newState, timestamp)
        {
        }
    }
}
