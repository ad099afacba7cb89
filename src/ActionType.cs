namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Server {
    /// <summary>
    /// Type of action received by the simulation server
    /// </summary>
    public enum ActionType {
        /// <summary>
        /// Simulated panel use the acknowledge action on an intrusion area
        /// </summary>
        AcknowledgeAlarm,
        /// <summary>
        /// Simulated panel use the arming action on an intrusion area
        /// </summary>
        Arm,
        /// <summary>
        /// Simulated panel user trigger an alarm action on an intrusion area
        /// </summary>
        TriggerAlarm,
        /// <summary>
        /// Simulated panel user uses the action to disarm an intrusion area
        /// </summary>
        DisarmArea,
        /// <summary>
        /// Simulated panel user use the action to silence an alarm in an intrusion area
        /// </summary>
        SilenceAlarm,
        /// <summary>
        /// Simulated panel user use the action to bypass an input for an intrusion area
        /// </summary>
        InputBypass,
        /// <summary>
        /// Simulated panel user use the action to stop to bypass an input for an intrusion area
        /// </summary>
        InputUnbypass,
        /// <summary>
        /// Simulated panel user use the action to trigger the output on the intrusion panel.
        /// </summary>
        TriggerOutput,
    }
}
