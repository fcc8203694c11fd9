/*
 * Declares storage for rooms, devices and the connections linking them, with rooms and devices
 * deleted by Guid and connections queried by device or room id.
 */
using System;
using System.Collections.Generic;


namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IRoomAndDeviceSettingsProvider
    {
        List<Room> GetRooms();
        void SaveRoom(Room room);
        void DeleteRoom(Guid id);

        List<DeviceInformation> GetDevices();
        void SaveDevice(DeviceInformation device);
        void DeleteDevice(Guid id);

        List<RoomDeviceConnection> GetRoomDeviceConnections();
        List<RoomDeviceConnection> GetRoomDeviceConnectionsFromDeviceId(Guid deviceId);
        List<RoomDeviceConnection> GetRoomDeviceConnectionsFromRoomId(Guid roomId);
        void SaveRoomDeviceConnection(RoomDeviceConnection roomDeviceConnection);
        /// <summary>
        /// Removes the connections selected by room id.
        /// </summary>
        void DeleteRoomDeviceConnections(Guid roomId);
    }
}
