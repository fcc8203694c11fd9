/*
 * Contract for the object that exposes a recording's analysis and invalid periods, raises events
 * when analysis periods or markers change, and adjusts the boundaries of analysis periods.
 */
using System;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
    public interface IPeriodHandler
    {
        event EventHandler AnalysisPeriodsChanged;
        bool CacheAnalysisPeriods { get; set; }

        void InvalidateAnalysisPeriodsCache();

        event EventHandler<MarkerEventArgs> MarkerModified;

        Periods AnalysisPeriods { get; }
        Periods InvalidPeriods { get; }
        Task Initialize();
        void UpdateAnalysisPeriodForNight(Period previousAnalysisPeriod, Period currentAnalysisPeriod);
        /// <summary>
        /// Takes both the old and the new start time of the given period.
        /// </summary>
        void MoveAnalysisPeriodStart(Period activePeriod, DateTime previousAnalysisPeriodStart, DateTime currentAnalysisPeriodStart);
        void MoveAnalysisPeriodStop(Period activePeriod, DateTime previousAnalysisPeriodStop, DateTime currentAnalysisPeriodStop);
    }
}
