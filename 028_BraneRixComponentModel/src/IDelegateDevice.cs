/*
 * A device pointing at a delegated IDevice, held both as an object and as ID, serial and BDA
 * strings, with a read-only host device and host IP address and a settable DelegationActive flag.
 */
#region References

using System.Net;

#endregion

namespace BraneRix.ComponentModel
{
    public interface IDelegateDevice
    {
        IDevice DelegatedDevice { get; set; }

        string DelegatedDeviceID { get; set; }

        string DelegatedDeviceSerial { get; set; }

        string DelegatedDeviceBDA { get; set; }

        IPAddress HostIPAddress { get; }

        IDevice HostDevice { get; }

        bool DelegationActive { get; set; }
    }
}
