/*
 * Holds a simulated unit's areas, inputs and outputs in dictionaries keyed by id, and raises
 * EntitiesChanged and AssignInputChanged as they are added, removed or reassigned. On Add, the
 * unit subscribes to area alarm changes and input state changes, and appends each such change to
 * an in-memory offline log. Delete unsubscribes again. GetStoredEvents reads the log and can empty
 * it. Power and unit state changes are raised as events but are not logged.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Enums;
    using Events;
    using Utilities;

    /// <summary>A simulated intrusion unit: its areas, inputs and outputs, and the offline log of their changes.</summary>
    public class IntrusionUnit : Entity
    {
        readonly Dictionary<int, IntrusionArea> m_areas = new Dictionary<int, IntrusionArea>();
        readonly Dictionary<int, Input> m_inputs = new Dictionary<int, Input>();
        readonly Dictionary<int, Output> m_outputs = new Dictionary<int, Output>();
        UnitStatusFlags m_powerState;
        IntrusionUnitState m_state;
        /// <summary>
        /// The log grows with each logged change and is emptied only by GetStoredEvents with clear.
        /// </summary>
        readonly List<StoredEvent> m_storedEvents = new List<StoredEvent>();

        /// <summary>
        /// Passing null makes Entity point IntrusionArea at this unit itself.
        /// </summary>
        public IntrusionUnit(int uniqueId) : base(null, uniqueId)
        {
        }

        public IReadOnlyDictionary<int, Input> Inputs
        {
            get { return m_inputs; }
        }
        public IReadOnlyDictionary<int, IntrusionArea> IntrusionAreas
        {
            get { return m_areas; }
        }
        public IReadOnlyDictionary<int, Output> Outputs
        {
            get { return m_outputs; }
        }
        public UnitStatusFlags PowerState
        {
            get { return m_powerState; }
            set { this.Update(ref m_powerState, value, PowerStateChanged); }
        }
        public IntrusionUnitState State
        {
            get { return m_state; }
            set { this.Update(ref m_state, value, StateChanged); }
        }

        /// <summary>
        /// Raised with the unit as sender, unlike EntitiesChanged.
        /// </summary>
        public event EventHandler<AssignInputEvent> AssignInputChanged;
        /// <summary>
        /// The sender is the entity added or deleted.
        /// </summary>
        public event EventHandler<EntitiesChangeEventArgs> EntitiesChanged;
        public event EventHandler<UpdateEventArgs<UnitStatusFlags>> PowerStateChanged;
        public event EventHandler<UpdateEventArgs<IntrusionUnitState>> StateChanged;

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated id, before the subscription or the
        /// event runs, so a duplicate leaves the unit unchanged.
        /// </summary>
        public void Add(IntrusionArea area)
        {
            m_areas.Add(area.UniqueId, area);
            area.AlarmStateChanged += OnAreaAlarmStateChanged;
            EntitiesChanged.Raise(area, new EntitiesChangeEventArgs(EntityType.IntrusionArea, EntityChangeType.Added));
        }
        /// <summary>
        /// Only StateChanged is subscribed; bypass, alarm, perimeter and 24-hour changes of an
        /// input are not logged.
        /// </summary>
        public void Add(Input input)
        {
            m_inputs.Add(input.UniqueId, input);
            input.StateChanged += OnInputStateChanged;
            EntitiesChanged.Raise(input, new EntitiesChangeEventArgs(EntityType.Input, EntityChangeType.Added));
        }
        /// <summary>
        /// Outputs are not subscribed to at all, so output changes never enter the offline log.
        /// </summary>
        public void Add(Output output)
        {
            m_outputs.Add(output.UniqueId, output);
            EntitiesChanged.Raise(output, new EntitiesChangeEventArgs(EntityType.Output, EntityChangeType.Added));
        }
        /// <summary>
        /// The event is raised only when the area's set actually changed. Assigning input 20 to
        /// area 10 a second time raises nothing.
        /// </summary>
        public void AssignInput(IntrusionArea area, Input input, bool assigned)
        {
            if (area.AssignInput(input.UniqueId, assigned))
            {
                AssignInputChanged.Raise(this, new AssignInputEvent(area.UniqueId, input.UniqueId, assigned));
            }
        }
        /// <summary>
        /// Remove returns false for an area that is not held, and then nothing happens. Otherwise
        /// the handler is detached, so later alarms of the deleted area are not logged.
        /// </summary>
        public void Delete(IntrusionArea area)
        {
            if (m_areas.Remove(area.UniqueId))
            {
                area.AlarmStateChanged -= OnAreaAlarmStateChanged;
                EntitiesChanged.Raise(area, new EntitiesChangeEventArgs(EntityType.IntrusionArea, EntityChangeType.Deleted));
            }
        }
        public void Delete(Input input)
        {
            if (m_inputs.Remove(input.UniqueId))
            {
                input.StateChanged -= OnInputStateChanged;
                EntitiesChanged.Raise(input, new EntitiesChangeEventArgs(EntityType.Input, EntityChangeType.Deleted));
            }
        }
        public void Delete(Output output)
        {
            if (m_outputs.Remove(output.UniqueId))
            {
                EntitiesChanged.Raise(output, new EntitiesChangeEventArgs(EntityType.Output, EntityChangeType.Deleted));
            }
        }
        /// <summary>
        /// The stored changes at or after since, oldest first; with clear, the store is emptied.
        /// </summary>
        public List<StoredEvent> GetStoredEvents(DateTime since, bool clear)
        {
            // ToList copies the matches before any Clear, so the returned list survives the clear.
            // With entries at t1 < t2 < t3 and since = t2, the result is t2 and t3; with clear, t1
            // is dropped too even though it was not returned.
            var events = m_storedEvents.Where(e => e.Timestamp >= since).ToList();
            if (clear)
            {
                m_storedEvents.Clear();
            }
            return events;
        }

        void OnAreaAlarmStateChanged(object sender, AlarmStateUpdateEventArgs e)
        {
            // The sender is the area itself, because SetAlarmState raises with this. The event
            // args are stored whole, so the source input is kept.
            m_storedEvents.Add(new StoredEvent(StateChangeType.AlarmStateChange, ((IntrusionArea)sender).UniqueId, e, e.Timestamp));
        }
        void OnInputStateChanged(object sender, UpdateEventArgs<InputState> e)
        {
            // The timestamp comes from the event args, not from the time the entry was stored.
            m_storedEvents.Add(new StoredEvent(StateChangeType.InputStateChange, ((Input)sender).UniqueId, e, e.Timestamp));
        }
    }
}
