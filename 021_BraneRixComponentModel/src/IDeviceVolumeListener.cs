/*
 * Notified by volume name when a volume is added or removed.
 */
#region Namespaces

#endregion

namespace BraneRix.ComponentModel
{
	public interface IDeviceVolumeListener
	{
		void OnVolumeAdded(string volumeName);
		void OnVolumeRemoved(string volumeName);
	}
}
