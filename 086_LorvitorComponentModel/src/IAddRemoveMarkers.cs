namespace Lorvitor.ComponentModel 
{
    /// <summary>
    /// Marker collection that can also remove, clear and modify markers. Clear reports its result
    /// through events rather than a return value.
    /// </summary>
    public interface IAddRemoveMarkers : IAddMarkers, IClearable
    {
        /// <summary>
        /// Removes a marker from the collection.
        /// </summary>
        /// <param name="marker">The marker to remove from the collection. Cannot be null.</param>
        /// <returns>Returns true if marker was removed, false if marker is null or if the marker didn't exist in
        /// the collection.</returns>
        bool Remove(Marker marker);

        /// <summary>
        /// Clears the collection. Use <see cref="IClearable.Cleared"/> and <see cref="IClearable.FailedToClear"/> handler to determine if success.
        /// </summary>
        void Clear();

        /// <summary>
        /// Modifies the properties of a marker in the collection, allowing you to change the beginning, end,
        /// label and label color of a marker. If the marker could not be found the new marker will be added to the
        /// collection.
        /// </summary>
        /// <param name="markerBeforeModification">The marker to modify.</param>
        /// <param name="markerAfterModification">The modified marker.</param>
        /// <returns>True if the modification was carried out, false if the modification was not carried out (e.g if the
        /// modification couldn't be carried out because of den dubplicate marker policy).</returns>
        bool Modify(Marker markerBeforeModification, Marker markerAfterModification);
    }
}
