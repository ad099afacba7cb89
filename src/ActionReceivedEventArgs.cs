namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Server {
    /// <summary>
    /// Event that define the action made by the distant intrusion panel
    /// </summary>
    public class ActionReceivedEventArgs : System.EventArgs {
        /// <summary>
        /// Timestamp at which the action was received
        /// </summary>
        public System.DateTime Timestamp { get; private set; }

        /// <summary>
        /// Constructor for the event.
        /// </summary>
        /// <param name="actionType">Action type indicating what action happenned</param>
        public ActionReceivedEventArgs( ActionType actionType ) {
            // Only the action type is fixed at construction; the target IDs and ArmingData are set
            // afterwards by the caller, so any of them the caller leaves unset stays at its
            // default (0 or null).
            this.ActionType = actionType;
            // Captured in UTC when the args are built, so the time marks creation of the event,
            // not when handlers run, and does not shift with the local time zone.
            this.Timestamp = System.DateTime.UtcNow;
        }

        /// <summary>
        /// The ID of the intrusion unit that was targeted by the action.
        /// </summary>
        public int UnitId { get; set; }

        /// <summary>
        /// The ID of the area that was targeted by the action.
        /// </summary>
        public int AreaId { get; set; }

        /// <summary>
        /// The ID of the input that was targeted by the action.
        /// </summary>
        public int InputId { get; set; }

        /// <summary>
        /// The ID of the output that was targeted by the action.
        /// </summary>
        public int OutputId { get; set; }

        /// <summary>
        /// The type of action that was targeted.
        /// </summary>
        public ActionType ActionType { get; set; }

        /// <summary>
        /// The arming options used when the arming action was performed.
        /// </summary>
        public Actions.ArmingData ArmingData { get; set; }
    }
}
