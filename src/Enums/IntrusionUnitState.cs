namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>Whether the simulated intrusion unit runs.</summary>
    public enum IntrusionUnitState
    {
        Stopped, Started
    }
}
