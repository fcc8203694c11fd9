/*
 * Named room holding device entries that can be added, removed, cleared and found by device id,
 * optionally with serial number.
 */
namespace BraneRix.ComponentModel
{
    public interface IRoom
    {
        string Name { get; set; }
        string Description { get; set; }
        IDeviceEntry[] DeviceEntries { get; }

        void Add(IDeviceEntry entry);
        bool Remove(IDeviceEntry entry);

        void Clear();

        IDeviceEntry Find(string deviceID);
        IDeviceEntry Find(string deviceID, string serialNumber);
        IDevice[] Devices { get; }
    }
}
