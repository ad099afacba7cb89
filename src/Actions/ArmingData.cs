namespace Lantedor.IntrusionDetection.UnitSimulation.Actions
{
    using System.Runtime.Serialization;
    using Enums;

    /// <summary>The options of an arming action.</summary>
    [DataContract]
    public class ArmingData
    {
        [DataMember]
        public ArmingMode Mode { get; set; }
    }
}
