/*
 * Checks how the server's net.tcp host opens and closes, both through Start, Stop and Dispose and
 * when the unit is Started or Stopped, reading State and the StateChanged events it raises.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Tests
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using Entities;
    using Enums;
    using Wcf.Server;
    using Xunit;

    /// <summary>
    /// The host's lifecycle, and the host following the unit. A client registers
    /// before each stop: Mono's host waits out its close timeout when stopped before it listens.
    /// </summary>
    public class HostTests
    {
        [Fact]
        public void StartOpensStopClosesStartAgainRebuildsAndDisposeLetsGoOfTheUnit()
        {
            var unit = new IntrusionUnit(1);
            var server = new UnitSimulationServer(unit);
            var states = new List<CommunicationState>();
            // Records each CommunicationState the host reports, in order.
            server.StateChanged += (s, e) => states.Add(e.Value);

            using (Client.Register(Client.Start(server)))
            {
                Assert.Equal(CommunicationState.Opened, server.State);
                Assert.Equal(new[] { CommunicationState.Opening, CommunicationState.Opened }, states.ToArray());
                // Cleared so the check after Stop sees only what stopping raised: Closed alone, no
                // Closing.
                states.Clear();
                // Stopped inside the using so the client aborts after the server, as
                // Client.Dispose asks.
                server.Stop();
            }
            Assert.Equal(new[] { CommunicationState.Closed }, states.ToArray());
            Assert.Equal(CommunicationState.Closed, server.State);

            // Start works again after Stop, at a new address.
            using (Client.Register(Client.Start(server)))
            {
                server.Dispose();
            }
            Assert.Equal(CommunicationState.Closed, server.State);
            // After Dispose the host no longer follows the unit: starting the unit leaves it
            // Closed.
            unit.State = IntrusionUnitState.Started;
            Assert.Equal(CommunicationState.Closed, server.State);
        }

        [Fact]
        public void HostClosesWhenTheUnitStopsAndReopensAtTheLastAddressWhenItStarts()
        {
            var unit = new IntrusionUnit(1);
            var server = new UnitSimulationServer(unit);
            var uri = Client.Start(server);
            using (Client.Register(uri))
            {
                // Starting the unit while the host is open leaves it open; a new client still
                // registers at the same address.
                unit.State = IntrusionUnitState.Started;
                using (Client.Register(uri))
                {
                    unit.State = IntrusionUnitState.Stopped;
                    Assert.Equal(CommunicationState.Closed, server.State);
                }
                // Starting the unit reopens the host at the address last given to Start, where the
                // next client registers.
                unit.State = IntrusionUnitState.Started;
                Assert.Equal(CommunicationState.Opened, server.State);
                using (Client.Register(uri))
                {
                    server.Dispose();
                }
            }
        }
    }
}
