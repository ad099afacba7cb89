/*
 * Exposes a simulated intrusion unit as a WCF service over net.tcp and pushes its state changes to
 * one registered duplex client. The constructor subscribes to the unit and to every area, input
 * and output it holds. Each handler turns an event into a DTO and calls the client's callback,
 * dropping the callback on the first failure. Client calls look up an entity by id, raise
 * ActionReceived, then change the entity and report whether it was found. The unit's own Started
 * and Stopped states open and close the host through Start and Stop, which share m_host,
 * m_callback and m_uri.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Server
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading.Tasks;
    using Actions;
    using Contract;
    using Contract.Dtos;
    using Contract.Dtos.StateChange;
    using Entities;
    using Enums;
    using Events;
    using Utilities;

    /// <summary>
    /// InstanceContextMode.Single is what lets Start hand this existing object to ServiceHost as
    /// the one service instance. ConcurrencyMode.Single lets only one client call run on it at a
    /// time. IncludeExceptionDetailInFaults sends exception details, such as the
    /// NotSupportedException from GetOfflineLogs, back to the caller inside the fault.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, IncludeExceptionDetailInFaults = true)]
    public class UnitSimulationServer : IUnitSimulationServer, IUnitSimulationService, IDisposable
    {
        /// <summary>
        /// Duplex channel of the single registered client. RegisterClient sets it and a later
        /// RegisterClient replaces it. UnregisterClient, Stop, or any handler whose callback throws
        /// sets it to null, and while it is null every state change is silently skipped.
        /// </summary>
        IUnitSimulationCallback m_callback;
        /// <summary>
        /// Created by Start and set to null by Stop; State reports Closed while it is null.
        /// </summary>
        ServiceHost m_host;
        bool m_isDisposed;
        /// <summary>
        /// Address from the last Start call, reused when the unit switches to Started.
        /// </summary>
        Uri m_uri;

        public virtual bool IsDisposed
        {
            get
            {
                return m_isDisposed;
            }
        }
        public IntrusionUnit SimulatedUnit { get; }
        public CommunicationState State
        {
            get
            {
                // With no host, as before the first Start or after Stop, this reports Closed
                // rather than throwing.
                return m_host?.State ?? CommunicationState.Closed;
            }
        }
        public int UnitId
        {
            get
            {
                return SimulatedUnit.UniqueId;
            }
        }

        public event EventHandler<ActionReceivedEventArgs> ActionReceived;
        public event EventHandler<EventArgs<CommunicationState>> StateChanged;

        /// <summary>
        /// Subscribes at once, so the unit and its entities hold references to this server through
        /// their event handlers until Dispose unsubscribes. The host is not opened here; that
        /// happens in Start or when the unit reaches Started.
        /// </summary>
        public UnitSimulationServer(IntrusionUnit unit)
        {
            SimulatedUnit = unit;
            SubscribeAll();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Follows the standard pattern in which the finalizer path only sets the flag and touches
        /// no other managed object. Repeat calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Unsubscribing first stops entity events from reaching the callback while the
                // host closes.
                this.UnsubscribeAll();
                if (m_host != null)
                {//Should already be gone, but just in case ...
                    this.Stop();
                }
            }
            m_isDisposed = true;
        }
        /// <summary>
        /// Runs only if Dispose was never called; since the unit's events reference this object
        /// until then, that means the unit is unreachable too.
        /// </summary>
        ~UnitSimulationServer()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Pattern shared by the state handlers: forward only when a client is registered and the
        /// sender has the expected type, convert the event to a DTO carrying the sender's UniqueId,
        /// and on any exception from the call drop the callback so later events are skipped until a
        /// client registers again.
        /// </summary>
        void OnAreaAlarmStateChanged(object sender, AlarmStateUpdateEventArgs e)
        {
            if (m_callback != null && sender is IntrusionArea)
            {
                try
                {
                    // Uses the same ModelConverter.Convert overload that GetOfflineLogs uses for
                    // stored alarm changes, so live and logged alarm changes produce the same DTO
                    // type.
                    m_callback.AreaAlarmStateChanged(ModelConverter.Convert((sender as IntrusionArea).UniqueId, e));
                }
                catch (Exception) { m_callback = null; }
            }
        }
        void OnAreaStateChanged(object sender, UpdateEventArgs<AreaState> e)
        {
            if (m_callback != null && sender is IntrusionArea)
            {
                try
                {
                    var area = sender as IntrusionArea;
                    m_callback.AreaStateChanged(new AreaStateChangedDto(area.UniqueId, e.OldState, e.NewState, e.Timestamp));
                }
                catch (Exception) { m_callback = null; }
            }
        }
        /// <summary>
        /// Attached to all five host lifecycle events while the host exists; each reports the
        /// host's current state, which during Open moves through Opening and then Opened.
        /// </summary>
        void OnHostStateChanged(object sender, EventArgs e)
        {
            StateChanged.Raise(this, new EventArgs<CommunicationState>(this.State));
        }
        void OnHostUnknownMessageReceived(object sender, UnknownMessageReceivedEventArgs e)
        {
        }
        /// <summary>
        /// Unlike the perimeter and alarm handlers, only the new bypass state is sent, not the old
        /// one.
        /// </summary>
        void OnInputBypassStateChanged(object sender, UpdateEventArgs<BypassedState> e)
        {
            if (m_callback != null && sender is Input)
            {
                try
                {
                    var input = sender as Input;
                    m_callback.InputBypassStateChanged(new InputBypassStateChangedDto(input.UniqueId, e.NewState, e.Timestamp));
                }
                catch (Exception) { m_callback = null; }
            }
        }
        void OnInputPerimeterStateChanged(object sender, UpdateEventArgs<bool> e)
        {
            if (m_callback != null && sender is Input)
            {
                try
                {
                    var input = sender as Input;
                    m_callback.InputPerimeterStateChanged(new InputPerimeterStateChangedDto(input.UniqueId, e.OldState, e.NewState, e.Timestamp));
                }
                catch (Exception) { m_callback = null; }
            }
        }
        void OnInputStateChanged(object sender, UpdateEventArgs<InputState> e)
        {
            if (m_callback != null && sender is Input)
            {
                try
                {
                    // Same converter overload as GetOfflineLogs uses for stored input state
                    // changes.
                    m_callback.InputStateChanged(ModelConverter.Convert((sender as Input).UniqueId, e));
                }
                catch (Exception) { m_callback = null; }
            }
        }
        void OnInputTwentyFourHourStateChanged(object sender, UpdateEventArgs<bool> e)
        {
            if (m_callback != null && sender is Input)
            {
                try
                {
                    m_callback.InputTwentyFourHourStateChanged(ModelConverter.Convert24Hr((sender as Input).UniqueId, e));
                }
                catch (Exception) { m_callback = null; }
            }
        }
        /// <summary>
        /// Unit-level event: there is no sender check, and the event object itself is handed to the
        /// DTO.
        /// </summary>
        void OnIntrusionUnitAssignInputChanged(object sender, AssignInputEvent e)
        {
            if (m_callback != null)
            {
                try
                {
                    m_callback.AssignInputChange(new AssignInputDto(e));
                }
                catch (Exception) { m_callback = null; }
            }
        }
        /// <summary>
        /// The sender here is the added or deleted entity, not the unit. As in the other handlers, a
        /// callback failure drops the callback, and the entity's events are still subscribed or
        /// unsubscribed.
        /// </summary>
        void OnIntrusionUnitEntitiesChanged(object sender, EntitiesChangeEventArgs e)
        {
            // Each branch casts sender to the entity type named by e.EntityType. On Added, the
            // client hears of the entity before its events are subscribed; on Deleted, its events
            // are unsubscribed before the client is told. State changes of an entity are therefore
            // forwarded only between those two notifications. The ?. calls let subscription and
            // unsubscription run even with no client registered.
            switch (e.EntityType)
            {
                case EntityType.Input:
                    var input = sender as Input;
                    switch (e.EntityChangeType)
                    {
                        case EntityChangeType.Added:
                            try { m_callback?.NewInputs(new InputDto[] { new InputDto(input) }); } catch (Exception) { m_callback = null; }
                            this.SubscribeInput(input);
                            break;
                        case EntityChangeType.Deleted:
                            this.UnsubscribeInput(input);
                            try { m_callback?.DeleteInput(input.UniqueId); } catch (Exception) { m_callback = null; }
                            break;
                    }
                    break;
                case EntityType.IntrusionArea:
                    var area = sender as IntrusionArea;
                    switch (e.EntityChangeType)
                    {
                        case EntityChangeType.Added:
                            try { m_callback?.NewAreas(new IntrusionAreaDto[] { new IntrusionAreaDto(area) }); } catch (Exception) { m_callback = null; }
                            this.SubscribeArea(area);
                            break;
                        case EntityChangeType.Deleted:
                            this.UnsubscribeArea(area);
                            try { m_callback?.DeleteArea(area.UniqueId); } catch (Exception) { m_callback = null; }
                            break;
                    }
                    break;
                case EntityType.Output:
                    var output = sender as Output;
                    switch (e.EntityChangeType)
                    {
                        case EntityChangeType.Added:
                            try { m_callback?.NewOutputs(new OutputDto[] { new OutputDto(output) }); } catch (Exception) { m_callback = null; }
                            this.SubscribeOutput(output);
                            break;
                        case EntityChangeType.Deleted:
                            this.UnsubscribeOutput(output);
                            try { m_callback?.DeleteOutput(output.UniqueId); } catch (Exception) { m_callback = null; }
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// The unit itself is the subject, so the DTO carries only old state, new state and
        /// timestamp, with no entity id.
        /// </summary>
        void OnIntrusionUnitPowerStateChanged(object sender, UpdateEventArgs<UnitStatusFlags> e)
        {
            if (m_callback != null)
            {
                try
                {
                    m_callback.UnitPowerStateChanged(new IntrusionUnitPowerStateChangedDto(e.OldState, e.NewState, e.Timestamp));
                }
                catch (Exception) { m_callback = null; }
            }
        }
        /// <summary>
        /// Lets the simulated unit drive the service: Started reopens the host at the address of
        /// the last Start call, Stopped closes it, and any other state changes nothing.
        /// </summary>
        void OnIntrusionUnitStateChanged(object sender, UpdateEventArgs<IntrusionUnitState> e)
        {
            switch (e.NewState)
            {
                case IntrusionUnitState.Started:
                    this.Start(m_uri);
                    break;
                case IntrusionUnitState.Stopped:
                    this.Stop();
                    break;
            }
        }
        void OnOutputStateChanged(object sender, UpdateEventArgs<OutputState> e)
        {
            if (m_callback != null && sender is Output)
            {
                try
                {
                    var output = sender as Output;
                    m_callback.OutputStateChanged(new OutputStateChangedDto(output.UniqueId, e.OldState, e.NewState, e.Timestamp));
                }
                catch (Exception) { m_callback = null; }
            }
        }

        /// <summary>
        /// Shared shape of the area, input and output commands: an unknown id returns false and
        /// changes nothing. Otherwise ActionReceived is raised before the entity is changed, so
        /// listeners see the request first. Any state event the entity raises in response reaches
        /// the client through the handlers above. The UnitId sent is read from the entity's own
        /// unit.
        /// </summary>
        public Task<bool> AcknowledgeIntrusionAreaAlarm(int areaId)
        {
            var area = this.SimulatedUnit.IntrusionAreas.ValueOrDefault(areaId);
            if (area == null)
            {
                return Task.FromResult(false);
            }
            else
            {
                this.ActionReceived.Raise(this, new ActionReceivedEventArgs(ActionType.AcknowledgeAlarm) { AreaId = area.UniqueId, UnitId = area.IntrusionUnit.UniqueId });
                area.AcknowledgeAlarm();
                return Task.FromResult(true);
            }
        }
        public Task<bool> ArmIntrusionArea(int areaId, ArmingData armingData)
        {
            var area = this.SimulatedUnit.IntrusionAreas.ValueOrDefault(areaId);
            if (area == null)
            {
                return Task.FromResult(false);
            }
            else
            {
                // The arming data is passed to listeners unchanged as well as to the area.
                this.ActionReceived.Raise(this, new ActionReceivedEventArgs(ActionType.Arm) { AreaId = area.UniqueId, UnitId = area.IntrusionUnit.UniqueId, ArmingData = armingData });
                area.ArmArea(armingData);
                return Task.FromResult(true);
            }
        }
        public Task<bool> BypassInput(int inputId)
        {
            var input = this.SimulatedUnit.Inputs.ValueOrDefault(inputId);
            if (input == null)
            {
                return Task.FromResult(false);
            }
            else
            {
                this.ActionReceived.Raise(this, new ActionReceivedEventArgs(ActionType.InputBypass) { InputId = input.UniqueId, UnitId = input.IntrusionUnit.UniqueId });
                // Setting the property is the whole action; an input that is already bypassed is
                // still reported through ActionReceived and still returns true.
                input.BypassedState = BypassedState.Bypassed;
                return Task.FromResult(true);
            }
        }
        /// <summary>
        /// Always true; a caller learns the connection is alive from the call completing at all.
        /// </summary>
        public Task<bool> ConnectionStillOpen()
        {
            return Task.FromResult(true);
        }
        public Task<bool> DisarmIntrusionArea(int areaId)
        {
            var area = this.SimulatedUnit.IntrusionAreas.ValueOrDefault(areaId);
            if (area == null)
            {
                return Task.FromResult(false);
            }
            else
            {
                this.ActionReceived.Raise(this, new ActionReceivedEventArgs(ActionType.DisarmArea) { AreaId = area.UniqueId, UnitId = area.IntrusionUnit.UniqueId });
                area.DisarmArea();
                return Task.FromResult(true);
            }
        }
        /// <summary>
        /// Events come from the unit's store, with since and clear passed through as given. Only
        /// alarm and input state changes convert. Any other stored type throws
        /// NotSupportedException, and because the list is returned only after the loop, that aborts
        /// the whole call with a fault rather than returning the events converted so far.
        /// </summary>
        public Task<IEnumerable<BaseStateChangeDto>> GetOfflineLogs(DateTime since, bool clear)
        {
            var events = this.SimulatedUnit.GetStoredEvents(since, clear);
            var outputs = new List<BaseStateChangeDto>();
            foreach (var e in events)
            {
                switch (e.StateChangeType)
                {
                    case StateChangeType.AlarmStateChange:
                        outputs.Add(ModelConverter.Convert(e.EntityId, e.Args as AlarmStateUpdateEventArgs));
                        break;
                    case StateChangeType.InputStateChange:
                        outputs.Add(ModelConverter.Convert(e.EntityId, e.Args as UpdateEventArgs<InputState>));
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }
            return Task.FromResult(outputs.AsEnumerable());
        }
        /// <summary>
        /// ToList builds each DTO list at call time, so this is a snapshot; later entity changes
        /// reach the client only through the callbacks.
        /// </summary>
        public Task<CompleteModelDto> GetCompleteModel()
        {
            return Task.FromResult(new CompleteModelDto
            {
                Unit = new IntrusionUnitDto(this.SimulatedUnit),
                Areas = this.SimulatedUnit.IntrusionAreas.Values.Select(a => new IntrusionAreaDto(a)).ToList(),
                Inputs = this.SimulatedUnit.Inputs.Values.Select(i => new InputDto(i)).ToList(),
                Outputs = this.SimulatedUnit.Outputs.Values.Select(o => new OutputDto(o)).ToList()
            });
        }
        /// <summary>
        /// Only one client is served: registering closes the previous callback channel, aborting it
        /// if Close throws, and replaces it. OperationContext.Current is set only inside a service
        /// call, so this works only when a client invokes it through the host.
        /// </summary>
        public void RegisterClient()
        {
            if (m_callback != null)
            {
                try { (m_callback as ICommunicationObject)?.Close(); }
                catch (Exception) { (m_callback as ICommunicationObject)?.Abort(); }
            }
            m_callback = OperationContext.Current.GetCallbackChannel<IUnitSimulationCallback>();
        }
        public Task<bool> SilenceIntrusionAreaAlarm(int areaId)
        {
            var area = this.SimulatedUnit.IntrusionAreas.ValueOrDefault(areaId);
            if (area == null)
            {
                return Task.FromResult(false);
            }
            else
            {
                this.ActionReceived.Raise(this, new ActionReceivedEventArgs(ActionType.SilenceAlarm) { AreaId = area.UniqueId, UnitId = area.IntrusionUnit.UniqueId });
                area.SilenceAlarm();
                return Task.FromResult(true);
            }
        }
        /// <summary>
        /// Restarting is allowed because an existing host is stopped first. Handlers are attached
        /// before Open so the Opening and Opened transitions raise StateChanged. The single net.tcp
        /// endpoint listens at the given address, which is also the host's base address, and Open
        /// blocks until the host is open or throws.
        /// </summary>
        public void Start(Uri uri)
        {
            if (m_host != null)
            {//Should already be gone, but just in case ...
                this.Stop();
            }
            m_uri = uri;
            m_host = new ServiceHost(this, new[] { uri });
            m_host.Closed += OnHostStateChanged;
            m_host.Closing += OnHostStateChanged;
            m_host.Faulted += OnHostStateChanged;
            m_host.Opened += OnHostStateChanged;
            m_host.Opening += OnHostStateChanged;
            m_host.UnknownMessageReceived += OnHostUnknownMessageReceived;
            m_host.AddServiceEndpoint(typeof(IUnitSimulationService), new NetTcpBinding(), uri);
            m_host.Open();
        }
        public void Stop()
        {
            // Returns without change when there is no host or it is already closing or closed; in
            // that case m_host and m_callback are kept and no event is raised. A faulted host is
            // not excluded here, and its failing Close falls through to Abort below.
            if (m_host == null || 
                m_host.State == CommunicationState.Closed || 
                m_host.State == CommunicationState.Closing)
            {
                return;
            }

            // Handlers are detached before Close so the Closing and Closed transitions raise
            // nothing. The one StateChanged at the end reports Closed instead, because m_host is
            // null by then.
            m_host.Closed -= OnHostStateChanged;
            m_host.Closing -= OnHostStateChanged;
            m_host.Faulted -= OnHostStateChanged;
            m_host.Opened -= OnHostStateChanged;
            m_host.Opening -= OnHostStateChanged;
            m_host.UnknownMessageReceived -= OnHostUnknownMessageReceived;

            // The client channel is closed before the host. Each Close falls back to Abort when it
            // throws, for example on a faulted channel, so Stop goes on to clear both fields.
            try { (m_callback as ICommunicationObject)?.Close(); }
            catch (Exception) { (m_callback as ICommunicationObject)?.Abort(); }
            try { m_host.Close(); }
            catch (Exception) { m_host.Abort(); }
            m_host = null;
            m_callback = null;

            StateChanged.Raise(this, new EventArgs<CommunicationState>(this.State));
        }
        public Task<bool> TriggerIntrusionAlarm(int areaId)
        {
            var area = this.SimulatedUnit.IntrusionAreas.ValueOrDefault(areaId);
            if (area == null)
            {
                return Task.FromResult(false);
            }
            else
            {
                this.ActionReceived.Raise(this, new ActionReceivedEventArgs(ActionType.TriggerAlarm) { AreaId = area.UniqueId, UnitId = area.IntrusionUnit.UniqueId });
                area.TriggerAlarm();
                return Task.FromResult(true);
            }
        }
        public Task<bool> TriggerOutput(int outputId, OutputState outputState)
        {
            var output = this.SimulatedUnit.Outputs.ValueOrDefault(outputId);
            if (output == null)
            {
                return Task.FromResult(false);
            }
            else
            {
                // The requested state is set even when it equals the current one.
                this.ActionReceived.Raise(this, new ActionReceivedEventArgs(ActionType.TriggerOutput) { OutputId = output.UniqueId, UnitId = output.IntrusionUnit.UniqueId });
                output.OutputState = outputState;
                return Task.FromResult(true);
            }
        }
        public Task<bool> UnbypassInput(int inputId)
        {
            var input = this.SimulatedUnit.Inputs.ValueOrDefault(inputId);
            if (input == null)
            {
                return Task.FromResult(false);
            }
            else
            {
                this.ActionReceived.Raise(this, new ActionReceivedEventArgs(ActionType.InputUnbypass) { InputId = input.UniqueId, UnitId = input.IntrusionUnit.UniqueId });
                input.BypassedState = BypassedState.NotBypassed;
                return Task.FromResult(true);
            }
        }
        /// <summary>
        /// With no client registered, the ?. calls do nothing and the method only clears the field.
        /// </summary>
        public void UnregisterClient()
        {
            try { (m_callback as ICommunicationObject)?.Close(); }
            catch (Exception) { (m_callback as ICommunicationObject)?.Abort(); }
            m_callback = null;
        }

        /// <summary>
        /// Covers the entities present now; entities added later are subscribed by
        /// OnIntrusionUnitEntitiesChanged.
        /// </summary>
        void SubscribeAll()
        {
            SubscribeUnit();
            foreach (var area in SimulatedUnit.IntrusionAreas.Values) { this.SubscribeArea(area); }
            foreach (var input in SimulatedUnit.Inputs.Values) { this.SubscribeInput(input); }
            foreach (var output in SimulatedUnit.Outputs.Values) { this.SubscribeOutput(output); }
        }
        void SubscribeArea(IntrusionArea area)
        {
            area.AlarmStateChanged += OnAreaAlarmStateChanged;
            area.StateChanged += OnAreaStateChanged;
        }
        void SubscribeInput(Input input)
        {
            input.PerimeterStateChanged += OnInputPerimeterStateChanged;
            // Alarm, perimeter and 24-hour changes all arrive as UpdateEventArgs<bool> but go to
            // separate handlers and callback methods.
            input.AlarmStateChanged += OnInputAlarmStateChanged;
            input.TwentyFourHourStateChanged += OnInputTwentyFourHourStateChanged;
            input.StateChanged += OnInputStateChanged;
            input.BypassStateChanged += OnInputBypassStateChanged;
        }
        void OnInputAlarmStateChanged(object sender, UpdateEventArgs<bool> e)
        {
            if (m_callback != null && sender is Input)
            {
                try
                {
                    var input = sender as Input;
                    m_callback.InputAlarmStateChanged(new InputAlarmStateChangedDto(input.UniqueId, e.OldState, e.NewState, e.Timestamp));
                }
                catch (Exception) { m_callback = null; }
            }
        }
        void SubscribeOutput(Output output)
        {
            output.StateChanged += OnOutputStateChanged;
        }
        void SubscribeUnit()
        {
            SimulatedUnit.EntitiesChanged += OnIntrusionUnitEntitiesChanged;
            SimulatedUnit.StateChanged += OnIntrusionUnitStateChanged;
            SimulatedUnit.PowerStateChanged += OnIntrusionUnitPowerStateChanged;
            SimulatedUnit.AssignInputChanged += OnIntrusionUnitAssignInputChanged;
        }

        /// <summary>
        /// Walks the entities present at disposal. Entities deleted earlier were already
        /// unsubscribed when their Deleted change arrived, and removing a handler that is not
        /// attached does nothing.
        /// </summary>
        void UnsubscribeAll()
        {
            UnsubscribeUnit();
            foreach (var area in SimulatedUnit.IntrusionAreas.Values) { this.UnsubscribeArea(area); }
            foreach (var input in SimulatedUnit.Inputs.Values) { this.UnsubscribeInput(input); }
            foreach (var output in SimulatedUnit.Outputs.Values) { this.UnsubscribeOutput(output); }
        }
        void UnsubscribeArea(IntrusionArea area)
        {
            area.AlarmStateChanged -= OnAreaAlarmStateChanged;
            area.StateChanged -= OnAreaStateChanged;
        }
        /// <summary>
        /// Must detach exactly the five handlers SubscribeInput attaches, or a deleted input would
        /// keep calling into this server.
        /// </summary>
        void UnsubscribeInput(Input input)
        {
            input.PerimeterStateChanged -= OnInputPerimeterStateChanged;
            input.AlarmStateChanged -= OnInputAlarmStateChanged;
            input.TwentyFourHourStateChanged -= OnInputTwentyFourHourStateChanged;
            input.StateChanged -= OnInputStateChanged;
            input.BypassStateChanged -= OnInputBypassStateChanged;
        }
        void UnsubscribeOutput(Output output)
        {
            output.StateChanged -= OnOutputStateChanged;
        }
        /// <summary>
        /// After this, unit state changes no longer start or stop the host.
        /// </summary>
        void UnsubscribeUnit()
        {
            SimulatedUnit.EntitiesChanged -= OnIntrusionUnitEntitiesChanged;
            SimulatedUnit.StateChanged -= OnIntrusionUnitStateChanged;
            SimulatedUnit.PowerStateChanged -= OnIntrusionUnitPowerStateChanged;
            SimulatedUnit.AssignInputChanged -= OnIntrusionUnitAssignInputChanged;
        }
    }
}
