namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Server
{
    /// <summary>Event data that carries a single value.</summary>
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T value)
        {
            this.Value = value;
        }

        public T Value { get; }
    }
}
