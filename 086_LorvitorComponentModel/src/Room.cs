using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// A room whose Devices hold nested child devices, plus OrphanDevices that have no parent. Only
    /// Id and Name are stored by the database methods.
    /// </summary>
    public class Room : IDbSerializable, IRoom
    {
        public Room()
        {
            Devices = new List<IRoomDevice>();
            OrphanDevices = new List<IRoomDevice>();
        }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<IRoomDevice> Devices { get; set; }
        public List<IRoomDevice> OrphanDevices { get; set; }
        /// <summary>
        /// DeviceInformations contains used, child and orphan DeviceInformations for a room.
        /// </summary>
        public List<DeviceInformation> DeviceInformations
        {
            get
            {
                var devices = new List<DeviceInformation>();
                // Builds a new list on every access: depth-first, with each device before its
                // children, orphans after the devices, and duplicates kept.
                foreach (var device in Devices.Concat(OrphanDevices))
                {
                    devices.AddRange(GetDeviceGuids(device));
                }
                return devices;
            }
            
        }
        private List<DeviceInformation> GetDeviceGuids(IRoomDevice device)
        {
            var deviceInfoGuids = new List<DeviceInformation>();
            // Recursion follows ChildDevices with no cycle check, so a device that appears among
            // its own descendants would recurse without end.
            deviceInfoGuids.Add(device.DeviceInformation);
            foreach (var childDevice in device.ChildDevices)
            {
                deviceInfoGuids.AddRange(GetDeviceGuids(childDevice));
            }
            return deviceInfoGuids;
        }
        /// <summary>
        /// Removes a device from the room and child and/or parent guids anywhere it may be.
        /// </summary>
        /// <param name="deviceGuid"></param>
        public void RemoveRoomDevice(Guid deviceGuid)
        {
            // Removes every match at any depth. Children of a removed device are dropped along
            // with it and are not moved to orphans.
            OrphanDevices.RemoveAll(dev => dev.DeviceInformation.Guid == deviceGuid);
            Devices.RemoveAll(dev => dev.DeviceInformation.Guid == deviceGuid);
            // The children of both Devices and orphan devices are searched.
            foreach (var roomDevice in Devices.Concat(OrphanDevices))
            {
                RemoveChildDevice(roomDevice, deviceGuid);
            }
        }
        private void RemoveChildDevice(IRoomDevice device, Guid deviceIdToRemove)
        {
            device.ChildDevices.RemoveAll(dev => dev.DeviceInformation.Guid == deviceIdToRemove);
            foreach (var childDevice in device.ChildDevices)
            {
                RemoveChildDevice(childDevice, deviceIdToRemove);
            }
        }
        /// <summary>
        /// Gets the schema for this instance.
        /// </summary>
        /// <returns>A DbSchema instance.</returns>
        public DbSchema GetSchema()
        {
            DbSchema	schema = new DbSchema("room", "entry");
            schema.AddField("Guid", FieldType.Text, true);
            schema.AddField("Name", FieldType.Text);
            return schema;
        }
        /// <summary>
        /// Writes the contents of this instance to the specified record.
        /// </summary>
        /// <param name="record">The record.</param>
        public void WriteTo(Record record)
        {
            // Guid is the key field; ReadFrom expects the text format that Guid.ToString produces
            // here.
            record["Guid"] = Id.ToString();
            record["Name"] = Name;
        }
        /// <summary>
        /// Reads this instance from the specified record.
        /// </summary>
        /// <param name="record">The record.</param>
        public void ReadFrom(Record record)
        {
            Id = new Guid(record["Guid"].ToString());
            Name = record["Name"].ToString();
        }
        /// <summary>
        /// Tries to find RoomDeviceInfo from a device id in Devices. Should be improved.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public DeviceInformation FindRoomDeviceInfo(string deviceId)
        {
            // Rebuilds the whole device list on each call and returns the first case-insensitive
            // Id match, or null. A device with a null Id throws.
            return DeviceInformations.Where(i => i.Id.Equals(deviceId, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
