/*
 * Settable ID, serial and BDA strings of one additional device.
 */
namespace BraneRix.ComponentModel
{
    public interface IOtherDeviceInfo
    {
        string DeviceID { get; set; }

        string DeviceSerial { get; set; }

        string DeviceBDA { get; set; }
    }
}
