/*
 * Builds a new list holding fresh instances of the serial and BLE oximeter plugins on every call.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ElratroDevices
{
    /// <summary>
    /// Unlike ElratroDevicePlugins, leaves out the RespSense plugin.
    /// </summary>
    public static class ElratroPlugins
    {

        public static List<IPlugin> GetDevicePlugins()
        {
            return new List<IPlugin>()
            {
                new Elratro3150OximeterDevicePlugin(),
                new Elratro3150OximeterBLEDevicePlugin()
            };
        }
    }

}
