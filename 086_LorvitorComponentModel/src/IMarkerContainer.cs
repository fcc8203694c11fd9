namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface to store a set of event markers.
    /// </summary>
    public interface IMarkerContainer : IMarkerQuery, IClearable, IFinder
    {
        /// <summary>
        /// Gets whether the marker container is empty or not.
        /// </summary>
        bool IsEmpty { get; }
        /// <summary>
        /// Set to prevent changes to the container.
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Add a marker to this container. No events are raised.
        /// </summary>
        /// <param name="marker">Event to be added.</param>
        void Add(Marker marker);

        /// <summary>
        /// Removes a marker from this container. No events are raised.
        /// </summary>
        /// <param name="marker">The event_ to be removed.</param>
        void Remove(Marker marker, bool notify = true);

        /// <summary>
        /// Modifies given marker.
        /// </summary>
        /// <param name="markerBeforeModification">A marker which will be replaced.</param>
        /// <param name="markerAfterModification">A marker which will replace the given marker.</param>
        void Modify(Marker markerBeforeModification, Marker markerAfterModification);

        /// <summary>
        /// Removes all markers.
        /// </summary>
        new void Clear();

        /// <summary>
        /// Finds markers in several periods, also applying the score action.
        /// </summary>
        IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression);

        /// <summary>
        /// Returns the marker with the given ID.
        /// </summary>
        Marker GetMarkerWithId(string markerId);
    }
}
