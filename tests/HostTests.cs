namespace Lantedor.IntrusionDetection.UnitSimulation.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using Entities;
    using Enums;
    using Wcf.Server;
    using Xunit;

    /// <summary>Job 1: the host's lifecycle.</summary>
    public class HostTests
    {
        [Fact]
        public void StartOpensStopClosesAndStartAgainRebuildsAtNewAddress()
        {
            var unit = new IntrusionUnit(1);
            var server = new UnitSimulationServer(unit);
            var states = new List<CommunicationState>();
            server.StateChanged += (s, e) => states.Add(e.Value);

            server.Start(new Uri("net.tcp://localhost:48101/UnitSimulation"));
            Assert.Equal(CommunicationState.Opened, server.State);
            Assert.Equal(new[] { CommunicationState.Opening, CommunicationState.Opened }, states.ToArray());

            states.Clear();
            server.Stop();
            Assert.Equal(new[] { CommunicationState.Closed }, states.ToArray());
            Assert.Equal(CommunicationState.Closed, server.State);

            server.Start(new Uri("net.tcp://localhost:48102/Other"));
            Assert.Equal(CommunicationState.Opened, server.State);
            server.Dispose();
            Assert.Equal(CommunicationState.Closed, server.State);
            unit.State = IntrusionUnitState.Started;
            Assert.Equal(CommunicationState.Closed, server.State);
        }
    }
}
