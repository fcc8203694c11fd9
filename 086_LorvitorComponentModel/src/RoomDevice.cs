/*
 * Wraps a DeviceInformation as a room device that can hold a tree of child devices; its id, guid,
 * name and property bag are read from, and where settable written through to, that wrapped object.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public class RoomDevice : IRoomDevice
    {
        public RoomDevice()
        {
            // Both constructors start with an empty child list, so a new device's children can be
            // walked without a null check.
            ChildDevices = new List<IRoomDevice>();
            DeviceInformation = new DeviceInformation();
        }
        public RoomDevice(DeviceInformation deviceInformation)
        {
            ChildDevices = new List<IRoomDevice>();
            DeviceInformation = deviceInformation;
        }
        public PropertyBag Properties { get => DeviceInformation.Properties; set => DeviceInformation.Properties = value; }
        public string DeviceId { get => DeviceInformation.Id; set => DeviceInformation.Id = value; }
        public Guid DeviceGuid => DeviceInformation.Guid;
        public string DeviceName => DeviceInformation.Name;
        public List<IRoomDevice> ChildDevices { get; set; }
        public DeviceInformation DeviceInformation { get; set; }
    }
}
