using Lorvitor.ComponentModel;

namespace BraneRix.Statistics.Periods
{
    using Periods = Lorvitor.ComponentModel.Periods;

    /// <summary>
    /// Written from InBedPeriodsBuilder, its caller: when too little sleep is scored, the in-bed
    /// periods fall back to the records' own duration, the signal periods the query searched.
    /// </summary>
    internal static class MarkerQueryExtensions
    {
        internal static Periods AssertRecordingsDuration(this IMarkerQuery query, Periods recordsPeriods) => new Periods(recordsPeriods);
    }
}
