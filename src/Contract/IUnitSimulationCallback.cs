/*
 * Lists each change the service can push to a client: state changes, assignments, and added or
 * deleted entities. Every operation is one-way, so the server never waits for a reply and gets no
 * client errors back.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract
{
    using System.ServiceModel;
    using Dtos;
    using Dtos.StateChange;

    /// <summary>The changes pushed to the registered client, one-way as a service call may be running.</summary>
    public interface IUnitSimulationCallback
    {
        /// <summary>
        /// SourceInput names the input that raised the alarm, or 0 for none.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void AreaAlarmStateChanged(AlarmStateChangedDto dto);
        [OperationContract(IsOneWay = true)]
        void AreaStateChanged(AreaStateChangedDto dto);
        /// <summary>
        /// This is sent for both an assignment and a removal; Assigned tells them apart.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void AssignInputChange(AssignInputDto dto);
        /// <summary>
        /// A deletion carries only the id, because the entity no longer exists to be copied.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DeleteArea(int areaId);
        [OperationContract(IsOneWay = true)]
        void DeleteInput(int inputId);
        [OperationContract(IsOneWay = true)]
        void DeleteOutput(int outputId);
        [OperationContract(IsOneWay = true)]
        void InputAlarmStateChanged(InputAlarmStateChangedDto dto);
        /// <summary>
        /// Only the new bypass state is sent, so the client must keep the previous value itself to
        /// show a transition.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void InputBypassStateChanged(InputBypassStateChangedDto dto);
        [OperationContract(IsOneWay = true)]
        void InputPerimeterStateChanged(InputPerimeterStateChangedDto dto);
        [OperationContract(IsOneWay = true)]
        void InputStateChanged(InputStateChangedDto dto);
        [OperationContract(IsOneWay = true)]
        void InputTwentyFourHourStateChanged(InputTwentyFourHourStateChangedDto dto);
        /// <summary>
        /// The New callbacks carry arrays, so several added entities can arrive in one call.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void NewAreas(IntrusionAreaDto[] areas);
        [OperationContract(IsOneWay = true)]
        void NewInputs(InputDto[] inputs);
        [OperationContract(IsOneWay = true)]
        void NewOutputs(OutputDto[] outputs);
        [OperationContract(IsOneWay = true)]
        void OutputStateChanged(OutputStateChangedDto dto);
        /// <summary>
        /// The DTO's UniqueId is 0, since the power flags belong to the unit and not to a single
        /// entity.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UnitPowerStateChanged(IntrusionUnitPowerStateChangedDto dto);
    }
}
