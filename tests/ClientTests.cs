/*
 * Drives a unit through a live server and a net.tcp client, checking which callbacks arrive, with
 * which ids and values, and which don't. Client.Next waits up to ten seconds for the named
 * callback in order, and NothingMore fails if any callback comes within half a second, so each
 * test checks both arrival and absence. Each using block disposes the server before its clients.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Tests
{
    using System;
    using System.Linq;
    using System.Threading;
    using Actions;
    using Entities;
    using Enums;
    using Wcf.Contract.Dtos;
    using Wcf.Contract.Dtos.StateChange;
    using Wcf.Server;
    using Xunit;

    /// <summary>Registration, state pushes, entities added and deleted.</summary>
    public class ClientTests
    {
        [Fact]
        public void SecondRegistrationReplacesFirstUnregisterStopsAndVanishedClientIsDropped()
        {
            var unit = new IntrusionUnit(1);
            var input = new Input(unit, 20);
            unit.Add(input);
            var server = new UnitSimulationServer(unit);
            var uri = Client.Start(server);
            // using blocks dispose in reverse, so the server stops before second and first abort,
            // the order Client.Dispose asks for.
            using (var first = Client.Register(uri))
            using (var second = Client.Register(uri))
            using (server)
            {
                // Both clients registered, yet only the second gets the change: the later
                // registration takes the place of the earlier one.
                input.State = InputState.Active;
                second.NextChange("InputStateChanged", 20, InputState.Normal, InputState.Active);
                first.NothingMore();
                second.Service.UnregisterClient();
                // After UnregisterClient this change must not reach the second client, as the
                // half-second wait below checks.
                input.State = InputState.Normal;
                second.NothingMore();

                // Registers and at once aborts, leaving the server holding a client whose channel
                // is gone.
                Client.Register(uri).Dispose();
                // Under Mono a push sent before the host has seen the connection close still succeeds.
                Thread.Sleep(500);
                // This change is pushed to the aborted client; the test needs it not to disturb
                // later clients.
                input.State = InputState.Active;
                // A second vanished client, so adding input 21 below is pushed to a dead channel
                // too.
                Client.Register(uri).Dispose();
                Thread.Sleep(500);
                var added = new Input(unit, 21);
                unit.Add(added);
                // A fresh registration must still get changes of the old input and of input 21,
                // added while only a dead client was registered.
                using (var next = Client.Register(uri))
                {
                    input.State = InputState.Normal;
                    next.NextChange("InputStateChanged", 20, InputState.Active, InputState.Normal);
                    added.State = InputState.Active;
                    next.NextChange("InputStateChanged", 21, InputState.Normal, InputState.Active);
                    // Stops the server before next is disposed, as Client.Dispose requires.
                    server.Dispose();
                }
            }
        }

        [Fact]
        public void EachChangeReachesTheClientWithItsIdsAndValuesAndAnUnchangedValueNothing()
        {
            // Entities are added before any client registers, so the first callback the client
            // sees is the alarm below.
            var unit = new IntrusionUnit(1);
            var area = new IntrusionArea(unit, 10);
            var input = new Input(unit, 20);
            var output = new Output(unit, 30);
            unit.Add(area);
            unit.Add(input);
            unit.Add(output);
            var server = new UnitSimulationServer(unit);
            using (var client = Client.Register(Client.Start(server)))
            using (server)
            {
                area.TriggerAlarm(20);
                // The input passed to TriggerAlarm comes back as SourceInput.
                Assert.Equal(20, client.Next<AlarmStateChangedDto>("AreaAlarmStateChanged").SourceInput);
                area.SilenceAlarm();
                client.NextChange("AreaAlarmStateChanged", 10, AlarmState.Active, AlarmState.Silenced);
                area.ArmArea(new ArmingData { Mode = ArmingMode.Perimeter });
                client.NextChange("AreaStateChanged", 10, AreaState.Disarmed, AreaState.PerimeterArmed);
                input.State = InputState.Active;
                client.NextChange("InputStateChanged", 20, InputState.Normal, InputState.Active);
                input.BypassedState = BypassedState.Bypassed;
                var bypass = client.Next<InputBypassStateChangedDto>("InputBypassStateChanged");
                // Only the id and the new bypass state are compared here.
                Assert.Equal(Tuple.Create(20, BypassedState.Bypassed), Tuple.Create(bypass.UniqueId, bypass.NewState));
                input.IsPerimeter = true;
                client.NextChange("InputPerimeterStateChanged", 20, false, true);
                input.IsTwentyFourHour = true;
                client.NextChange("InputTwentyFourHourStateChanged", 20, false, true);
                input.IsInAlarm = true;
                client.NextChange("InputAlarmStateChanged", 20, false, true);
                output.OutputState = OutputState.Active;
                client.NextChange("OutputStateChanged", 30, OutputState.Normal, OutputState.Active);
                unit.PowerState = UnitStatusFlags.AcFail | UnitStatusFlags.BatteryFail;
                // The power change carries id 0, not the unit's id 1, and goes from None to both
                // flags.
                client.NextChange("UnitPowerStateChanged", 0, UnitStatusFlags.None, UnitStatusFlags.AcFail | UnitStatusFlags.BatteryFail);
                unit.AssignInput(area, input, true);
                var assign = client.Next<AssignInputDto>("AssignInputChange");
                Assert.Equal(Tuple.Create(10, 20, true), Tuple.Create(assign.AreaId, assign.InputId, assign.Assigned));

                // Each call repeats a state already set above, so none may produce a callback.
                area.ArmArea(new ArmingData { Mode = ArmingMode.Perimeter });
                area.SilenceAlarm();
                input.IsPerimeter = true;
                output.OutputState = OutputState.Active;
                unit.AssignInput(area, input, true);
                client.NothingMore();
            }
        }

        [Fact]
        public void AddedEntitiesAreSentAndPushedAndDeletedOnesAreSentAndSilenced()
        {
            // The entities exist but join the unit only after the client registers, so each Add is
            // pushed.
            var unit = new IntrusionUnit(1);
            var area = new IntrusionArea(unit, 10);
            var input = new Input(unit, 20);
            var output = new Output(unit, 30);
            var server = new UnitSimulationServer(unit);
            using (var client = Client.Register(Client.Start(server)))
            using (server)
            {
                unit.Add(area);
                // Each addition arrives as an array holding just the new entity.
                Assert.Equal(10, client.Next<IntrusionAreaDto[]>("NewAreas").Single().UniqueId);
                unit.Add(input);
                Assert.Equal(20, client.Next<InputDto[]>("NewInputs").Single().UniqueId);
                unit.Add(output);
                Assert.Equal(30, client.Next<OutputDto[]>("NewOutputs").Single().UniqueId);
                area.TriggerAlarm();
                client.NextChange("AreaAlarmStateChanged", 10, AlarmState.Normal, AlarmState.Active);
                input.IsPerimeter = true;
                client.NextChange("InputPerimeterStateChanged", 20, false, true);
                output.OutputState = OutputState.Active;
                client.NextChange("OutputStateChanged", 30, OutputState.Normal, OutputState.Active);

                // Deleting pushes only the id of the deleted entity.
                unit.Delete(area);
                Assert.Equal(10, client.Next<int>("DeleteArea"));
                unit.Delete(input);
                Assert.Equal(20, client.Next<int>("DeleteInput"));
                unit.Delete(output);
                Assert.Equal(30, client.Next<int>("DeleteOutput"));
                // Changes to entities no longer in the unit must not be pushed; NothingMore gives
                // them half a second to show up.
                area.SilenceAlarm();
                input.IsPerimeter = false;
                output.OutputState = OutputState.Normal;
                client.NothingMore();
            }
        }
    }
}
