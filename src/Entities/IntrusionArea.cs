/*
 * Models an area with an arming state, an alarm state and a set of assigned input ids. Its state
 * changes only through the action methods, which raise StateChanged or AlarmStateChanged when the
 * value actually changes. IntrusionUnit subscribes to AlarmStateChanged to log alarms and calls
 * AssignInput to edit the id set.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Entities
{
    using System;
    using System.Collections.Generic;
    using Actions;
    using Enums;
    using Events;
    using Utilities;

    /// <summary>A simulated intrusion area, armed and alarmed as a whole.</summary>
    public class IntrusionArea : Entity
    {
        /// <summary>
        /// Starts at Normal, the enum's zero value; likewise, m_state starts as Disarmed.
        /// </summary>
        AlarmState m_alarmState;
        /// <summary>
        /// The HashSet keeps each input id at most once.
        /// </summary>
        readonly HashSet<int> m_inputIds = new HashSet<int>();
        AreaState m_state;

        public IntrusionArea(IntrusionUnit unit, int uniqueId) : base(unit, uniqueId)
        {
        }

        /// <summary>
        /// There is no setter; the value changes only through AcknowledgeAlarm, SilenceAlarm and
        /// TriggerAlarm.
        /// </summary>
        public AlarmState AlarmState
        {
            get { return m_alarmState; }
        }
        /// <summary>
        /// Ids of the inputs assigned to this area through IntrusionUnit.AssignInput.
        /// </summary>
        public IReadOnlyCollection<int> InputIds
        {
            get { return m_inputIds; }
        }
        public AreaState State
        {
            get { return m_state; }
        }

        public event EventHandler<AlarmStateUpdateEventArgs> AlarmStateChanged;
        public event EventHandler<UpdateEventArgs<AreaState>> StateChanged;

        public void AcknowledgeAlarm()
        {
            this.SetAlarmState(AlarmState.Normal, 0);
        }
        /// <summary>
        /// Perimeter maps to PerimeterArmed, and every other mode, including Master, maps to
        /// MasterArmed. Arming an area that is already MasterArmed as Master raises nothing.
        /// </summary>
        public void ArmArea(ArmingData armingData)
        {
            this.Update(ref m_state, armingData.Mode == ArmingMode.Perimeter ? AreaState.PerimeterArmed : AreaState.MasterArmed, StateChanged);
        }
        public void DisarmArea()
        {
            this.Update(ref m_state, AreaState.Disarmed, StateChanged);
        }
        public void SilenceAlarm()
        {
            this.SetAlarmState(AlarmState.Silenced, 0);
        }
        /// <summary>
        /// A sourceInput of 0 means no input raised the alarm.
        /// </summary>
        public void TriggerAlarm(int sourceInput = 0)
        {
            this.SetAlarmState(AlarmState.Active, sourceInput);
        }

        /// <summary>
        /// Returns whether the assignment changed.
        /// </summary>
        internal bool AssignInput(int inputId, bool assigned)
        {
            // Both HashSet calls return false when nothing changes. Assigning input 20 twice
            // returns true and then false; removing an absent id returns false.
            return assigned ? m_inputIds.Add(inputId) : m_inputIds.Remove(inputId);
        }

        /// <summary>
        /// Works like Entity.Update but raises AlarmStateUpdateEventArgs carrying the source input.
        /// While the area is already Active, a trigger from another input raises nothing, and the
        /// first source is kept.
        /// </summary>
        void SetAlarmState(AlarmState value, int sourceInput)
        {
            if (m_alarmState == value)
            {
                return;
            }
            var oldState = m_alarmState;
            m_alarmState = value;
            AlarmStateChanged.Raise(this, new AlarmStateUpdateEventArgs(oldState, value, sourceInput));
        }
    }
}
