/*
 * Device built from CompositeDeviceEntry records, which are looked up by device ID with or without
 * a serial number. FindDevice resolves an entry to an IDevice, and SetDevices supplies an IDevices
 * collection.
 */
namespace BraneRix.ComponentModel
{
    public interface ICompositeDevice
    {
        CompositeDeviceEntry[] DeviceEntries { get; }

        void Add(CompositeDeviceEntry entry);
        bool Remove(CompositeDeviceEntry entry);
        bool Remove(string deviceID, string serialNumber);
        void Clear();

        CompositeDeviceEntry Find(string deviceID);
        CompositeDeviceEntry Find(string deviceID, string serialNumber);
        IDevice FindDevice(CompositeDeviceEntry entry);

        IDevice[] Devices { get; }

        void SetDevices(IDevices devices);
    }
}
