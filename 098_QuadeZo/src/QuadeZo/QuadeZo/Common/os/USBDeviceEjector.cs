// Stand-in for the USB ejector of the download devices: the recorder is a folder, ejected when it is there.
using System.IO;

namespace QuadeZo.QuadeZo.Common.os
{
    public static class USBDeviceEjector
    {
        public static bool EjectUSBDevice(string devicePath)
        {
            return !string.IsNullOrEmpty(devicePath) && Directory.Exists(devicePath);
        }
    }
}
