using Lorvitor.ComponentModel;
using System;

namespace BraneRix.DataEngine
{
    public static class FilterUtilities
    {
        /// <summary>
        /// Picks a display filter by channel type prefix, case-insensitive; null returns null and
        /// unmatched types are returned unfiltered.
        /// </summary>
        public static ISignal ApplyOptimalSignalFilter(this ISignal signal)
        {
            if (signal == null)
            {
                return null;
            }

            var type = signal.Info.Type.MainType.ToLower();
            // Prefix match, so any type starting with eeg or eog, such as eeg.f4, is included.
            if (type.StartsWith("eeg") || type.StartsWith("eog"))
            {
                //filtering EEG and ECOG (low cut-off range .3 Hz to .5 Hz; high cutt off range
                //between 35 and 50 Hz)
                return new SignalDisplayFilter(signal,
                    .3, 35,
                    true, false, false, false);
            }
            else if (type.StartsWith("emg"))
            {
                //EMG (high cut-off range between 70 and 100 Hz)
                return new SignalDisplayFilter(signal, 10, 70,
                    true, false, false, false);
            }
            else if (type.StartsWith("ekg") || type.StartsWith("ecg"))
            {
                //ECG (low cut-off range .3 Hz to .5 Hz; high cutt off range
                //between 35 and 50 Hz)
                return new SignalDisplayFilter(signal, .3, 70,
                    true, false, false, false);
            }
            return signal;
        }
    }
}
