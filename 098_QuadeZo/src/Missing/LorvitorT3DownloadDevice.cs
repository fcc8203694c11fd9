// Written for this build (in no part): the T3 recorder's download device, made by 097's T3 plugin from a device's
// DownloadDeviceInformation and checked for by 061 (which reads SETUP.INI from its Path). A T3 is a first-generation
// recorder seen as a drive with DEVICE.INI (020's LorvitorDownloadDeviceUtilities name it "TelmeTec.T3Device"), so the
// drive download device does its work, as it does for the T3s through LorvitorSecondGenDownloadDevice.
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.Common;

namespace QuadeZo.QuadeZo.T3
{
    /// <summary>
    /// The T3's download device: its recording files on the recorder's drive are copied and downloaded into a recording.
    /// </summary>
    public sealed class LorvitorT3DownloadDevice : LorvitorDownloadDevice
    {
        public LorvitorT3DownloadDevice(DownloadDeviceInformation deviceInfo)
            : base(deviceInfo)
        {
        }
    }
}
