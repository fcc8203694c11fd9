/*
 * Lists the states a device connection moves through, from idle to connected or failed.
 */
namespace BraneRix.Devices.AlsaVia.Common
{
    public enum DeviceConnectionStatus
    {
        Inactive,
        Connecting,
        Connected,
        FailedToConnect,
    }
}
