/*
 * Models a detector input whose five properties each raise their own event when they change.
 * IntrusionUnit subscribes only to StateChanged, so State is the only Input property that reaches
 * the offline log.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Entities
{
    using System;
    using Enums;
    using Events;

    /// <summary>A simulated input (detector) of an intrusion unit.</summary>
    public class Input : Entity
    {
        /// <summary>
        /// All fields start at their type defaults: false for the flags and the zero value of each
        /// enum.
        /// </summary>
        BypassedState m_bypassedState;
        bool m_isInAlarm;
        bool m_isPerimeter;
        bool m_isTwentyFourHour;
        InputState m_state;

        /// <summary>
        /// The unit is stored but not told about this input; the input joins the unit only through
        /// IntrusionUnit.Add.
        /// </summary>
        public Input(IntrusionUnit unit, int uniqueId) : base(unit, uniqueId)
        {
        }

        public BypassedState BypassedState
        {
            get { return m_bypassedState; }
            // Every setter goes through Entity.Update, so setting a value equal to the current one
            // changes nothing and raises no event.
            set { this.Update(ref m_bypassedState, value, BypassStateChanged); }
        }
        public bool IsInAlarm
        {
            get { return m_isInAlarm; }
            set { this.Update(ref m_isInAlarm, value, AlarmStateChanged); }
        }
        public bool IsPerimeter
        {
            get { return m_isPerimeter; }
            set { this.Update(ref m_isPerimeter, value, PerimeterStateChanged); }
        }
        public bool IsTwentyFourHour
        {
            get { return m_isTwentyFourHour; }
            set { this.Update(ref m_isTwentyFourHour, value, TwentyFourHourStateChanged); }
        }
        public InputState State
        {
            get { return m_state; }
            // For example, setting State to Active twice raises StateChanged only once, and the
            // unit stores only one offline entry.
            set { this.Update(ref m_state, value, StateChanged); }
        }

        public event EventHandler<UpdateEventArgs<bool>> AlarmStateChanged;
        public event EventHandler<UpdateEventArgs<BypassedState>> BypassStateChanged;
        public event EventHandler<UpdateEventArgs<bool>> PerimeterStateChanged;
        public event EventHandler<UpdateEventArgs<InputState>> StateChanged;
        public event EventHandler<UpdateEventArgs<bool>> TwentyFourHourStateChanged;
    }
}
