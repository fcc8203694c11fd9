using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Linq;

namespace Lorvitor.SelveZa.Utilities
{
    /// <summary>
    /// Device helpers of the /lorvitor /info and /scan tasks (written for this build from those callers: the class stands in
    /// no part).
    /// </summary>
    public static class ConsoleDeviceUtilities
    {
        /// <summary>
        /// The device at a drive path. Reading a device's drive needs the device itself: a plain stand-in, it finds no device
        /// (null), which /info reports as a device it can't read.
        /// </summary>
        public static DownloadDeviceInformation ScanDrive(ILorvitorCommandContext context, string drivePath) => null;

        /// <summary>
        /// The download device for a found device, made by the device plugin of the device's id; null without one.
        /// </summary>
        public static IDownloadDevice CreateDownloadDevice(ILorvitorCommandContext context, DownloadDeviceInformation device)
            => PluginUtilities.GetDevicePlugin(device.Id)?.CreateDevice(device) as IDownloadDevice;
    }
}
