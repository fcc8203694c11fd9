namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for an object that can find event markers from device and push them to the recording storage.
    /// </summary>
    public interface IDeviceEvents : IMarkerQuery, IClearable, IFinder
    {
        /// <summary>
        /// Initialize the signal for loading from storage.
        /// </summary>
        bool Initialize(IRecordingStorage storage);
    }
}
