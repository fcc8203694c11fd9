/*
 * Builds one period per day, bounded by a start marker and a stop marker. The request is cut to
 * the signal coverage and split into days. Each day's period runs from the first lowest marker, or
 * the day's start, to the start of the first highest marker beginning after that. With clipping on
 * and no such marker, it runs to the day's end instead. Days without an end are skipped, and the
 * union is intersected with the request.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

internal abstract class MarkerBoundedPeriodsBuilder : IPeriodsBuilder
{
    private readonly Expression m_Lowest;
    private readonly Expression m_Highest;
    private readonly bool m_AllowUnfinished;
    private readonly bool m_ClipToEnclosingPeriod;

    protected MarkerBoundedPeriodsBuilder(Expression lowest, Expression highest, bool allowUnfinished, bool clipToEnclosingPeriod)
    {
        m_Lowest = lowest;
        m_Highest = highest;
        m_AllowUnfinished = allowUnfinished;
        m_ClipToEnclosingPeriod = clipToEnclosingPeriod;
    }

    public Periods CreatePeriods(IMarkerQuery query, ISignals signals, Periods periods)
    {
        // Without a marker query or signals, the request comes back as a copy.
        if (query == null || signals == null)
            return new Periods(periods);

        var areAllPeriods = signals.ToPeriods();

        var days = Days.From(periods & areAllPeriods);

        var allPeriod = periods.Enclosing;

        var findPeriods = new Periods();

        foreach (var day in days.Periods)
        {
            var checkPeriod = day & allPeriod;

            if (checkPeriod.IsEmpty == false)
            {
                var from = checkPeriod.From;

                var lowest = query.Find(checkPeriod, Period.Relation.Overlaps, m_Lowest);

                var highest = query.Find(checkPeriod, Period.Relation.Overlaps, m_Highest);

                // A day with neither kind of marker is used only when m_AllowUnfinished is set,
                // and it then starts at the day's start.
                if (lowest.Count != 0 || highest.Count != 0 || m_AllowUnfinished)
                {
                    if (lowest.Count > 0)
                        from = lowest.First.Period.From;

                    DateTime? to = null;

                    if (m_ClipToEnclosingPeriod)
                        to = checkPeriod.To;

                    if (highest.Count > 0)
                    {
                        var markers = highest.ToMarkers();

                        // The first highest marker starting after from is chosen, in the order the
                        // find result lists them. For example, a lowest marker at 22:00 with
                        // highest markers at 06:00 and 23:30 ends the period at 23:30.
                        foreach (var marker in markers
                            .Where(m => m.Period.From > from))
                        {
                            to = marker.Period.From;
                            break;
                        }
                    }

                    // The end stays null unless clipping is on or a later highest marker exists. A
                    // start with no stop is therefore dropped unless m_ClipToEnclosingPeriod is
                    // set.
                    if (to != null)
                    {
                        findPeriods.Add(new Period(from, to.Value));
                    }
                }
            }
        }

        // Returns empty, not the request, when no day yields a period.
        if (findPeriods.Any() == false)
            return Periods.Empty;

        return findPeriods & periods;
    }
}
