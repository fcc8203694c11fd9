/*
 * Adds download state to device information: status, recording ID, drive names, an INI model and a
 * license flag. All are settable properties, and two are virtual.
 */
using Lorvitor.ComponentModel.IniFile;

namespace Lorvitor.ComponentModel
{
    public class DownloadDeviceInformation : DeviceInformation
    {
        public DownloadDeviceInformation() : base()
        {
        }

        public virtual DownloadStatus DownloadStatus { get; set; }

        public virtual string RecordingID { get; set; }

        public string DriveName { get; set; }

        public string CommandDriveName { get; set; }

        public IniModel Model { get; set; }

        public bool IsLicensed { get; set; }
    }
}
