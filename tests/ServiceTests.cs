/*
 * Calls each service operation directly on the server object and checks three things: the
 * Task<bool> result, the callback the registered client receives, and the ActionReceived event.
 * The handler records each action as a line with its type, ids, arming mode and the entity states
 * at that moment, so the expected lines prove the event is raised before the change is applied.
 * Each test gets a fresh unit, server and client from the constructor and Dispose.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Actions;
    using Entities;
    using Enums;
    using Wcf.Contract.Dtos.StateChange;
    using Wcf.Server;
    using Xunit;

    /// <summary>
    /// The service operations, called on the server object (see "Under Mono" in the
    /// README), on a unit with area 10, input 20 assigned to it, and output 30.
    /// </summary>
    public class ServiceTests : IDisposable
    {
        readonly List<string> m_actions = new List<string>();
        readonly IntrusionArea m_area;
        readonly Client m_client;
        readonly Input m_input;
        readonly Output m_output;
        readonly UnitSimulationServer m_server;
        readonly IntrusionUnit m_unit = new IntrusionUnit(1);

        public ServiceTests()
        {
            m_area = new IntrusionArea(m_unit, 10);
            m_input = new Input(m_unit, 20);
            m_output = new Output(m_unit, 30);
            m_unit.Add(m_area);
            m_unit.Add(m_input);
            m_unit.Add(m_output);
            // Input 20 is assigned to area 10 before the server is built, which the complete model
            // test relies on.
            m_unit.AssignInput(m_area, m_input, true);
            m_server = new UnitSimulationServer(m_unit);
            // Starts the host at a new address and registers a client, so each test can check
            // pushes.
            m_client = Client.Register(Client.Start(m_server));
            // Each action is recorded with the states it finds, which must be those before the change.
            m_server.ActionReceived += (s, e) => m_actions.Add(string.Join(" ", e.ActionType, e.UnitId, e.AreaId, e.InputId, e.OutputId,
                e.ArmingData?.Mode, m_area.State, m_area.AlarmState, m_input.BypassedState, m_output.OutputState));
        }

        public void Dispose()
        {
            // Server before client: Client.Dispose asks for the server to be stopped first.
            m_server.Dispose();
            m_client.Dispose();
        }

        [Fact]
        public void AreaActionsAreAnnouncedThenChangeTheArea()
        {
            // Each operation is called on the server directly and its bool result read
            // synchronously through Result.
            Assert.True(m_server.ArmIntrusionArea(10, new ArmingData { Mode = ArmingMode.Master }).Result);
            m_client.NextChange("AreaStateChanged", 10, AreaState.Disarmed, AreaState.MasterArmed);
            Assert.True(m_server.TriggerIntrusionAlarm(10).Result);
            m_client.NextChange("AreaAlarmStateChanged", 10, AlarmState.Normal, AlarmState.Active);
            Assert.True(m_server.SilenceIntrusionAreaAlarm(10).Result);
            m_client.NextChange("AreaAlarmStateChanged", 10, AlarmState.Active, AlarmState.Silenced);
            Assert.True(m_server.AcknowledgeIntrusionAreaAlarm(10).Result);
            m_client.NextChange("AreaAlarmStateChanged", 10, AlarmState.Silenced, AlarmState.Normal);
            Assert.True(m_server.DisarmIntrusionArea(10).Result);
            m_client.NextChange("AreaStateChanged", 10, AreaState.MasterArmed, AreaState.Disarmed);
            // Ids an action doesn't use print as 0 and a missing arming mode as an empty field,
            // hence the double spaces; each line shows the area state before its change, as
            // MasterArmed for DisarmArea.
            Assert.Equal(new[]
            {
                "Arm 1 10 0 0 Master Disarmed Normal NotBypassed Normal",
                "TriggerAlarm 1 10 0 0  MasterArmed Normal NotBypassed Normal",
                "SilenceAlarm 1 10 0 0  MasterArmed Active NotBypassed Normal",
                "AcknowledgeAlarm 1 10 0 0  MasterArmed Silenced NotBypassed Normal",
                "DisarmArea 1 10 0 0  MasterArmed Normal NotBypassed Normal",
            }, m_actions);
        }

        [Fact]
        public void InputActionsAreAnnouncedThenChangeTheBypass()
        {
            // Only the new bypass state of each push is checked.
            Assert.True(m_server.BypassInput(20).Result);
            Assert.Equal(BypassedState.Bypassed, m_client.Next<InputBypassStateChangedDto>("InputBypassStateChanged").NewState);
            Assert.True(m_server.UnbypassInput(20).Result);
            Assert.Equal(BypassedState.NotBypassed, m_client.Next<InputBypassStateChangedDto>("InputBypassStateChanged").NewState);
            // The unbypass line still reads Bypassed: the event fires before the input changes.
            Assert.Equal(new[]
            {
                "InputBypass 1 0 20 0  Disarmed Normal NotBypassed Normal",
                "InputUnbypass 1 0 20 0  Disarmed Normal Bypassed Normal",
            }, m_actions);
        }

        [Fact]
        public void OutputActionIsAnnouncedThenSetsTheOutput()
        {
            Assert.True(m_server.TriggerOutput(30, OutputState.Active).Result);
            m_client.NextChange("OutputStateChanged", 30, OutputState.Normal, OutputState.Active);
            // Output 30 is still Normal when the action is recorded.
            Assert.Equal(new[] { "TriggerOutput 1 0 0 30  Disarmed Normal NotBypassed Normal" }, m_actions);
        }

        [Fact]
        public void ActionsOnUnknownIdsReturnFalseAndRaiseNothing()
        {
            // Each id is one of another kind of entity, so a lookup in the wrong collection finds it.
            Assert.False(m_server.AcknowledgeIntrusionAreaAlarm(20).Result);
            // Area operations get input or output ids, and the input and output operations get ids
            // of other kinds.
            Assert.False(m_server.ArmIntrusionArea(20, new ArmingData()).Result);
            Assert.False(m_server.DisarmIntrusionArea(30).Result);
            Assert.False(m_server.SilenceIntrusionAreaAlarm(20).Result);
            Assert.False(m_server.TriggerIntrusionAlarm(30).Result);
            Assert.False(m_server.BypassInput(10).Result);
            Assert.False(m_server.UnbypassInput(30).Result);
            Assert.False(m_server.TriggerOutput(20, OutputState.Active).Result);
            // A false result comes with no ActionReceived event and no push to the client.
            Assert.Empty(m_actions);
            m_client.NothingMore();
        }

        [Fact]
        public void CompleteModelHoldsTheUnitAndEveryEntity()
        {
            // Changes made before the call must show in the model it returns.
            m_unit.PowerState = UnitStatusFlags.AcFail;
            m_input.IsPerimeter = true;
            m_output.OutputState = OutputState.Active;
            var model = m_server.GetCompleteModel().Result;
            Assert.Equal(Tuple.Create(1, UnitStatusFlags.AcFail), Tuple.Create(model.Unit.UniqueId, model.Unit.PowerState));
            // The area lists the input assigned in the constructor.
            Assert.Equal(new[] { 20 }, model.Areas.Single(a => a.UniqueId == 10).InputIds);
            Assert.True(model.Inputs.Single(i => i.UniqueId == 20).IsPerimeter);
            Assert.Equal(OutputState.Active, model.Outputs.Single(o => o.UniqueId == 30).OutputState);
        }

        [Fact]
        public void OfflineLogHoldsTheStoredChangesSinceTheGivenTimeUntilCleared()
        {
            // Triggering the alarm and changing the input both add stored events; since takes the
            // input change's own timestamp.
            m_area.TriggerAlarm(20);
            m_input.State = InputState.Active;
            var since = m_unit.GetStoredEvents(DateTime.MinValue, false).Last().Timestamp;
            // Arming stores no event, as the count of two below shows, while silencing the alarm
            // does.
            m_area.ArmArea(new ArmingData());
            m_area.SilenceAlarm();

            // true clears the log after reading; the input change stamped exactly at since is
            // returned, so the bound includes it, and entries come oldest first.
            var logs = m_server.GetOfflineLogs(since, true).Result.ToList();
            Assert.Equal(2, logs.Count);
            var input = (InputStateChangedDto)logs[0];
            Assert.Equal(Tuple.Create(20, InputState.Normal, InputState.Active), Tuple.Create(input.UniqueId, input.OldState, input.NewState));
            var alarm = (AlarmStateChangedDto)logs[1];
            Assert.Equal(Tuple.Create(10, AlarmState.Active, AlarmState.Silenced), Tuple.Create(alarm.UniqueId, alarm.OldState, alarm.NewState));

            // The input is deleted before its state changes, so that change must not be stored and
            // the empty log also shows the earlier clear.
            m_unit.Delete(m_input);
            m_input.State = InputState.Normal;
            Assert.Empty(m_server.GetOfflineLogs(DateTime.MinValue, false).Result);
        }

        [Fact]
        public void ConnectionStillOpenAnswersTrue()
        {
            // Answers true while the host runs.
            Assert.True(m_server.ConnectionStillOpen().Result);
        }
    }
}
