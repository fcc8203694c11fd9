using System.Collections.Generic;
using BraneRix.ComponentModel;

/// <summary>
/// Holds the periods, scoring and signal type shared between phases.
/// </summary>
sealed class ScoringContext
{
    BraneRix.ComponentModel.IScoring m_scoring;
    SignalType m_streamType;
    Periods m_addedArtifactRanges = new Periods();
    List<Period> m_contextRange = new List<Period>();

    public ScoringContext()
    {
    }

    /// <summary>
    /// Adds a period to the collected periods.
    /// </summary>
    /// <param name="range"></param>
    public void AddPeriod(Period range)
    {
        m_addedArtifactRanges.Add(range);
    }

    /// <summary>
    /// Checks the specified period.
    /// </summary>
    /// <param name="range">The period.</param>
    /// <returns>true, if no collected period is related to the period.</returns>
    public bool IsNotRelated(Period range)
    {
        return !m_addedArtifactRanges.AnyIsRelatedTo(Period.Relation.Overlaps, range);
    }

    public List<Period> GetPeriods()
    {
        return m_contextRange;
    }

    public BraneRix.ComponentModel.IScoring GetScoring()
    {
        return m_scoring;
    }

    public void SetScoring(BraneRix.ComponentModel.IScoring scoring)
    {
        m_scoring = scoring;
    }

    public SignalType GetSignalType()
    {
        return m_streamType;
    }

    public void SetSignalType(SignalType type)
    {
        m_streamType = type;
    }
}
