namespace Lantedor.IntrusionDetection.UnitSimulation.Events
{
    using System;

    /// <summary>An input assigned to or removed from an intrusion area.</summary>
    public class AssignInputEvent : EventArgs
    {
        public AssignInputEvent(int areaId, int inputId, bool assigned)
        {
            this.AreaId = areaId;
            this.InputId = inputId;
            this.Assigned = assigned;
        }

        public int AreaId { get; }
        public int InputId { get; }
        public bool Assigned { get; }
    }
}
