// Stand-in for the Windows Portable Devices (WPD/MTP) wrapper's device, which reads and writes a
// device's objects through the Windows-only PortableDeviceApi COM library (not available here).
// Here a device is a folder (see DeviceManager): its objects are the folder's files and subfolders,
// an object's id is its full path, and "/" is the folder itself.
using System;
using System.IO;

namespace Lorvitor.PortableDevices
{
    public class Device : IDisposable
    {
        private readonly string _folder;

        internal Device(string folder)
        {
            _folder = folder;
            Id = @"\\?\usb#" + Path.GetFileName(folder);
        }

        /// <summary>The device's WPD id (an id such as "\\?\usb#vendor#serial").</summary>
        public string Id { get; }

        /// <summary>The folder object at the path ("/", "/Data"), or null when the device has none.</summary>
        public DeviceObject GetRootStorageObjectFromPath(string path)
        {
            var full = Path.Combine(_folder, path.Trim('/'));
            return Directory.Exists(full) ? new DeviceObject(full) : null;
        }

        public Stream OpenReadObject(string objectId)
        {
            return File.OpenRead(objectId);
        }

        public Stream OpenWrite(string path, long length, bool allowOverwrite)
        {
            var full = Path.Combine(_folder, path.Trim('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            return new FileStream(full, allowOverwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write);
        }

        public void Dispose() { }
    }
}
