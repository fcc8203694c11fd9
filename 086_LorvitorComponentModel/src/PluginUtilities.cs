using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Collection of various plugin utility methods.
    /// </summary>
    public static class PluginUtilities
    {
        /// <summary>
        /// Gets device plugin with specified ID.
        /// </summary>
        public static IDevicePlugin GetDevicePlugin(this string deviceId)
        {
            // Every device-type plugin must implement IDevicePlugin, or Cast throws while the
            // results are enumerated.
            var devicePlugins = PluginLoader.LoadPlugins(PluginType.Device).Cast<IDevicePlugin>();
            return devicePlugins.FirstOrDefault(plugin => plugin.ID == deviceId);
        }

        /// <summary>
        /// Gets device plugins of specific category.
        /// </summary>
        public static List<IDevicePlugin> GetDevicePluginsOfCategory(DeviceCategory category)
        {
            return PluginLoader.LoadPlugins(PluginType.Device).
                Cast<IDevicePlugin>().Where(plugin => plugin.Category == category).ToList();
        }

        /// <summary>
        /// Gets first gen device ID of specific device.
        /// </summary>
        /// <param name="deviceId">Device ID to get first gen device ID of.</param>        
        /// <returns>First gen device with ID of device specified in <paramref name="deviceId"/> parameter 
        /// on success or null otherwise.
        /// </returns>
        public static string GetFirstGenDeviceId(string deviceId)
        {
            // Materialized once so the lookup and the family search below use the same list.
            var devicePlugins = PluginLoader.LoadPlugins(PluginType.Device).Cast<IDevicePlugin>().ToList();
            var devicePlugin = devicePlugins.FirstOrDefault(p => deviceId == p.ID);
            if (devicePlugin == null)
                return null;
            // Looks for the first-generation plugin with the same family and category, and returns
            // null when none exists.
            return devicePlugins.FirstOrDefault(p => 
                p.Family == devicePlugin.Family && 
                p.Category == devicePlugin.Category && 
                p.Generation == DeviceGeneration.First)?.ID;
        }

        /// <summary>
        /// Gets device listener plugin with specified ID.
        /// </summary>
        public static IDeviceListenerPlugin GetDeviceListenerPlugin(string listenerId)
        {
            var devicePlugins = PluginLoader.LoadPlugins(PluginType.DeviceListener).Cast<IDeviceListenerPlugin>();
            return devicePlugins.FirstOrDefault(plugin => plugin.ID == listenerId);
        }
    }
}
