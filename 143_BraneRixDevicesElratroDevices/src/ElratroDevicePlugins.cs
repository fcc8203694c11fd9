using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ElratroDevices
{
    /// <summary>
    /// Serial, BLE and RespSense plugins; ElratroPlugins returns only the first two.
    /// </summary>
    public class ElratroDevicePlugins
    {
        public static List<IPlugin> ElratroDevices()
        {
            return new List<IPlugin>()
            {
                new Elratro3150OximeterDevicePlugin(),
                new Elratro3150OximeterBLEDevicePlugin(),
                new ElratroRespSenseDevicePlugin()
            };
        }
    }
}
