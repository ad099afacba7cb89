/*
 * A wire snapshot of the unit and all of its areas, inputs and outputs.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>A snapshot of the whole simulated unit.</summary>
    [DataContract]
    public class CompleteModelDto
    {
        /// <summary>
        /// No constructor sets these properties, so each list stays null until whoever builds the
        /// snapshot assigns it.
        /// </summary>
        [DataMember]
        public List<IntrusionAreaDto> Areas { get; set; }
        [DataMember]
        public List<InputDto> Inputs { get; set; }
        [DataMember]
        public List<OutputDto> Outputs { get; set; }
        [DataMember]
        public IntrusionUnitDto Unit { get; set; }
    }
}
