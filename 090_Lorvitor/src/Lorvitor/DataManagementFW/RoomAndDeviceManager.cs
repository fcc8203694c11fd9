/*
 * Keeps an in-memory cache of rooms, devices and room-device connection records read from an
 * IRoomAndDeviceSettingsProvider, and writes changes to the provider before updating that cache.
 * Reads are answered from the cached lists under one static lock, while writes call the provider
 * and then reload or patch the affected part of the cache. Connections are flat records: a room
 * guid, a device guid and that device's child guids. PopulateDevicesInRoom turns these records
 * into a nested RoomDevice tree, and SaveRoomDeviceConnections walks a room's tree back into
 * records. The constructor loads everything, so the provider must be usable when the manager is
 * built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.DataManagementFW
{
    public class RoomAndDeviceManager : IRoomAndDeviceManager
    {
        private IRoomAndDeviceSettingsProvider provider;

        /// <summary>
        /// Guid stored in a connection record for a tree node that has no DeviceInformation;
        /// GetDeviceOnRoom skips the device lookup for it.
        /// </summary>
        private static readonly Guid systemCredentialsId = Guid.Empty;


        //Device list cache
        private System.Collections.Generic.List<Room> rooms;
        private System.Collections.Generic.List<RoomDeviceConnection> roomDeviceConnections;
        private System.Collections.Generic.List<DeviceInformation> devices;
        /// <summary>
        /// Static, so every manager instance shares this lock. C# lock is reentrant for the same
        /// thread, which lets locked methods call other locked methods, such as GetRoom inside
        /// UpdateRoomName or SaveDevice while a tree is being built.
        /// </summary>
        private static readonly object lockObj = new object();

        public RoomAndDeviceManager(IRoomAndDeviceSettingsProvider provider)
        {
            this.provider = provider;
            LoadAll();
        }

        #region "IDeviceManager Implementation"
        #region "Rooms Methods"

        public System.Collections.Generic.IList<Room> GetRooms(bool populateDevices)
        {

            System.Collections.Generic.List<Room> roomsResult;

            lock (lockObj)
            {
                // Hands out the cached list itself, so populating devices changes the cached Room
                // objects. After a later LoadAll the caller still holds the older list.
                roomsResult = rooms;
                if (populateDevices)
                {
                    foreach (var room in roomsResult)
                    {
                        PopulateDevicesInRoom(room);
                    }
                }
            }
            return roomsResult;
        }

        public Room GetRoom(Guid roomId, bool populateDevices)
        {
            lock (lockObj)
            {
                // An unknown id gives null, and device population is then skipped.
                var room = rooms.FirstOrDefault(c => c.Id == roomId);
                if (populateDevices && room != null)
                {
                    PopulateDevicesInRoom(room);
                }

                return room;
            }
        }

        public void DeleteRoom(Guid roomId)
        {
            lock (lockObj)
            {
                provider.DeleteRoom(roomId);
                rooms.RemoveAll(c => c.Id == roomId);
                // Drops the room's cached connection records and, if there were any, deletes them
                // in the provider as well.
                RefreshRoomDeviceConnectionsFromRoomId(roomId);
            }
        }

        public DeviceInformation GetDevice(string serial, string id)
        {
            lock (lockObj)
            {
                return devices.FirstOrDefault(c => c.Serial == serial && c.Id == id);
            }
        }

        public DeviceInformation GetDevice(Guid deviceGuid)
        {
            lock (lockObj)
            {
                var dev = devices.FirstOrDefault(c => c.Guid == deviceGuid);
                if (dev == null)
                {
                    return null;
                }

                return dev;
            }
        }

        public System.Collections.Generic.IEnumerable<DeviceInformation> GetDevices()
        {
            lock (lockObj)
            {
                // ToList returns a snapshot, so callers can enumerate it outside the lock.
                return devices.ToList();
            }
        }

        public void SaveDevice(DeviceInformation device)
        {
            // Copies the serial and a display string for the connection type into the property bag
            // before the device is persisted.
            device.Properties["serial"] = device.Serial;

            // Connection types not handled by the switch store an empty string.
            var connectionType = string.Empty;

            // (IP and Usb are Lan and USB_Via_C1 here)
            switch (device.ConnectionType)
            {
                case ConnectionType.PublicHub:
                    connectionType = "Public Hub";
                    break;
                case ConnectionType.LocalSubnet:
                    connectionType = "Local Subnet";
                    break;
                case ConnectionType.Lan:
                    connectionType = "IP";
                    break;
                case ConnectionType.Serial:
                case ConnectionType.USB_Via_C1:
                    connectionType = "Serial";
                    break;
                case ConnectionType.Discovered:
                    connectionType = "Discovered";
                    break;
            }

            device.Properties["ConnectionType"] = connectionType;

            lock (lockObj)
            {
                // Replaces any cached entry with the same Guid, so saving an existing device does
                // not add a second copy.
                if (devices.Exists(c => c.Guid == device.Guid))
                {
                    devices.RemoveAll(c => c.Guid == device.Guid);
                }
                devices.Add(device);
                provider.SaveDevice(device);
                // Re-reads the connection records whose DeviceGuid is this device.
                RefreshRoomDeviceConnectionsFromDeviceId(device.Guid);
            }
        }

        public void DeleteDevice(Guid deviceGuid)
        {
            lock (lockObj)
            {
                // The provider delete runs only when the cache held the device, but the device
                // list is reloaded from the provider in either case.
                if (devices.RemoveAll(c => c.Guid == deviceGuid) > 0)
                {
                    provider.DeleteDevice(deviceGuid);
                }

                devices = provider.GetDevices();
                RefreshRoomDeviceConnectionsFromDeviceId(deviceGuid);
            }
        }

        public int RoomsWithDeviceCount(Guid deviceGuid)
        {
            lock (lockObj)
            {
                // Counts records whose own DeviceGuid matches. Every node of a saved tree gets its
                // own record, so a nested device is counted through its own record.
                return roomDeviceConnections.Count(c => c.DeviceGuid == deviceGuid);
            }
        }

        public void SaveRoom(Room room)
        {
            lock (lockObj)
            {
                // Persists the room, reloads every cache, then rewrites the room's connections.
                // room.Devices and room.OrphanDevices are enumerated, so both must be non-null.
                provider.SaveRoom(room);
                LoadAll();
                SaveRoomDeviceConnections(room);

            }
        }

        public void UpdateRoomName(Guid roomId, string newRoomName)
        {
            lock (lockObj)
            {
                // roomId must be cached; GetRoom returns null for an unknown id.
                var room = GetRoom(roomId, false);
                room.Name = newRoomName;
                provider.SaveRoom(room);
                LoadAll();
            }
        }
        #endregion
        #region "Devices Methods"

        public bool DeviceExists(Guid deviceGuid)
        {
            lock (lockObj)
            {
                return devices.Exists(c => c.Guid == deviceGuid);
            }
        }

        public bool DeviceExists(string serial, string deviceId)
        {
            lock (lockObj)
            {
                return devices.Exists(c => c.Serial == serial && c.Id == deviceId);
            }
        }

        #endregion
        #endregion

        #region "Load Helpers"

        private void LoadAll()
        {
            lock (lockObj)
            {

                // Devices load before rooms and connections.
                LoadDevices();
                LoadRooms();
            }
        }

        private void LoadRooms()
        {
            lock (lockObj)
            {
                rooms = provider.GetRooms().ToList();
                roomDeviceConnections = provider.GetRoomDeviceConnections().ToList();
            }
        }

        private void LoadDevices()
        {
            lock (lockObj)
            {
                devices = provider.GetDevices();
            }
        }

        private void PopulateDevicesInRoom(Room room)
        {
            // Runs under the caller's lock. Example: records A[children B], B[] and orphan C give
            // the tree A→B in room.Devices and C in room.OrphanDevices.
            var deviceConnections = roomDeviceConnections.Where(c => c.RoomGuid == room.Id);

            // The returned RoomDevice is only a holder with no DeviceInformation, and its children
            // become the room's top-level devices.
            var deviceRoomDevice = GetDeviceOnRoom(deviceConnections.Where(c => !c.IsOrphanDevice));


            room.Devices = deviceRoomDevice.ChildDevices;

            List<IRoomDevice> orphanDevices = new List<IRoomDevice>();

            var orphanDeviceConnections = deviceConnections.Where(c => c.IsOrphanDevice);

            // ToList takes a snapshot because building a device can call SaveDevice, which changes
            // roomDeviceConnections. Enumerating a List while it changes throws.
            foreach (var orphanDeviceConnection in orphanDeviceConnections.ToList())
            {
                // Each orphan is built against the orphan records only, so its children are looked
                // up among those records alone.
                var orphanDeviceOnRoom = GetDeviceOnRoom(orphanDeviceConnection.DeviceGuid, orphanDeviceConnections);
                orphanDevices.Add(orphanDeviceOnRoom);
            }

            room.OrphanDevices = orphanDevices;
        }

        private RoomDevice GetDeviceOnRoom(IEnumerable<RoomDeviceConnection> connections)
        {
            // A root is a record whose device is nobody's child. With A[B] and B[], the child set
            // is {B}, so only A starts a tree.
            var deviceIdsInConnection = connections.SelectMany(c => c.ChildDeviceGuids).ToList();

            var rootConnections = connections.Where(c => !deviceIdsInConnection.Contains(c.DeviceGuid));

            var result = new RoomDevice();

            // Snapshot for the same reason as in PopulateDevicesInRoom: the recursion can change
            // the underlying cached list.
            foreach (var rootConnection in rootConnections.ToList())
            {
                result.ChildDevices.Add(GetDeviceOnRoom(rootConnection.DeviceGuid, connections));
            }

            return result;
        }

        // recursive function to make a nested structure of objects
        private RoomDevice GetDeviceOnRoom(Guid deviceGuid, IEnumerable<RoomDeviceConnection> connections)
        {
            RoomDevice result = new RoomDevice();

            if (deviceGuid != systemCredentialsId)
            {
                result.DeviceInformation = GetDevice(deviceGuid);
                // When the decorator reports that it changed the device, SaveDevice persists it
                // and refreshes that device's cached records.
                if (DeviceDecorator.AddImageAndLabelsToDevice(result.DeviceInformation))
                {
                    SaveDevice(result.DeviceInformation);
                }
            }

            // First throws if no record exists for this guid. Every guid reached must therefore
            // have its own record, which SaveRoomDeviceConnection writes for each node.
            var childrenDeviceGuids = connections.First(c => c.DeviceGuid == deviceGuid).ChildDeviceGuids;

            foreach (var childDeviceGuid in childrenDeviceGuids)
            {
                // Children whose device is no longer cached are left out of the tree.
                if (DeviceExists(childDeviceGuid))
                {
                    result.ChildDevices.Add(GetDeviceOnRoom(childDeviceGuid, connections));
                }
            }

            return result;
        }

        #endregion

        #region "Save Helpers"

        private void RefreshRoomDeviceConnectionsFromRoomId(Guid roomGuid)
        {
            if (roomDeviceConnections.RemoveAll(c => c.RoomGuid == roomGuid) > 0)
            {
                provider.DeleteRoomDeviceConnections(roomGuid);
                roomDeviceConnections.AddRange(provider.GetRoomDeviceConnectionsFromRoomId(roomGuid));
            }
        }

        private void SaveRoomDeviceConnections(Room room)
        {
            // Clears the room's records before writing new ones, so records from the old tree do
            // not remain.
            RefreshRoomDeviceConnectionsFromRoomId(room.Id);

            foreach (var roomDevice in room.Devices)
            {
                SaveRoomDeviceConnection(roomDevice, room.Id);
            }

            // Orphan records are written without child guids, one per orphan device.
            foreach (var roomOrphanDevice in room.OrphanDevices)
            {
                //For Orphans
                var roomDeviceConnection = new RoomDeviceConnection()
                {
                    RoomGuid = room.Id,
                    DeviceGuid = roomOrphanDevice.DeviceInformation.Guid,
                    IsOrphanDevice = true,
                };

                provider.SaveRoomDeviceConnection(roomDeviceConnection);
                // Reloads after each write so that the cache matches the provider.
                ReloadRoomDeviceConnectionsFromRoomId(room.Id);


            }
        }




        /// <summary>
        /// Writes one record per node, depth-first with the parent first, listing the guids of its
        /// direct children. A node without DeviceInformation is written as systemCredentialsId.
        /// Example: A with child B writes A[B], then B[].
        /// </summary>
        private void SaveRoomDeviceConnection(IRoomDevice roomDevice, Guid roomId)
        {
            var childDevicesGuids = roomDevice.ChildDevices.Select(c => c.DeviceInformation != null ? c.DeviceInformation.Guid : systemCredentialsId).ToList();

            var roomDeviceConnection = new RoomDeviceConnection()
            {
                RoomGuid = roomId,
                DeviceGuid = roomDevice.DeviceInformation != null ? roomDevice.DeviceInformation.Guid : systemCredentialsId,
                ChildDeviceGuids = childDevicesGuids,
            };

            provider.SaveRoomDeviceConnection(roomDeviceConnection);
            ReloadRoomDeviceConnectionsFromRoomId(roomId);

            foreach (var childDevice in roomDevice.ChildDevices)
            {
                SaveRoomDeviceConnection(childDevice, roomId);
            }
        }

        private void ReloadRoomDeviceConnectionsFromRoomId(Guid roomGuid)
        {
            roomDeviceConnections.RemoveAll(c => c.RoomGuid == roomGuid);
            roomDeviceConnections.AddRange(provider.GetRoomDeviceConnectionsFromRoomId(roomGuid));
        }

        /// <summary>
        /// Replaces the cached records whose DeviceGuid matches with the provider's current ones.
        /// Records that list the device only as a child are left as they are.
        /// </summary>
        internal void RefreshRoomDeviceConnectionsFromDeviceId(Guid deviceGuid)
        {
            roomDeviceConnections.RemoveAll(c => c.DeviceGuid == deviceGuid);
            roomDeviceConnections.AddRange(provider.GetRoomDeviceConnectionsFromDeviceId(deviceGuid));
        }

        #endregion

    }
}
