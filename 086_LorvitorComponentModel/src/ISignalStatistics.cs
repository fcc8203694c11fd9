/*
 * Statistics over a signal that narrow by indexer to samples meeting a condition, an expression or
 * a period, and give min, max, average, spread, median, centiles, peak-to-peak, epochs and
 * histograms.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface ISignalStatistics
    {
        /// <summary>
        /// Each indexer returns another ISignalStatistics, so filters can be chained.
        /// </summary>
        ISignalStatistics this[Func<double, bool> condition] { get; }
        ISignalStatistics this[Expression expression] { get; }
        ISignalStatistics this[Period period] { get; }
        IStatistics AsReference();
        Sample Min { get; }
        Sample Max { get; }
        double Average { get; }
        double Variance { get; }
        double StandardDeviation { get; }
        double Median { get; }
        double Centile(double ratio);
        double PeakToPeak { get; }
        IEpochStatistics Epochs { get; }
        PeriodStatistics Periods { get; }
        Histogram Histogram(double minValue, double maxValue, double increment);
        ISignalStatistics[] All { get; }
    }
}
