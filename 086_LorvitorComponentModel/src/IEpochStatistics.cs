using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for an enumerator that when enumerated moves all epochs in the
    /// the underlying marker set.
    /// </summary>
    public interface IEpochStatistics : IEnumerable<IEpoch>
    {
        /// <summary>
        /// Returns the subset of epochs for which condition is true.
        /// </summary>
        IEpochStatistics this[Func<IEpoch, bool> condition] { get; }

        /// <summary>
        /// Statistics of the time periods covered by the epochs.
        /// </summary>
        PeriodStatistics Periods { get; }

        /// <summary>
        /// Aggregates the selected value over every epoch.
        /// </summary>
        double Max(Func<IEpoch, double> selector);
        double Min(Func<IEpoch, double> selector);
        double Average(Func<IEpoch, double> selector);
        double PeakToPeak(Func<IEpoch, double> selector);
    }
}
