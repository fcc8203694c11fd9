using System;
using Lorvitor.ComponentModel;

/// <summary>
/// Holds the settings for linking periods matched by the expression, across gaps of at most
/// m_MaxGap, forward and/or backward.
/// </summary>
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
        // The epoch filter may be null, because it is optional.
        m_EpochFilter = epochFilter;
    }
}
