/*
 * Helpers that turn signal statistics into display text for pulse-based, CO2 and saturation
 * values. Each ValueAsString method fetches a signal from the workspace and returns an empty
 * string if no session in the report period has samples. Otherwise it takes in-bed statistics
 * filtered to a value range, applies the caller's selector and formats the result with no
 * decimals, giving an empty string for NaN.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System;
using System.Linq;

namespace BraneRix.PelmeRel
{
    public static class SignalDisplayUtilities
    {
        public static bool SignalHasDataInPeriod(ISignal signal, Period period)
        {
            // A null signal yields null sessions and therefore false; the true argument is passed
            // straight through to FromTimeRange.
            var sessions = signal?.Sessions.FromTimeRange(period.From, period.To, true);
            if (sessions == null || !sessions.Any()) return false;
            return sessions.Any(s => s.NumberOfSamples > 0);
        }

        public static ISignalStatistics GetSpO2SignalStatistics(IStatistics statistics, ISignal spo2Signal)
        {
            // Keeps only samples above 20 and up to 200; 20 itself is excluded and 200 is
            // included.
            return statistics.Signal(spo2Signal)[x => x > 20 && x <= 200];
        }

        public static string GetSp02SignalValueAsString(SleepPlotInfo info, Func<ISignalStatistics, double> selector)
        {
            // The signal used here comes from GetPulseSignal and is filtered with the 20 to 200
            // range.
            var spo2Signal = SignalUtility.GetPulseSignal(info.Workspace);
            if (!SignalHasDataInPeriod(spo2Signal, info.ReportPeriod.Period))
            {
                return string.Empty;
            }

            var signalStatistics = GetSpO2SignalStatistics(info.ReportPeriod.InBed, spo2Signal);

            var value = selector(signalStatistics);
            // Example: a selected value of 97.6 becomes "98" under the F0 format, while NaN
            // becomes an empty string.
            return !double.IsNaN(value) ? value.ToString("F0") : string.Empty;
        }

        public static ISignalStatistics GetCO2SignalStatistics(ISignal signal, IStatistics statistics)
        {
            // Keeps samples above 30 and up to 80, the same range as the CO2 view's axis, which
            // also uses this filter for its peak marker.
            return statistics.Signal(signal)[x => x > 30 && x <= 80];
        }

        public static string GetCO2SignalValueAsString(SleepPlotInfo info, Func<ISignalStatistics, double> selector)
        {
            var co2Signal = SignalUtility.GetCO2Signal(info.Workspace);
            if (!SignalHasDataInPeriod(co2Signal, info.ReportPeriod.Period)) return string.Empty;
            var recStatistics = info.ReportPeriod.InBed;
            var signalStatistics = GetCO2SignalStatistics(co2Signal, recStatistics);

            var value = selector(signalStatistics);
            return !double.IsNaN(value) ? value.ToString("F0") : string.Empty;
        }

        public static ISignalStatistics GetDesatSignalStatistics(ISignal signal, IStatistics statistics)
        {
            // Keeps saturation samples above 50 and up to 100.
            return statistics.Signal(signal)[x => x > 50 && x <= 100];
        }

        public static string GetDesatSignalValueAsString(SleepPlotInfo info, Func<ISignalStatistics, double> selector)
        {
            var signal = SignalUtility.GetSaturationSignal(info.Workspace);
            if (!SignalHasDataInPeriod(signal, info.ReportPeriod.Period))
            {
                return string.Empty;
            }

            var signalStatistics = GetDesatSignalStatistics(signal, info.ReportPeriod.InBed);
            // Only this formatter checks for null statistics; the other two pass the result
            // straight to the selector.
            if (signalStatistics == null)
            {
                return string.Empty;
            }

            var value = selector(signalStatistics);

            return !double.IsNaN(value) ? value.ToString("F0") : string.Empty;
        }
    }
}
