using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines the interface for scoring data containers with ownership and history.
    /// </summary>
    public interface IScoring : IAddMarkers, IAddRemoveMarkers, IClearable
    {
        /// <summary>
        /// Key identifies this scoring among the others held in IScorings.
        /// </summary>
        DateTime DateCreated { get; }

        ScoringKey Key { get; }
    }
}
