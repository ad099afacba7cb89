/*
 * Defines the request-reply operations a remote client calls to act on areas, inputs and outputs
 * and to read the model and the offline log. CallbackContract pairs the service with
 * IUnitSimulationCallback, so it needs a duplex binding such as net.tcp.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Actions;
    using Dtos;
    using Dtos.StateChange;
    using Enums;

    /// <summary>The operations a remote client calls on the unit simulation.</summary>
    [ServiceContract(CallbackContract = typeof(IUnitSimulationCallback))]
    public interface IUnitSimulationService
    {
        [OperationContract]
        Task<bool> AcknowledgeIntrusionAreaAlarm(int areaId);
        /// <summary>
        /// Returns a bool result for the action; the example prints it for an unknown area id.
        /// </summary>
        [OperationContract]
        Task<bool> ArmIntrusionArea(int areaId, ArmingData armingData);
        [OperationContract]
        Task<bool> BypassInput(int inputId);
        [OperationContract]
        Task<bool> ConnectionStillOpen();
        [OperationContract]
        Task<bool> DisarmIntrusionArea(int areaId);
        [OperationContract]
        Task<CompleteModelDto> GetCompleteModel();
        /// <summary>
        /// The since and clear parameters match those of IntrusionUnit.GetStoredEvents.
        /// </summary>
        [OperationContract]
        Task<IEnumerable<BaseStateChangeDto>> GetOfflineLogs(DateTime since, bool clear);
        /// <summary>
        /// Both registration operations return void, but they are not one-way, so the caller waits
        /// until the server has handled them.
        /// </summary>
        [OperationContract]
        void RegisterClient();
        [OperationContract]
        Task<bool> SilenceIntrusionAreaAlarm(int areaId);
        [OperationContract]
        Task<bool> TriggerIntrusionAlarm(int areaId);
        [OperationContract]
        Task<bool> TriggerOutput(int outputId, OutputState outputState);
        [OperationContract]
        Task<bool> UnbypassInput(int inputId);
        [OperationContract]
        void UnregisterClient();
    }
}
