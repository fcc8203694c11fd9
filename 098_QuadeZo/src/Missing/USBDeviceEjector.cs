// Stand-in for the USB ejector of 098's download devices (in no part): on Windows it asks the device APIs to eject
// the recorder's volume. A device is not rebuilt here: the recorder is a folder (see 114's DeviceManager), so
// ejecting succeeds when the device's folder is there, and fails when it is not.
using System.IO;

namespace QuadeZo.QuadeZo.Common.os
{
    public static class USBDeviceEjector
    {
        public static bool EjectUSBDevice(string devicePath) => !string.IsNullOrEmpty(devicePath) && Directory.Exists(devicePath);
    }
}
