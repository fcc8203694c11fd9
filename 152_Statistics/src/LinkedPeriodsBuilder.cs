/*
 * Filters a find result by whether each marker links in time to a marker of another expression.
 * Locate widens each found period by the maximum gap on both sides and finds the expression's
 * markers touching those widened periods. When an epoch filter is set, only candidates whose
 * signal has a passing epoch are kept. It then removes the found markers whose link outcome equals
 * m_LinkBackward.
 */
using Lorvitor.ComponentModel.Extensions;
using System.Collections.Generic;
using Lorvitor.ScoringEngine.Core;
using System.Linq;
using System;
using Lorvitor.ComponentModel;

internal sealed class LinkedPeriodsBuilder : IFindResultProvider
{
    private readonly Expression m_Expression;
    private readonly Period.LinkRelation m_LinkRelation;
    private readonly TimeSpan m_MaxGap;
    private readonly bool m_LinkForward;
    private readonly bool m_LinkBackward;
    private Func<IEpoch, bool> m_EpochFilter;

    public LinkedPeriodsBuilder(
        Expression expression,
        Period.LinkRelation linkRelation,
        TimeSpan maxGap,
        bool linkForward,
        bool linkBackward,
        Func<IEpoch, bool> epochFilter = null)
    {
        m_Expression = expression;
        m_LinkRelation = linkRelation;
        m_MaxGap = maxGap;
        m_LinkForward = linkForward;
        m_LinkBackward = linkBackward;
        m_EpochFilter = epochFilter;
    }

    /// <summary>
    /// Keeps the found markers followed (m_LinkForward) or else preceded, within m_MaxGap, by a
    /// marker of the expression whose epoch passes the filter; m_LinkBackward, set by the Not
    /// forms of MarkerStatistics, keeps the others instead.
    /// </summary>
    public void Locate(IMarkerQuery markers, ISignals signals, ref IFindResult result)
    {
        // Widening by m_MaxGap on each side covers any marker that could fall within the gap
        // before or after. For example, a marker at 10:00:00–10:01:00 with a 30 s gap is searched
        // over 09:59:30–10:01:30.
        var around = new Periods(result.ToPeriods().Select(p => new Period(p.From - m_MaxGap, p.To + m_MaxGap)));
        // With a filter, a candidate counts only if it has a key, a signal exists at that key's
        // location, and that signal has at least one epoch in the candidate's period that passes
        // the filter. ToArray runs this once instead of for every found marker.
        var others = markers.Find(around, Period.Relation.Touches, m_Expression).ToMarkers()
            .Where(o => m_EpochFilter == null || (o.Key != null && signals?[o.Key.Location] is ISignal s
                && s.AsEpochsIn(o.Period, new List<Func<double, bool>>(), new[] { m_EpochFilter }).Any()))
            .ToArray();
        // A marker is dropped when its link test equals m_LinkBackward. With false, unlinked
        // markers go and linked ones stay; with true, it is the reverse.
        result.RemoveIf(x => others.Any(o => m_LinkForward
            ? x.Period.IsFollowedBy(o.Period, m_MaxGap, m_LinkRelation)
            : o.Period.IsFollowedBy(x.Period, m_MaxGap, m_LinkRelation)) == m_LinkBackward);
    }
}
