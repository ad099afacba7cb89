namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>Kind of state change stored by an intrusion unit.</summary>
    public enum StateChangeType
    {
        AlarmStateChange, InputStateChange
    }
}
