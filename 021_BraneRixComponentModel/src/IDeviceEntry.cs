/*
 * Describes a known device record by name, labels, serial and device id, with its category, online
 * flag and properties; only Label is writable.
 */
namespace BraneRix.ComponentModel
{
    public interface IDeviceEntry
    {
        string Name { get; }
        string Label { get; set; }
        string DisplayLabel { get; }
        string DefaultLabel { get; }
        string Serial { get; }
        string DeviceID { get; }
        bool IsOnlineDevice { get; }
        DeviceCategory Category { get; }
        PropertyBag Properties { get; }
    }
}
