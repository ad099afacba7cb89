/*
 * Models an output with a single state that raises StateChanged when it changes. IntrusionUnit
 * does not subscribe to it.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Entities
{
    using System;
    using Enums;
    using Events;

    /// <summary>A simulated output of an intrusion unit.</summary>
    public class Output : Entity
    {
        OutputState m_outputState;

        public Output(IntrusionUnit unit, int uniqueId) : base(unit, uniqueId)
        {
        }

        public OutputState OutputState
        {
            get { return m_outputState; }
            // Entity.Update suppresses the event when the new state equals the current one.
            set { this.Update(ref m_outputState, value, StateChanged); }
        }

        public event EventHandler<UpdateEventArgs<OutputState>> StateChanged;
    }
}
