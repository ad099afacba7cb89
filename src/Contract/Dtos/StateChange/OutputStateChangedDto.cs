/*
 * Reports an output's state change, such as the Active state the example sets through
 * TriggerOutput.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;
    using Enums;

    /// <summary>A change of an output's state.</summary>
    [DataContract]
    public class OutputStateChangedDto : StateChangedDto<OutputState>
    {
        public OutputStateChangedDto(int uniqueId, OutputState oldState, OutputState newState, DateTime timestamp)
            : base(uniqueId, oldState, newState, timestamp)
        {
        }
    }
}
