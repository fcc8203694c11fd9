/*
 * Narrows the requested periods to the handler's analysis periods, one day at a time. The request
 * is first cut to the signal coverage and split into days. For each day, the analysis periods that
 * overlap it are clipped to the day and collapsed into one span. The union of these spans is then
 * intersected with the request.
 */
using System.Linq;
using Lorvitor.ComponentModel;

internal sealed class AnalysisPeriodsBuilder : IPeriodsBuilder
{
    private readonly IPeriodHandler m_PeriodHandler;

    public AnalysisPeriodsBuilder(IPeriodHandler periodHandler)
    {
        m_PeriodHandler = periodHandler;
    }

    public Periods CreatePeriods(IMarkerQuery query, ISignals signals, Periods periods)
    {
        // With no signals or no handler, the request comes back as a copy, unchanged.
        if ((signals == null) || (m_PeriodHandler == null))
            return new Periods(periods);

        var areAllPeriods = signals.ToPeriods();

        var days = Days.From(periods & areAllPeriods);

        var allPeriod = periods.Enclosing;

        var matchingPeriods = new Periods();

        foreach (var day in days.Periods)
        {
            var checkPeriod = day & allPeriod;

            if (checkPeriod.IsEmpty == false)
            {
                var analysisPeriods =
                    m_PeriodHandler.AnalysisPeriods
                        .Where(ap => ap.Overlaps(checkPeriod))
                        .Select(ap => ap & checkPeriod)
                        .ToList();

                if (analysisPeriods.Any())
                {
                    // The first and last are taken in the order the handler lists them, so a gap
                    // between analysis periods on one day is filled in. For example, 08:00–10:00
                    // and 13:00–15:00 become 08:00–15:00.
                    var from = analysisPeriods.First().From;
                    var to = analysisPeriods.Last().To;
                    matchingPeriods.Add(new Period(from, to));
                }
            }
        }

        // When no day has an analysis period, the request is returned as it is rather than empty.
        if (matchingPeriods.Any() == false)
            return periods;

        return matchingPeriods & periods;
    }
}
