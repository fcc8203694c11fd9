/*
 * Gives implementers a settable StatsInPeriod value for reports to read.
 */
using BraneRix.Statistics;

namespace BraneRix.ReportEngine
{
    public interface IReportPeriodsProvider
    {
        StatsInPeriod StatsInPeriod { get; set; }
    }
}
