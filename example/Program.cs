/*
 * Builds a simulated unit with two areas, three inputs and one output, hosts it in a
 * UnitSimulationServer on a net.tcp address, and connects a duplex client whose Callback prints
 * every pushed change. Actions are then run on the server object, and properties are also changed
 * directly on the entities. After a short pause the program reads the complete model and the
 * offline log. The client unregisters before the server stops, and the factory is aborted last.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Example
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;
    using Actions;
    using Entities;
    using Enums;
    using Wcf.Contract;
    using Wcf.Contract.Dtos;
    using Wcf.Contract.Dtos.StateChange;
    using Wcf.Server;

    /// <summary>Runs a simulated unit behind the server and drives it as a remote client would.</summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // The unit passes null to Entity, so its IntrusionUnit property refers to itself.
            var unit = new IntrusionUnit(1);
            var areas = new[] { new IntrusionArea(unit, 10), new IntrusionArea(unit, 11) };
            var inputs = new[] { new Input(unit, 20), new Input(unit, 21), new Input(unit, 22) };
            foreach (var area in areas) { unit.Add(area); }
            foreach (var input in inputs) { unit.Add(input); }
            unit.Add(new Output(unit, 30));
            // Inputs 20 and 21 go to area 10 and input 22 to area 11. Each call changes the area's
            // set, so AssignInputChanged is raised three times.
            unit.AssignInput(areas[0], inputs[0], true);
            unit.AssignInput(areas[0], inputs[1], true);
            unit.AssignInput(areas[1], inputs[2], true);

            // 127.0.0.1 rather than localhost: Mono listens on every interface for localhost.
            var uri = new Uri("net.tcp://127.0.0.1:" + (args.Length > 0 ? args[0] : "48100") + "/UnitSimulation");
            var server = new UnitSimulationServer(unit);
            // Server-side events are printed with a prefix so they can be told apart from the
            // client's callback lines.
            server.StateChanged += (s, e) => Console.WriteLine("server: " + e.Value);
            server.ActionReceived += (s, e) => Console.WriteLine("action: {0} unit {1} area {2} input {3} output {4}", e.ActionType, e.UnitId, e.AreaId, e.InputId, e.OutputId);
            server.Start(uri);

            // The InstanceContext wraps the Callback object, which receives the server's pushed
            // calls over this duplex TCP channel.
            var factory = new DuplexChannelFactory<IUnitSimulationService>(new InstanceContext(new Callback()), new NetTcpBinding(), new EndpointAddress(uri));
            var client = factory.CreateChannel();
            // RegisterClient is not one-way, so it returns only after the server has handled it.
            client.RegisterClient();
            Console.WriteLine("client registered at " + uri);

            // The Task-returning operations are called on the server object: Mono's WCF cannot return their replies.
            Console.WriteLine("arm area 10: " + server.ArmIntrusionArea(10, new ArmingData { Mode = ArmingMode.Master }).Result);
            Console.WriteLine("trigger alarm in area 10: " + server.TriggerIntrusionAlarm(10).Result);
            Console.WriteLine("bypass input 21: " + server.BypassInput(21).Result);
            Console.WriteLine("trigger output 30: " + server.TriggerOutput(30, OutputState.Active).Result);
            // Area 99 was never added to the unit, and ArmingData's Mode keeps its default value,
            // Master.
            Console.WriteLine("arm unknown area 99: " + server.ArmIntrusionArea(99, new ArmingData()).Result);
            // This changes the model directly rather than through the service. The setter raises
            // Input.StateChanged, which the unit stores in its offline log because input 20 was
            // added.
            inputs[0].State = InputState.Active;
            // This raises the unit's PowerStateChanged event; the unit does not store power
            // changes in its offline log.
            unit.PowerState = UnitStatusFlags.AcFail;
            // The callbacks are one-way: give them time to arrive before reading the model.
            Thread.Sleep(500);

            var model = server.GetCompleteModel().Result;
            Console.WriteLine("model: {0} areas, {1} inputs, {2} outputs", model.Areas.Count, model.Inputs.Count, model.Outputs.Count);
            // DateTime.MinValue is the earliest DateTime, so no entry is excluded by its time;
            // true passes clear.
            foreach (var log in server.GetOfflineLogs(DateTime.MinValue, true).Result)
            {
                // The items are typed as the abstract BaseStateChangeDto, so GetType().Name shows
                // the concrete change class.
                Console.WriteLine("offline log: {0} of {1} at {2:O}", log.GetType().Name, log.UniqueId, log.Timestamp);
            }

            // The client unregisters while the server is still listening; Abort then drops the
            // factory and its channel without a close handshake.
            client.UnregisterClient();
            server.Stop();
            factory.Abort();
        }

        /// <summary>Prints each callback the client gets.</summary>
        [CallbackBehavior(UseSynchronizationContext = false)]
        class Callback : IUnitSimulationCallback
        {
            /// <summary>
            /// T is inferred from the DTO, so this one helper prints every change that carries both
            /// an old and a new state.
            /// </summary>
            static void Print<T>(string name, StateChangedDto<T> dto)
            {
                Console.WriteLine("callback: {0} {1}: {2} -> {3}", name, dto.UniqueId, dto.OldState, dto.NewState);
            }

            public void AreaAlarmStateChanged(AlarmStateChangedDto dto) { Print("area alarm (source input " + dto.SourceInput + ")", dto); }
            public void AreaStateChanged(AreaStateChangedDto dto) { Print("area", dto); }
            public void AssignInputChange(AssignInputDto dto) { Console.WriteLine("callback: input {0} assigned to area {1}: {2}", dto.InputId, dto.AreaId, dto.Assigned); }
            public void DeleteArea(int areaId) { Console.WriteLine("callback: area {0} deleted", areaId); }
            public void DeleteInput(int inputId) { Console.WriteLine("callback: input {0} deleted", inputId); }
            public void DeleteOutput(int outputId) { Console.WriteLine("callback: output {0} deleted", outputId); }
            public void InputAlarmStateChanged(InputAlarmStateChangedDto dto) { Print("input alarm", dto); }
            /// <summary>
            /// InputBypassStateChangedDto has no OldState, so it cannot go through Print.
            /// </summary>
            public void InputBypassStateChanged(InputBypassStateChangedDto dto) { Console.WriteLine("callback: input bypass {0}: {1}", dto.UniqueId, dto.NewState); }
            public void InputPerimeterStateChanged(InputPerimeterStateChangedDto dto) { Print("input perimeter", dto); }
            public void InputStateChanged(InputStateChangedDto dto) { Print("input", dto); }
            public void InputTwentyFourHourStateChanged(InputTwentyFourHourStateChangedDto dto) { Print("input 24-hour", dto); }
            public void NewAreas(IntrusionAreaDto[] areas) { Console.WriteLine("callback: new areas " + string.Join(", ", areas.Select(a => a.UniqueId))); }
            public void NewInputs(InputDto[] inputs) { Console.WriteLine("callback: new inputs " + string.Join(", ", inputs.Select(i => i.UniqueId))); }
            public void NewOutputs(OutputDto[] outputs) { Console.WriteLine("callback: new outputs " + string.Join(", ", outputs.Select(o => o.UniqueId))); }
            public void OutputStateChanged(OutputStateChangedDto dto) { Print("output", dto); }
            public void UnitPowerStateChanged(IntrusionUnitPowerStateChangedDto dto) { Print("unit power", dto); }
        }
    }
}
