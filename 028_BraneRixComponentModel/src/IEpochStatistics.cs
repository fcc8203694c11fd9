/*
 * Enumerable epochs; the predicate indexer returns another IEpochStatistics, so filters chain, and
 * Max, Min, Average and PeakToPeak reduce the epochs through a double selector.
 */
#region References

using System;
using System.Collections.Generic;

#endregion

namespace BraneRix.ComponentModel
{
    public interface IEpochStatistics : IEnumerable<IEpoch>
    {
        IEpochStatistics this[Func<IEpoch, bool> condition] { get; }

        PeriodStatistics Periods { get; }

        double Max(Func<IEpoch, double> selector);

        double Min(Func<IEpoch, double> selector);

        double Average(Func<IEpoch, double> selector);

        double PeakToPeak(Func<IEpoch, double> selector);
    }
}
