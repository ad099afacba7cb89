namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>Whether an input is bypassed.</summary>
    public enum BypassedState
    {
        NotBypassed, Bypassed
    }
}
