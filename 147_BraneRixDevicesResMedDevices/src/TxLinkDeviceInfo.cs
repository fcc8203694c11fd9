/*
 * Holds a device's name, serial and IP address together.
 */
using System.Net;

namespace BraneRix.Devices.ResMedDevices
{
    internal class TxLinkDeviceInfo
    {
        public string Name { get; set; }
        public IPAddress IPAddress { get; set; }
        public string Serial { get; set; }
    }
}
