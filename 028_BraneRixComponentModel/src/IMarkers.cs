using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a container for scoring markers. Has a mode of operation that tracks the detector changing output or redirecting output to another container.
    /// </summary>
    public interface IMarkers : IAddMarkers, IAddRemoveMarkers, IClearable, IFinder, IMarkerQuery
    {
        /// <summary>
        /// Raised when this container redirects its output to another source.
        /// </summary>
        event EventHandler<MarkerQuerySourceChangeEventArgs> QuerySourceChanged;

        IFindResult FindAny(Period period, Period.Relation relation, Expression expression);

        ScoringKey Key { get; }


        IScoringGroup Group { get; set; }

        /// <summary>
        /// Checked before a revert, which is meant only when it is true.
        /// </summary>
        bool CanRevert { get; }

        IFindResult Remove(Expression expression);
    }
}
