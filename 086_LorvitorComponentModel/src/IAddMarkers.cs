namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Contract for adding markers to a collection.
    /// </summary>
    public interface IAddMarkers
    {
        /// <summary>
        /// Adds a marker to the collection.
        /// </summary>
        /// <param name="marker">The marker to add. Cannot be null.</param>
        /// <returns>Returns true if marker was added, false if marker is null.</returns>
        bool Add(Marker marker);
    }
}
