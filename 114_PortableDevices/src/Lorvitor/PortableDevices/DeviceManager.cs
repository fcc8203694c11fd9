// Stand-in for the Windows Portable Devices (WPD/MTP) wrapper's device manager, which enumerates the
// portable devices through the Windows-only PortableDeviceApi COM library (not available here). This
// stand-in finds no device: GetAllDevices is always empty and DeviceRemoved is never raised.
using System;
using System.Collections.Generic;

namespace Lorvitor.PortableDevices
{
    public class DeviceManager
    {
        /// <summary>Raised with the removed Device as sender; never raised here (no device is found).</summary>
        public event EventHandler DeviceRemoved { add { } remove { } }

        /// <summary>The connected portable devices: none (stand-in).</summary>
        public IEnumerable<Device> GetAllDevices() => new Device[0];
    }
}
