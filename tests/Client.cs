// One test at a time, so that on two cores the timing Mono's WCF needs (see Dispose) holds.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Lantedor.IntrusionDetection.UnitSimulation.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.ServiceModel;
    using System.Threading;
    using Wcf.Contract;
    using Wcf.Contract.Dtos;
    using Wcf.Contract.Dtos.StateChange;
    using Wcf.Server;
    using Xunit;

    /// <summary>A remote client over net.tcp that records the callbacks it gets, in order.</summary>
    [CallbackBehavior(UseSynchronizationContext = false)]
    public sealed class Client : IUnitSimulationCallback, IDisposable
    {
        static int s_port = 48200;
        readonly DuplexChannelFactory<IUnitSimulationService> m_factory;
        readonly BlockingCollection<Tuple<string, object>> m_received = new BlockingCollection<Tuple<string, object>>();

        public Client(Uri uri)
        {
            m_factory = new DuplexChannelFactory<IUnitSimulationService>(new InstanceContext(this), new NetTcpBinding(), new EndpointAddress(uri));
            this.Service = m_factory.CreateChannel();
        }

        public IUnitSimulationService Service { get; }

        /// <summary>
        /// A new address for each call, so no test waits on a port another one used. Mono's hosts
        /// listen on every interface for "localhost", and on loopback alone for 127.0.0.1.
        /// </summary>
        public static Uri NewAddress()
        {
            return new Uri("net.tcp://127.0.0.1:" + Interlocked.Increment(ref s_port) + "/UnitSimulation");
        }

        /// <summary>
        /// Starts the server at a new address and returns it.
        /// </summary>
        public static Uri Start(UnitSimulationServer server)
        {
            var uri = NewAddress();
            server.Start(uri);
            return uri;
        }

        /// <summary>
        /// Opens a client at the address and registers it with the server over the wire.
        /// </summary>
        public static Client Register(Uri uri)
        {
            var client = new Client(uri);
            client.Service.RegisterClient();
            return client;
        }

        /// <summary>
        /// Aborts the channel, as a vanished client would. Stop the server first: under Mono, closing
        /// the callback of a client that is gone waits for the close timeout.
        /// </summary>
        public void Dispose()
        {
            m_factory.Abort();
        }

        /// <summary>
        /// Waits up to ten seconds for the next callback, which must be the one named.
        /// </summary>
        public T Next<T>(string name)
        {
            Tuple<string, object> received;
            Assert.True(m_received.TryTake(out received, 10000), "no " + name + " callback");
            Assert.Equal(name, received.Item1);
            return (T)received.Item2;
        }

        /// <summary>
        /// Waits for the next callback, which must be the one named, with these id and values.
        /// </summary>
        public void NextChange<T>(string name, int uniqueId, T oldState, T newState)
        {
            var dto = this.Next<StateChangedDto<T>>(name);
            Assert.Equal(Tuple.Create(uniqueId, oldState, newState), Tuple.Create(dto.UniqueId, dto.OldState, dto.NewState));
        }

        public void NothingMore()
        {
            Tuple<string, object> received;
            Assert.False(m_received.TryTake(out received, 500), received?.Item1);
        }

        void Add(string name, object dto)
        {
            m_received.Add(Tuple.Create(name, dto));
        }

        public void AreaAlarmStateChanged(AlarmStateChangedDto dto) { Add(nameof(AreaAlarmStateChanged), dto); }
        public void AreaStateChanged(AreaStateChangedDto dto) { Add(nameof(AreaStateChanged), dto); }
        public void AssignInputChange(AssignInputDto dto) { Add(nameof(AssignInputChange), dto); }
        public void DeleteArea(int areaId) { Add(nameof(DeleteArea), areaId); }
        public void DeleteInput(int inputId) { Add(nameof(DeleteInput), inputId); }
        public void DeleteOutput(int outputId) { Add(nameof(DeleteOutput), outputId); }
        public void InputAlarmStateChanged(InputAlarmStateChangedDto dto) { Add(nameof(InputAlarmStateChanged), dto); }
        public void InputBypassStateChanged(InputBypassStateChangedDto dto) { Add(nameof(InputBypassStateChanged), dto); }
        public void InputPerimeterStateChanged(InputPerimeterStateChangedDto dto) { Add(nameof(InputPerimeterStateChanged), dto); }
        public void InputStateChanged(InputStateChangedDto dto) { Add(nameof(InputStateChanged), dto); }
        public void InputTwentyFourHourStateChanged(InputTwentyFourHourStateChangedDto dto) { Add(nameof(InputTwentyFourHourStateChanged), dto); }
        public void NewAreas(IntrusionAreaDto[] areas) { Add(nameof(NewAreas), areas); }
        public void NewInputs(InputDto[] inputs) { Add(nameof(NewInputs), inputs); }
        public void NewOutputs(OutputDto[] outputs) { Add(nameof(NewOutputs), outputs); }
        public void OutputStateChanged(OutputStateChangedDto dto) { Add(nameof(OutputStateChanged), dto); }
        public void UnitPowerStateChanged(IntrusionUnitPowerStateChangedDto dto) { Add(nameof(UnitPowerStateChanged), dto); }
    }
}
