/*
 * Settings of an epoch-based signal: epoch length, scoring epoch length, and whether to
 * synchronise to scoring.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IEpochSignal
    {
        TimeSpan EpochDuration { get; set; }

        TimeSpan ScoringEpochDuration { get; set; }

        bool SynchronizeToScoring { get; set; }
    }
}
