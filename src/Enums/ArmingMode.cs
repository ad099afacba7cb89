namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>How an intrusion area is armed.</summary>
    public enum ArmingMode
    {
        Master, Perimeter
    }
}
