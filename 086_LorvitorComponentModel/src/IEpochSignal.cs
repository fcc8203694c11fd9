using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for signal that returns the data in epochs.
    /// </summary>
    public interface IEpochSignal
    {
        /// <summary>
        /// Duration of a data epoch.
        /// </summary>
        TimeSpan EpochDuration { get; set; }

        /// <summary>
        /// Duration of a scoring or other pre-defined epoch.
        /// </summary>
        TimeSpan ScoringEpochDuration { get; set; }

        /// <summary>
        /// Should the epochs be synchronized to match the scoring epoch.
        /// </summary>
        bool SynchronizeToScoring { get; set; }
    }
}
