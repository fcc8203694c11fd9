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
        LocalDevices = 4, NetworkDevices = 8,
        UPNP = NetworkDevices,
        Network = Scan | NetworkDevices
    }
}
