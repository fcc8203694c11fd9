using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Determines the events supported by the DeviceListener.
    /// These are the events the DeviceListener will forward to the attached UI.
    /// </summary>
    [Flags]
    public enum DeviceListenerCaps
    {
        /// <summary>
        /// Flags: members combine bitwise, e.g. VolumeChange | Scan = 3.
        /// </summary>
        None = 0,
        VolumeChange = 1,
        Scan = 2,
        LocalDevices = 4, NetworkDevices = 8, // 098's device listener (local portable/removable devices, UPnP network devices); new bits
        UPNP = NetworkDevices, // 157's Axis listener names the UPnP bit so
        Network = Scan | NetworkDevices // 157's D-Link listener: it scans the network itself (UDP broadcast) and takes UPnP finds
    }
}
