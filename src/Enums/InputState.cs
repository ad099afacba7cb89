namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>State of an input.</summary>
    public enum InputState
    {
        Normal, Active
    }
}
