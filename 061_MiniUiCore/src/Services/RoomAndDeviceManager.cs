/*
 * Implements IRoomAndDeviceManager without any storage. Both DeviceExists overloads answer false
 * for any input, and every other member throws NotImplementedException.
 */
using Lorvitor.ComponentModel;

namespace MiniUi.Core.Services;

/// <summary>
/// This implementation is a facade to ensure that this plugin may compile; the UI project already includes a required implementation.
/// </summary>
public class RoomAndDeviceManager : IRoomAndDeviceManager
{
    public void DeleteDevice(Guid deviceGuid)
    {
        throw new NotImplementedException();
    }

    public void DeleteRoom(Guid roomId)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Reports no device for any id, consistent with an empty store, so callers get false rather
    /// than an exception.
    /// </summary>
    public bool DeviceExists(Guid deviceGuid)
    {
        return false;
    }

    public bool DeviceExists(string serial, string deviceId)
    {
        return false;
    }

    /// <summary>
    /// Both GetDevice overloads throw regardless of input, so a lookup path must stop once
    /// DeviceExists returns false to avoid NotImplementedException.
    /// </summary>
    public DeviceInformation GetDevice(string serial, string deviceId)
    {
        throw new NotImplementedException();
    }

    public DeviceInformation GetDevice(Guid deviceGuid)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<DeviceInformation> GetDevices()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Room queries throw whatever the value of populateDevices, so no room list, not even an empty
    /// one, is available here.
    /// </summary>
    public Room GetRoom(Guid roomId, bool populateDevices)
    {
        throw new NotImplementedException();
    }

    public IList<Room> GetRooms(bool populateDevices)
    {
        throw new NotImplementedException();
    }

    public int RoomsWithDeviceCount(Guid deviceGuid)
    {
        throw new NotImplementedException();
    }

    public void SaveDevice(DeviceInformation device)
    {
        throw new NotImplementedException();
    }

    public void SaveRoom(Room room)
    {
        throw new NotImplementedException();
    }

    public void UpdateRoomName(Guid roomId, string newRoomName)
    {
        throw new NotImplementedException();
    }
}
