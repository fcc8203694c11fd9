/*
 * Reads and writes rooms, devices and their room-device connections in the single IData store
 * given to the constructor. Reads take either all rows of a type or those matching a Guid column
 * filter, and convert them into lists. Saves first delete any row with the same key and then
 * write, so a save acts as insert-or-replace. Each Guid is passed to its filter as a string
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.LocalSettingsProviders
{
	/// <summary>
	/// Rooms, devices and the room-device connections of one settings database, stored as
	/// Room, DeviceInformation and RoomDeviceConnection rows, each keyed by its Guid column(s).
	/// A save replaces the row with the same key.
	/// </summary>
	public class RoomAndDeviceLocalSettingsProvider : IRoomAndDeviceSettingsProvider
	{
		private readonly IData _data;

		public RoomAndDeviceLocalSettingsProvider(IData data)
		{
			_data = data;
		}

		public List<Room> GetRooms()
		{
			return _data.All<Room>().ConvertTo<Room>().ToList();
		}

		/// <summary>
		/// Deleting before writing keeps at most one row per room Guid; a room that is not yet
		/// stored is simply written.
		/// </summary>
		public void SaveRoom(Room room)
		{
			DeleteRoom(room.Id);
			_data.Write(room);
		}

		public void DeleteRoom(Guid id)
		{
			_data.Delete<Room>("Guid = @guid", id.ToString());
		}

		public List<DeviceInformation> GetDevices()
		{
			return _data.All<DeviceInformation>().ConvertTo<DeviceInformation>().ToList();
		}

		public void SaveDevice(DeviceInformation device)
		{
			DeleteDevice(device.Guid);
			_data.Write(device);
		}

		/// <summary>
		/// Only the device row is removed here; its connection rows stay until
		/// DeleteRoomDeviceConnection is called with the same Guid.
		/// </summary>
		public void DeleteDevice(Guid id)
		{
			_data.Delete<DeviceInformation>("Guid = @guid", id.ToString());
		}

		public List<RoomDeviceConnection> GetRoomDeviceConnections()
		{
			return 
				_data.All<RoomDeviceConnection>().ConvertTo<RoomDeviceConnection>().ToList();
		}

		/// <summary>
		/// A Guid that matches no row gives an empty list.
		/// </summary>
		public List<RoomDeviceConnection> GetRoomDeviceConnectionsFromDeviceId(Guid deviceId)
		{
			return 
				_data.Filtered<RoomDeviceConnection>("DeviceGuid = @device", deviceId.ToString()).ConvertTo<RoomDeviceConnection>().ToList();
		}

		public List<RoomDeviceConnection> GetRoomDeviceConnectionsFromRoomId(Guid roomId)
		{
			return 
				_data.Filtered<RoomDeviceConnection>("RoomGuid = @room", roomId.ToString()).ConvertTo<RoomDeviceConnection>().ToList();
		}

		public void SaveRoomDeviceConnection(RoomDeviceConnection roomDeviceConnection)
		{
			// A connection is keyed by its room and device pair, so a room may hold many devices
			// and a device may be in many rooms, but each pair is stored once.
			_data.Delete<RoomDeviceConnection>("RoomGuid = @room AND DeviceGuid = @device",
				roomDeviceConnection.RoomGuid.ToString(), roomDeviceConnection.DeviceGuid.ToString());
			_data.Write(roomDeviceConnection);
		}

		public void DeleteRoomDeviceConnections(Guid roomId)
		{
			// DeleteRoom leaves a room's connection rows in place; this call removes every one of
			// them.
			_data.Delete<RoomDeviceConnection>("RoomGuid = @room", roomId.ToString());
		}

		/// <summary>Removes the connections of one device (in any room).</summary>
		public void DeleteRoomDeviceConnection(Guid deviceId)
		{
			_data.Delete<RoomDeviceConnection>("DeviceGuid = @device", deviceId.ToString());
		}
	}
}
