// Written from its caller: a signal's peak-to-peak value (max - min)
// over a marker's period, NaN where the signal has no samples there.
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.PelmeRel
{
    internal static class SignalPeakToPeak
    {
        public static double GetPeakToPeakValue(this ISignal signal, Marker marker)
        {
            var epochs = signal.AsEpochsIn(marker.Period, new System.Func<double, bool>[0], new System.Func<IEpoch, bool>[0]).ToList();
            if (epochs.Count == 0) return double.NaN;
            return epochs.Max(e => e.Max) - epochs.Min(e => e.Min);
        }
    }
}
