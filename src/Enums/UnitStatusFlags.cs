namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>Power faults of an intrusion unit.</summary>
    [System.Flags]
    public enum UnitStatusFlags
    {
        None = 0, AcFail = 1, BatteryFail = 2
    }
}
