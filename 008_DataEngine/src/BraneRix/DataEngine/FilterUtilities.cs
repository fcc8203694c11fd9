/*
 * Chooses a display filter for a signal by the prefix of its lower-cased main type: two prefixes
 * get values 0.3 and 35, a third 10 and 70, a fourth 0.3 and 70, and any other type comes back
 * unfiltered.
 */
using System;
using System.Text;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    public static class FilterUtilities
    {
        /// <summary>
        /// Null gives null, and the first matching prefix wins.
        /// </summary>
        public static ISignal ApplyOptimalSignalFilter(ISignal signal)
        {
            if (signal == null)
                return null;
            string signalType = signal.Type.MainType.ToLower();
            if (signalType.StartsWith(StringTable.GetString(-1347867786)) || signalType.StartsWith(StringTable.GetString(-1347869284)))
                return new SignalDisplayFilter(signal, 0.3, 35, true, false, false, false);
            if (signalType.StartsWith(StringTable.GetString(-1347869306)))
                return new SignalDisplayFilter(signal, 10, 70, true, false, false, false);
            if (signalType.StartsWith(StringTable.GetString(-1347869072)))
                return new SignalDisplayFilter(signal, 0.3, 70, true, false, false, false);
            return signal;
        }
    }
}
