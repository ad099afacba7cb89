namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>State of an output.</summary>
    public enum OutputState
    {
        Normal, Active
    }
}
