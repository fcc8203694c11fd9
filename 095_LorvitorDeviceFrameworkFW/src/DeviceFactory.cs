/*
 * Builds the device tree for a room from plugins. GetRootDevices makes sure the plugin list is
 * loaded, asks the plugin whose ID matches each room device to create it, loads that device's
 * stored properties and attaches its direct children. The created top-level devices are then
 * wrapped in a RootDevice named after the room. The plugin list is static and shared by every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.DeviceFrameworkCore;

namespace Lorvitor.DeviceFrameworkFW
{
    public static class DeviceFactory
    {
        private static List<IDevicePlugin> _possibleDevices;

        private static ILog _log = LogManager.GetLogger(typeof(DeviceFactory));

        public static List<IDevicePlugin> PossibleDevices
        {
            get { return _possibleDevices; }
        }
        
#region RootDevice factory

        public static RootDevice GetRootDevices(IRoom room)
        {
            var device = new List<IDevice>();
            // Loads plugins only when the list is empty, so repeated calls reuse the first result.
            PopulatePossibleDevices();

            room.Devices.ForEach(d =>
            {
                var createdDevice = CreateDevice(d);
                
                if (createdDevice != null)
                {
                    device.Add(createdDevice);
                    if (d.ChildDevices.Count > 0)
                        // the room's devices under it (an access point's recorders)
                        InsertChildren(createdDevice as IParentDevice, d);
                }
            });

            return new RootDevice(device, room.Name);
        }

        public static void PopulatePossibleDevices()
        {
            // Any non-empty list counts as loaded, so plugins added through InjectPossibleDevice
            // beforehand stop the plugin loader from running at all.
            if(_possibleDevices != null && _possibleDevices.Count != 0)
            {
                return;
            }

            try
            {
                _possibleDevices = new List<IDevicePlugin>();
                // If loading or a cast fails partway, the plugins already added stay in the list;
                // an empty list makes the next call retry.
                PluginLoader.LoadPlugins(PluginType.Device).ToList()
                    .ForEach(plugin => _possibleDevices.Add((IDevicePlugin)plugin));
            }
            catch (Exception ex)
            {
                _log.Error("An exception occured while loading device plugins.", ex);
            }
        }

        public static void InjectPossibleDevice(IDevicePlugin devicePlugin)
        {
            if (_possibleDevices == null)
            {
                _possibleDevices = new List<IDevicePlugin>();
            }
            _possibleDevices.Add(devicePlugin);
        }

        private static IDevice CreateDevice(IRoomDevice roomDevice)
        {
            IDevice device = null;

            IDevicePlugin plugin = _possibleDevices.FirstOrDefault(p => p.ID == roomDevice.DeviceId);
            
            if(plugin != null)
            {
                // The cast requires the concrete RoomDevice type and throws InvalidCastException
                // for any other IRoomDevice.
                device = plugin.CreateDevice(((RoomDevice)roomDevice).DeviceInformation);

                if (device != null && roomDevice.Properties != null)
                {
                    device.LoadProperties(roomDevice.Properties);
                }
            }
            else
            {
                _log.InfoFormat("No plugin found for device with identifier {0}", roomDevice.DeviceId);
            }
            // Null when no plugin matches or the plugin returns null; GetRootDevices then skips
            // the device and its children.
            return device;
        }

        private static void InsertChildren(IParentDevice device, IRoomDevice roomDevice)
        {
            if (device != null)
            {
                // Children are created without recursing, so only one level below each top-level
                // device is attached.
                roomDevice.ChildDevices.ForEach(c => device.AttachDevice(CreateDevice(c)));
            }
            else
            {
                _log.ErrorFormat("Cannot add children to device {0} as parent device does not inherit IParentDevice", roomDevice.DeviceId);
            }
        }

#endregion
    }
}
