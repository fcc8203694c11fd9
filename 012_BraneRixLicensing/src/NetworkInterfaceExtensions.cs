using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace BraneRix.Licensing
{
    internal static class NetworkInterfaceExtensions
    {
        /// <summary>
        /// Whether the adapter is a USB device (a plug-in adapter, so not a stable mark of the PC):
        /// one of the USB devices found has the adapter's description, or its PnP id names the
        /// adapter's id.
        /// </summary>
        internal static bool IsUSB(this NetworkInterface networkInterface, List<USBDeviceInfo> usbDevices)
        {
            return usbDevices.Any(usb =>
                string.Equals(usb.Description, networkInterface.Description, StringComparison.OrdinalIgnoreCase) ||
                (usb.PnpDeviceID ?? string.Empty).IndexOf(networkInterface.Id, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
