using Lorvitor.ScoringEngine.Core;
using System.Linq;
using System;
using Lorvitor.ComponentModel;

/// <summary>
/// Holds the settings for linking periods of the expression, with a duration bounded by a minimum
/// and a maximum.
/// </summary>
internal sealed class TimedLinkPeriodsBuilder : IFindResultProvider
{
    private Expression m_Expression;
    private Period.LinkRelation m_LinkRelation;
    private TimeSpan m_MinDuration;
    private TimeSpan m_MaxDuration;
    private bool m_Inclusive;

    public TimedLinkPeriodsBuilder(Expression expression, Period.LinkRelation linkRelation, TimeSpan minDuration, TimeSpan maxDuration, bool inclusive)
    {
        m_Expression = expression;
        m_LinkRelation = linkRelation;
        m_MinDuration = minDuration;
        m_MaxDuration = maxDuration;
        m_Inclusive = inclusive;
    }

    /// <summary>
    /// Keeps the found markers with a marker of the expression at most m_MinDuration before or
    /// m_MaxDuration after them (MarkerStatistics.Near's before and after); m_Inclusive, set by
    /// NotNear, keeps the others instead.
    /// </summary>
    public void Locate(IMarkerQuery markers, ISignals signals, ref IFindResult result)
    {
        var around = new Periods(result.ToPeriods().Select(p => new Period(p.From - m_MinDuration, p.To + m_MaxDuration)));
        var others = markers.Find(around, Period.Relation.Touches, m_Expression).ToMarkers();
        result.RemoveIf(x => others.Any(o => o.Period.IsFollowedBy(x.Period, m_MinDuration, m_LinkRelation)
            || x.Period.IsFollowedBy(o.Period, m_MaxDuration, m_LinkRelation)) == m_Inclusive);
    }
}
