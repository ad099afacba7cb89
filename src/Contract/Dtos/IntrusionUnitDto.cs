/*
 * Copies the unit's power flags, state and id for clients. Its areas, inputs and outputs travel
 * separately in CompleteModelDto.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos
{
    using System.Runtime.Serialization;
    using Entities;
    using Enums;

    /// <summary>An intrusion unit as a client sees it.</summary>
    [DataContract]
    public class IntrusionUnitDto
    {
        /// <summary>
        /// The values are read once, at construction.
        /// </summary>
        public IntrusionUnitDto(IntrusionUnit unit)
        {
            this.PowerState = unit.PowerState;
            this.State = unit.State;
            this.UniqueId = unit.UniqueId;
        }

        [DataMember]
        public UnitStatusFlags PowerState { get; set; }
        [DataMember]
        public IntrusionUnitState State { get; set; }
        [DataMember]
        public int UniqueId { get; set; }
    }
}
