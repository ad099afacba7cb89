/*
 * Copies an output's state and id into a serializable object for clients.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos
{
    using System.Runtime.Serialization;
    using Entities;
    using Enums;

    /// <summary>An output as a client sees it.</summary>
    [DataContract]
    public class OutputDto
    {
        /// <summary>
        /// This is a snapshot, so later changes to the Output do not reach it.
        /// </summary>
        public OutputDto(Output output)
        {
            this.OutputState = output.OutputState;
            this.UniqueId = output.UniqueId;
        }

        [DataMember]
        public OutputState OutputState { get; set; }
        [DataMember]
        public int UniqueId { get; set; }
    }
}
