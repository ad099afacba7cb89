namespace Lantedor.IntrusionDetection.UnitSimulation.Enums
{
    /// <summary>Kind of entity added to or deleted from an intrusion unit.</summary>
    public enum EntityType
    {
        IntrusionArea, Input, Output
    }
}
