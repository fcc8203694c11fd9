using System.Collections.Generic;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.Common;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;

namespace QuadeZo.LorvitorDevicePlugins
{
    /// <summary>
    /// The DevicePlugins class holds the constructors for making devices of different kinds. It creates lists of the
    /// different device types, and then specifically adds new instances of the different devices to the lists.
    /// All the methods are static.
    /// </summary>
    public static class DevicePlugins
    {
        /// <summary>
        /// Sets up strings for the PlugIn Name and ID, and adds the new devices to the list of devices for
        /// the download plugin. The devices are LorvitorA1SDownloadDevicePlugin, LorvitorA1DownloadDevicePlugin, LorvitorT3SDevicePlugin,
        /// and LorvitorT3DevicePlugin. 
        /// </summary>
        /// <returns>List of the downloadable devices</returns>
        public static List<IPlugin> DownloadDevices() => new List<IPlugin>
        {
            new LorvitorA1SDownloadDevicePlugin(),
            new LorvitorA1DownloadDevicePlugin(),
            new LorvitorT3SDevicePlugin(),
            new LorvitorT3DevicePlugin()
        };
        }
}
