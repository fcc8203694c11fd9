using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for managing rooms and devices
    /// </summary>
    public interface IRoomAndDeviceManager
    {

        #region Room

        /// <summary>
        /// Gets rooms.
        /// </summary>
        /// <param name="populateDevices">If true, the devices of the rooms will be populated.</param>
        /// <returns> A list of rooms</returns>
        IList<Room> GetRooms(bool populateDevices = true);

        /// <summary>
        /// Gets the room.
        /// </summary>
        /// <param name="roomId">The room id.</param>
        /// <param name="populateDevices">If true, the devices of the rooms will be populated.</param>
        /// <returns>A room</returns>
        Room GetRoom(Guid roomId, bool populateDevices = true);

        /// <summary>
        /// Saves the room to the database, if it exists, update device, else create a new one.
        /// </summary>
        /// <param name="room">The room.</param>
        void SaveRoom(Room room);

        /// <summary>
        /// Updates the name of the room.
        /// </summary>
        /// <param name="roomId">The room id.</param>
        /// <param name="newRoomName">New name of the room.</param>
        void UpdateRoomName(Guid roomId, string newRoomName);

        /// <summary>
        /// Deletes a room
        /// </summary>
        /// <param name="roomId">The room id.</param>
        void DeleteRoom(Guid roomId);

        #endregion Room

        #region Device

        /// <summary>
        /// Gets the device by serial and lorvitor device ID
        /// </summary>
        /// <param name="serial">Serial id</param>
        /// <param name="deviceId">Lorvitor device Id</param>
        /// <returns></returns>
        DeviceInformation GetDevice(string serial, string deviceId);

        /// <summary>
        /// Gets the device based on the device Guid
        /// </summary>
        /// <param name="deviceGuid">The device unique id</param>
        /// <returns></returns>
        DeviceInformation GetDevice(Guid deviceGuid);

        /// <summary>
        /// Get all the devices from the database.
        /// </summary>
        /// <returns></returns>
        IEnumerable<DeviceInformation> GetDevices();

        /// <summary>
        /// Saves the device to the database, if it exists, update device, else create a new one.
        /// </summary>
        /// <param name="device">The device.</param>
        void SaveDevice(DeviceInformation device);

        /// <summary>
        /// Deletes the a device set, and any children
        /// </summary>
        /// <param name="deviceGuid">The device Guid.</param>
        void DeleteDevice(Guid deviceGuid);

        /// <summary>
        /// Checks if the device with the guid exists.
        /// </summary>
        /// <param name="deviceGuid">The device Guid.</param>
        /// <returns>
        ///   <c>True</c> if the device exists, <c>false</c> if not.
        /// </returns>
        bool DeviceExists(Guid deviceGuid);

        /// <summary>
        /// Device exists
        /// </summary>
        /// <param name="serial">Serial id</param>
        /// <param name="deviceId">Lorvitor device id</param>
        /// <returns></returns>
        bool DeviceExists(string serial, string deviceId);

        /// <summary>
        /// Gets the amount of rooms that a device is in
        /// </summary>
        /// <param name="deviceGuid">The device guid.</param>
        /// <returns>Amount of rooms that a device is in</returns>
        int RoomsWithDeviceCount(Guid deviceGuid);

        #endregion Device
    }
}
