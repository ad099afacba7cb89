namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>Arming state of an intrusion area.</summary>
    public enum AreaState
    {
        Disarmed, MasterArmed, PerimeterArmed
    }
}
