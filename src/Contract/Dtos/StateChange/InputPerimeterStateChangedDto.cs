/*
 * Reports an input's IsPerimeter flag flipping. Since Entity.Update raises only on change, old and
 * new always differ.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>A change of an input's perimeter flag.</summary>
    [DataContract]
    public class InputPerimeterStateChangedDto : StateChangedDto<bool>
    {
        public InputPerimeterStateChangedDto(int uniqueId, bool oldState, bool newState, DateTime timestamp)
            : base(uniqueId, oldState, newState, timestamp)
        {
        }
    }
}
