namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Holds the events reported by a device, queried through the same finder and query interfaces
    /// as scoring markers.
    /// </summary>
    public interface IDeviceEvents : IClearable, IFinder, IMarkerQuery
    {
        /// <summary>
        /// Call this once only to combine all device events to one optimized container
        ///
        /// Return false to dismiss
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        bool Initialize(RecordingLocation location);
    }
}
