// Stand-in for the Windows Portable Devices (WPD/MTP) wrapper's device, which reads and writes a
// device's objects through the Windows-only PortableDeviceApi COM library (not available here).
// DeviceManager (stand-in) finds no device, so no Device is ever made; its members are the ones callers use.
using System;
using System.IO;

namespace Lorvitor.PortableDevices
{
    public class Device : IDisposable
    {
        private Device() { }

        /// <summary>The device's WPD id (an id such as "\\?\usb#vid_xxxx#serial#...").</summary>
        public string Id { get; }

        public DeviceObject GetRootStorageObjectFromPath(string path) => throw new PlatformNotSupportedException();

        public Stream OpenReadObject(string objectId) => throw new PlatformNotSupportedException();

        public Stream OpenWrite(string path, long length, bool allowOverwrite) => throw new PlatformNotSupportedException();

        public void Dispose() { }
    }
}
