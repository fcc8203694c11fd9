// Stand-in for the Windows Portable Devices (WPD/MTP) wrapper's device manager, which enumerates the
// portable devices through the Windows-only PortableDeviceApi COM library (not available here). This
// stand-in presents folders as connected devices: the setting LORVITOR_PORTABLE_DEVICES (an environment
// variable) names a folder, and each of its subfolders, named "<vendor id>#<serial>", is a connected device
// holding that subfolder's files. Without the setting it finds no device. DeviceRemoved is never raised.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorvitor.PortableDevices
{
    public class DeviceManager
    {
        /// <summary>The setting that names the folder of connected devices.</summary>
        public const string FolderSetting = "LORVITOR_PORTABLE_DEVICES";

        /// <summary>Raised with the removed Device as sender; never raised here.</summary>
        public event EventHandler DeviceRemoved { add { } remove { } }

        /// <summary>The connected portable devices: the subfolders of the folder the setting names.</summary>
        public IEnumerable<Device> GetAllDevices()
        {
            var folder = Environment.GetEnvironmentVariable(FolderSetting);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return new Device[0];
            return Directory.GetDirectories(folder).Where(d => Path.GetFileName(d).Contains("#")).Select(d => new Device(d)).ToArray();
        }
    }
}
