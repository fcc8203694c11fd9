/*
 * Notified by name when a storage volume is added or removed.
 */
namespace Lorvitor.ComponentModel
{
    public interface IDeviceVolumeListener
    {
        void OnVolumeAdded(string volumeName);
        void OnVolumeRemoved(string volumeName);
    }
}
