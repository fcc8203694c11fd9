// Stand-in for the Windows Portable Devices (WPD/MTP) wrapper's storage object (a folder or file on a
// portable device), read through the Windows-only PortableDeviceApi COM library (not available here).
// DeviceManager (stand-in) finds no device, so no DeviceObject is ever made; its members are the ones callers use.
using System;
using System.Collections.Generic;

namespace Lorvitor.PortableDevices
{
    public class DeviceObject
    {
        private DeviceObject() { }

        public string Id { get; }

        public string Name { get; }

        public long FileSize { get; }

        /// <summary>The files of this folder whose names match the pattern (e.g. "*.*").</summary>
        public IEnumerable<DeviceObject> GetFiles(string pattern) => throw new PlatformNotSupportedException();
    }
}
