namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Add-only marker sink. Removal and clearing are declared in IAddRemoveMarkers.
    /// </summary>
    public interface IAddMarkers
    {
        /// <summary>
        /// Used to add a marker
        /// </summary>
        void Add(Marker marker);
    }
}
