/*
 * Manages the set of devices: plugins, active devices and stored entries, with add and remove
 * events, lookups by entry or by serial plus device id, synchronous and asynchronous scans, and
 * persistence to one data store.
 */
#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
	public interface IDevices
	{
        event EventHandler<DeviceEventArgs> DeviceAdded;
        event EventHandler<DeviceEventArgs> DeviceRemoved;

        IDevicePlugin[] Plugins { get; }
		IDevice[] Active { get; }
        IDeviceEntry[] Entries { get; }

        bool InitialScanComplete { get; }
	    bool ScanInProgress { get; }

	    IDeviceUIPlugin FindUI(string deviceID);
		IDeviceEntry FindEntry(IDevice device);
		/// <summary>
		/// The parameter order here is serial first, then device id, the reverse of the order used
		/// by IRoom.Find.
		/// </summary>
		IDeviceEntry FindEntry(string deviceSerial, string deviceID);
		IDevice Find(IDeviceEntry entry);
        IDevice Find(string deviceSerial, string deviceID);
        IDevice[] FindSupportedDevices(IDevice device);

        bool Remove(IDevice device);
		void Add(IDevice device);
        void AddEntry( IDeviceEntry entry );

        void RemoveEntry( IDeviceEntry entry );

		void Scan();
        void ScanAsync();
        void ScanForVolumeDevices();
        void OnVolumeChanged(DeviceVolumeEventArgs args);

		void Save(IData data);
		void Load(IData data);
	}
}
