namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Result of a marker query.
    /// </summary>
    public interface IFindResult : IFinder
    {
        /// <summary>
        /// Gets whether the result set is empty or not.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Number of markers in the result.
        /// </summary>
        int Count { get; }
        Marker[] ToMarkers();
        /// <summary>
        /// Converts the markers to their time periods.
        /// </summary>
        Periods ToPeriods();

        /// <summary>
        /// Whether any marker in the result stands in the given relation to the marker.
        /// </summary>
        bool RelatesTo(Marker marker, Period.Relation relation);
        Marker First { get; }
        Marker Last { get; }
        /// <summary>
        /// Returns a result in which overlapping markers are combined.
        /// </summary>
        IFindResult Merged();
        void Add(Marker marker);
        bool Remove(Marker marker);
        /// <summary>
        /// Appends the other result's markers.
        /// </summary>
        void DirtyMergeWith(IFindResult other);

        void RemoveIf(System.Predicate<Marker> comparison);
        /// <summary>
        /// Removes markers that also appear in comparison.
        /// </summary>
        void RemoveMatching(IFindResult comparison);
    }
}
