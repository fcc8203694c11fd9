namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for a container of markers from one scoring or marker query. 
    /// Is has more methods than IMarkerContainer, and less than IMarkers.
    /// </summary>
    public interface IMarkerSet : IFinder
    {
        /// <summary>
        /// True when there are no markers.
        /// </summary>
        bool IsEmpty { get; }
        
        /// <summary>
        /// Keys of the stored markers.
        /// </summary>
        MarkerKey[] Keys { get; }
        
        void Add(Marker marker);

        /// <summary>
        /// Returns false if the marker was not present.
        /// </summary>
        bool Remove(Marker marker);

        Marker GetMarkerWithId(string markerId);
        
        /// <summary>
        /// Invalidates cached data in the period and returns the period affected.
        /// </summary>
        Period Invalidate(Period period);

        /// <summary>
        /// Iterator moving forwards from the given time.
        /// </summary>
        IMarkerIterator NextIteratorAt(Expression expression, System.DateTime time);

        IMarkerIterator PreviousIteratorAt(Expression expression, System.DateTime time);
    }
}
