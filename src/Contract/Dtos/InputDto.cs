/*
 * Copies the five state values and the id of an Input into a serializable object for clients.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos
{
    using System.Runtime.Serialization;
    using Entities;
    using Enums;

    /// <summary>An input as a client sees it.</summary>
    [DataContract]
    public class InputDto
    {
        /// <summary>
        /// The values are read once, here; later changes to the Input are not reflected.
        /// DataContractSerializer does not run this constructor when it deserializes, so a client
        /// needs no Input object.
        /// </summary>
        public InputDto(Input input)
        {
            this.BypassedState = input.BypassedState;
            this.IsInAlarm = input.IsInAlarm;
            this.IsPerimeter = input.IsPerimeter;
            this.IsTwentyFourHour = input.IsTwentyFourHour;
            this.State = input.State;
            this.UniqueId = input.UniqueId;
        }

        [DataMember]
        public BypassedState BypassedState { get; set; }
        [DataMember]
        public bool IsInAlarm { get; set; }
        [DataMember]
        public bool IsPerimeter { get; set; }
        [DataMember]
        public bool IsTwentyFourHour { get; set; }
        [DataMember]
        public InputState State { get; set; }
        [DataMember]
        public int UniqueId { get; set; }
    }
}
