// The T3 recorder's download device, written from its callers: a T3 is a recorder seen as a drive with DEVICE.INI.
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
