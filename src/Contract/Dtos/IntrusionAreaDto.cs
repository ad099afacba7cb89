/*
 * Copies an intrusion area's alarm state, arming state, id and assigned input ids into a
 * serializable object for clients.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Entities;
    using Enums;

    /// <summary>An intrusion area as a client sees it.</summary>
    [DataContract]
    public class IntrusionAreaDto
    {
        public IntrusionAreaDto(IntrusionArea area)
        {
            this.AlarmState = area.AlarmState;
            // ToList copies the ids into a new list, so later assignments on the area leave this
            // DTO unchanged. The order follows the area's HashSet, which is unspecified.
            this.InputIds = area.InputIds.ToList();
            this.State = area.State;
            this.UniqueId = area.UniqueId;
        }

        [DataMember]
        public AlarmState AlarmState { get; set; }
        [DataMember]
        public List<int> InputIds { get; set; }
        [DataMember]
        public AreaState State { get; set; }
        [DataMember]
        public int UniqueId { get; set; }
    }
}
