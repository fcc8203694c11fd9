/*
 * Selects the nth interval formed by start/stop marker pairs across the whole recording. A later
 * start replaces any unmatched earlier one, a stop closes the latest start, and a stop with no
 * open start is ignored. The nth closed interval is intersected with the requested periods. When
 * unfinished intervals are allowed, an open nth interval is used instead.
 */
using Lorvitor.ComponentModel;
using System.Collections.Generic;

internal abstract class NthIntervalPeriodsBuilder : IPeriodsBuilder
{
    private readonly Expression m_Start;
    private readonly Expression m_Stop;
    private readonly int m_ExpectedCountOfPeriods;
    private readonly bool m_AllowUnfinished;

    protected NthIntervalPeriodsBuilder(Expression start, Expression stop, int expectedPeriods, bool allowUnfinished)
    {
        m_Start = start;
        m_Stop = stop;
        m_ExpectedCountOfPeriods = expectedPeriods;
        m_AllowUnfinished = allowUnfinished;
    }

    public Periods CreatePeriods(IMarkerQuery query, ISignals signals, Periods periods)
    {
        if (query == null)
            return new Periods(periods);

        // Searching Period.Any ignores the request, so intervals are counted over all markers, not
        // only those inside the request.
        var findResult = query.Find(Period.Any, Period.Relation.Overlaps, m_Start | m_Stop);

        var markers = findResult.ToMarkers();

        var findPeriods = new List<Period>();
        Period lastStart = null;

        // For example, the sequence start A, start B, stop C, stop D yields the single interval
        // from B to C. D is ignored.
        foreach (var marker in markers)
        {
            if (m_Start.Matches(marker))
            {
                lastStart = marker.Period;
            }
            else if (m_Stop.Matches(marker))
            {
                if (lastStart != null)
                {
                    findPeriods.Add(new Period(lastStart.From, marker.Period.From));
                    lastStart = null;
                }
            }
        }

        // The count is 1-based; for example, 2 selects findPeriods[1].
        if (findPeriods.Count >= m_ExpectedCountOfPeriods)
        {
            return periods & findPeriods[m_ExpectedCountOfPeriods - 1];
        }

        if (m_AllowUnfinished == true)
        {
            // An open interval counts only when exactly n−1 intervals have closed and a start is
            // still open. It then runs to the end of the last requested period.
            if (findPeriods.Count == m_ExpectedCountOfPeriods - 1 && lastStart != null)
            {
                return periods & new Period(lastStart.From, periods.Last.To);
            }
        }

        // Otherwise the result is empty.
        return new Periods();
    }
}
