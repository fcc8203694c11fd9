/*
 * Builds a Room from a flat device list by nesting devices under parent devices according to their
 * connection type. Devices whose connection type is Original or Serial become roots. USB_Via_C1,
 * Bluetooth and Lan devices are attached under the first C1 access point found, and Wireless
 * devices under the first A1 or A1S online device. Devices that do not appear in the room's
 * DeviceInformations afterwards are wrapped again as orphan RoomDevices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Lorvitor.ComponentModel;

namespace Lorvitor.Rooms
{
    public class RoomCreator
    {
        public static Room CreateRoom(Guid roomId, string roomName, List<DeviceInformation> devices)
        {
            var roomTreeDevices = CreateDeviceTree(devices);

            var room = new Room { Id = roomId, Name = roomName, Devices = roomTreeDevices };

            // Orphans are computed against the finished room, so this must run after Devices has
            // been assigned.
            var orphanDevices = CreateOrphanDevices(devices, room.DeviceInformations);

            room.OrphanDevices = orphanDevices;
            return room;
        }

        private static List<IRoomDevice> CreateOrphanDevices(List<DeviceInformation> allDevices, List<DeviceInformation> roomTreeDevices)
        {
            var orphanDevices = new List<IRoomDevice>();

            foreach (var device in allDevices)
            {
                // The Contains check uses DeviceInformation equality, and each orphan is a new
                // RoomDevice rather than the node created for the tree.
                if (!roomTreeDevices.Contains(device))
                {
                    var roomDevice = new RoomDevice { DeviceInformation = device };
                    orphanDevices.Add(roomDevice);
                }
            }

            return orphanDevices;
        }

        private static List<IRoomDevice> CreateDeviceTree(List<DeviceInformation> devices)
        {
            // Every device gets one node first, so parents can be looked up among all devices
            // before the roots are filtered.
            var roomDevices = devices.Select(a => new RoomDevice(a)).ToList();

            roomDevices.ForEach(device =>
            {
                switch (device.DeviceInformation.ConnectionType)
                {
                    case ConnectionType.USB_Via_C1:
                    case ConnectionType.Bluetooth:
                    case ConnectionType.Lan:

                        // When several devices match, only the first one becomes the parent. A
                        // device with no matching parent is attached nowhere.
                        SetParent(device, roomDevices, b => b.DeviceId == "TelmeTec.LorvitorC1AccessPoint");
                        break;
                    case ConnectionType.Wireless:
                        SetParent(device, roomDevices, b => b.DeviceId == "TelmeTec.A1OnlineDevice" || b.DeviceId == "TelmeTec.A1SOnlineDevice");
                        break;
                }
            });

            // Only root types are returned, so a child reaches the tree only if its parent is
            // itself Original or Serial.
            return roomDevices.Where(a => a.DeviceInformation.ConnectionType == ConnectionType.Original || a.DeviceInformation.ConnectionType == ConnectionType.Serial).ToList<IRoomDevice>();
        }

        private static void SetParent(RoomDevice device, List<RoomDevice> roomDevices, Func<RoomDevice, bool> predicate)
        {
            var parent = roomDevices.FirstOrDefault(predicate);
            if (parent != null)
            {
                parent.ChildDevices.Add(device);
            }
        }

        /// <summary>
        /// Matches the parent by exact DeviceId and attaches the device to the first match.
        /// </summary>
        private static void SetParent(RoomDevice device, List<RoomDevice> roomDevices, string parentID)
        {
            var parent = roomDevices.FirstOrDefault(b => b.DeviceId == parentID);
            if (parent != null)
            {
                parent.ChildDevices.Add(device);
            }
        }
    }
}
