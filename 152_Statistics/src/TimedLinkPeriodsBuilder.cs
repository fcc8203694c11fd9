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
}
