/*
 * Returns one period from the start of the first start marker to the end of the last stop marker,
 * both lying within the expected periods. Markers in between are not examined. The result is empty
 * when either kind is missing or the first start is not before the last stop's end.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

internal sealed class SpanBetweenPeriodsBuilder : IPeriodsBuilder
{
    private readonly Expression m_InBedStarts;
    private readonly Expression m_InBedStops;

    public SpanBetweenPeriodsBuilder(Expression inBedStarts, Expression inBedStops)
    {
        m_InBedStarts = inBedStarts;
        m_InBedStops = inBedStops;
    }

    public Periods CreatePeriods(IMarkerQuery query, ISignals signals, Periods periodsExpected)
    {
        var startFindResult = query.Find(periodsExpected, Lorvitor.ComponentModel.Period.Relation.LiesWithin,
            m_InBedStarts);

        Period outOfBedPeriod = null;

        if (startFindResult.Count > 0)
        {
            // The stop search runs only after a start marker has been found.
            var stopFindResult = query.Find(periodsExpected, Lorvitor.ComponentModel.Period.Relation.LiesWithin,
                m_InBedStops);

            if (stopFindResult.Count > 0)
            {
                var allInBedStartTimes = startFindResult.First.Period.From;
                var allInBedStopTimes = stopFindResult.Last.Period.To;

                // For example, a start at 23:00 and a last stop ending at 07:00 give 23:00–07:00,
                // while a last stop ending before 23:00 gives no period.
                if (allInBedStartTimes < allInBedStopTimes)
                {
                    outOfBedPeriod = new Period(allInBedStartTimes, allInBedStopTimes);
                }
            }
        }

        return (outOfBedPeriod != null) ? new Periods(outOfBedPeriod) : new Periods();
    }
}
