/*
 * Two helpers: raising a handler that may have no subscribers, and reading a dictionary with a
 * default fallback.
 */
namespace Lantedor.IntrusionDetection.UnitSimulation.Utilities
{
    using System;
    using System.Collections.Generic;

    /// <summary>Extension methods shared by the simulation and its server.</summary>
    public static class Extensions
    {
        public static void Raise<T>(this EventHandler<T> handler, object sender, T e)
        {
            // A null handler, meaning no subscribers, does nothing.
            handler?.Invoke(sender, e);
        }

        public static TValue ValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            // A missing key gives default(TValue), which a caller can't tell from a stored
            // default.
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }
    }
}
