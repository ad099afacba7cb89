namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Server {
    /// <summary>
    /// The simulation WCF server.
    /// </summary>
    public interface IUnitSimulationServer : Contract.IUnitSimulationService {
        /// <summary>
        /// Start the WCF server at the URI specified.
        /// </summary>
        void Start( System.Uri uri );

        /// <summary>
        /// Stops the WCF server.
        /// </summary>
        void Stop();

        /// <summary>
        /// The state of the WCF server.
        /// </summary>
        System.ServiceModel.CommunicationState State { get; }

        /// <summary>
        /// Raised when an action is received by this simulator.
        /// </summary>
        event System.EventHandler<ActionReceivedEventArgs> ActionReceived;

        /// <summary>
        /// Raised when the state of the WCF server has changed.
        /// </summary>
        event System.EventHandler<EventArgs<System.ServiceModel.CommunicationState>> StateChanged;

        /// <summary>
        /// The unit from the wrapped unit simulation, to be used in the simulator.
        /// </summary>
        Entities.IntrusionUnit SimulatedUnit { get; }
    }
}
