/*
 * Carries one area-input assignment change to a client as plain ids. It is built from the unit's
 * AssignInputEvent.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos
{
    using System.Runtime.Serialization;
    using Events;

    /// <summary>An input assigned to or removed from an intrusion area.</summary>
    [DataContract]
    public class AssignInputDto
    {
        /// <summary>
        /// Copies the event's three values; the ids stay valid after the event object is gone.
        /// </summary>
        public AssignInputDto(AssignInputEvent e)
        {
            this.AreaId = e.AreaId;
            this.Assigned = e.Assigned;
            this.InputId = e.InputId;
        }

        [DataMember]
        public int AreaId { get; set; }
        [DataMember]
        public bool Assigned { get; set; }
        [DataMember]
        public int InputId { get; set; }
    }
}
