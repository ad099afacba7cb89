namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>Whether an entity was added to or deleted from an intrusion unit.</summary>
    public enum EntityChangeType
    {
        Added, Deleted
    }
}
