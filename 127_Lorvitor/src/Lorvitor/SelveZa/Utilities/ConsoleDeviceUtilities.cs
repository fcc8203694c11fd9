using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.SelveZa.Utilities
{
    /// <summary>
    /// Device helpers of the /lorvitor /info and /scan tasks.
    /// </summary>
    public static class ConsoleDeviceUtilities
    {
        /// <summary>
        /// The device at a drive path, as /scan names it (a portable device by its serial, a drive by its name, ignoring case),
        /// found as /scan finds devices (the device listener); null when no connected device has that path, which /info reports
        /// as a device it can't read.
        /// </summary>
        public static DownloadDeviceInformation ScanDrive(ILorvitorCommandContext context, string drivePath)
        {
            return LorvitorDeviceListener.LocatePortableMediaDevices(null, new List<string>())
                .Concat(LorvitorDeviceListener.LocateOtherDevices())
                .FirstOrDefault(d => string.Equals(d.volumeName, drivePath, StringComparison.OrdinalIgnoreCase)).deviceInfo;
        }

        /// <summary>
        /// The download device for a found device, made by the device plugin of the device's id; null without one.
        /// </summary>
        public static IDownloadDevice CreateDownloadDevice(ILorvitorCommandContext context, DownloadDeviceInformation device)
        {
            return PluginUtilities.GetDevicePlugin(device.Id)?.CreateDevice(device) as IDownloadDevice;
        }
    }
}
