// Stand-in for the Windows Portable Devices (WPD/MTP) wrapper's storage object (a folder or file on a
// portable device), read through the Windows-only PortableDeviceApi COM library (not available here).
// Here it is a file or folder of the folder that stands for the device (see DeviceManager); its id is its full path.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorvitor.PortableDevices
{
    public class DeviceObject
    {
        internal DeviceObject(string path)
        {
            Id = path;
            Name = Path.GetFileName(path);
            FileSize = File.Exists(path) ? new FileInfo(path).Length : 0;
        }

        public string Id { get; }

        public string Name { get; }

        public long FileSize { get; }

        /// <summary>The files of this folder whose names match the pattern (e.g. "*.*").</summary>
        public IEnumerable<DeviceObject> GetFiles(string pattern)
        {
            return Directory.GetFiles(Id, pattern).Select(f => new DeviceObject(f)).ToArray();
        }
    }
}
