using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.Statistics
{
    /// <summary>
    /// Written from MarkerStatistics, the caller: a marker is kept when its period overlaps one of
    /// the periods where its conditions hold.
    /// </summary>
    internal static class PeriodExtensions
    {
        internal static Lorvitor.ComponentModel.Periods FindPeriodsIn(this Period period, Lorvitor.ComponentModel.Periods periods) =>
            new Lorvitor.ComponentModel.Periods(periods.Where(p => p.Overlaps(period)));
    }
}
