/*
 * Finds the sleep span inside the analysis window. The window runs from the first analysis
 * period's start to the last one's end, falling back to the signals' enclosing span for a missing
 * side. The span starts at the first sleep marker that is not wake and ends at the end of the last
 * sleep marker. It is then clipped to the period enclosing the expected periods.
 */
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

internal sealed class SleepPeriodsBuilder : IPeriodsBuilder
{
    private IPeriodHandler m_PeriodHandler;

    public SleepPeriodsBuilder(IPeriodHandler periodHandler)
    {
        m_PeriodHandler = periodHandler;
    }

    public Periods CreatePeriods(IMarkerQuery query, ISignals signals, Periods periodsExpected)
    {
        var analysisPeriod = m_PeriodHandler.AnalysisPeriods.FirstOrDefault();
        var fromAnalysisStart = analysisPeriod != null ? 
            analysisPeriod.From : 
            signals.ToPeriods().Enclosing.From;

        var toAnalysisStop =
            (m_PeriodHandler.AnalysisPeriods.LastOrDefault()?.To ??
                signals.ToPeriods().Enclosing.To);

        var searchPeriod = new Period(fromAnalysisStart, toAnalysisStop);

        var sleep = query.Find(searchPeriod, Lorvitor.ComponentModel.Period.Relation.Overlaps, (Expression)Types.Sleep);
        var periodSleep = sleep.ToPeriods().Enclosing;

        // With no sleep markers, or later with only wake markers, the result is empty.
        if (periodSleep.IsEmpty)
            return (Periods)periodSleep;

        var sleepWake = query.Find(searchPeriod, Lorvitor.ComponentModel.Period.Relation.Overlaps, ((Expression)Types.Sleep & !(Expression)FullTypes.Sleep.Wake));
        var periodSleepWake = sleepWake.ToPeriods().Enclosing;

        if (periodSleepWake.IsEmpty)
            return (Periods)periodSleepWake;

        // For example, sleep markers from 22:00 (wake) to 06:30 with the first non-wake one at
        // 22:20 give 22:20–06:30. Leading wake is dropped, while trailing wake stays.
        var sleepToWakePeriod = new Period(periodSleepWake.From, periodSleep.To);

        return (Periods)(sleepToWakePeriod & periodsExpected.Enclosing);
    }
}
