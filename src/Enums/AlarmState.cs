namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>Alarm state of an intrusion area.</summary>
    public enum AlarmState
    {
        Normal, Active, Silenced
    }
}
