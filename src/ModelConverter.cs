/*
 * Turns simulation state-change event arguments into contract DTOs for the WCF server, copying old
 * state, new state and timestamp unchanged and tagging each DTO with the caller's unique id.
 */
using Lantedor.IntrusionDetection.UnitSimulation.Events;
using Lantedor.IntrusionDetection.UnitSimulation.Wcf.Contract.Dtos.StateChange;

namespace Lantedor.IntrusionDetection.UnitSimulation.Wcf.Server
{
    internal static class ModelConverter
    {
        public static InputStateChangedDto Convert(int uniqueId, UpdateEventArgs<Enums.InputState> e)
        {
            return new InputStateChangedDto(uniqueId, e.OldState, e.NewState, e.Timestamp);
        }

        internal static InputTwentyFourHourStateChangedDto Convert24Hr(int uniqueId, UpdateEventArgs<bool> e)
        {
            return new InputTwentyFourHourStateChangedDto(uniqueId, e.OldState, e.NewState, e.Timestamp);
        }

        /// <summary>
        /// Unlike the input conversions, the alarm DTO also carries the event's source input,
        /// placed between the id and the old state.
        /// </summary>
        internal static AlarmStateChangedDto Convert(int uniqueId, AlarmStateUpdateEventArgs e)
        {
            return new AlarmStateChangedDto(uniqueId, e.SourceInput, e.OldState, e.NewState, e.Timestamp);
        }
    }
}
