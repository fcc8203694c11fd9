using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.DeviceFrameworkCore
{
    /// <summary>
    /// A device that holds child devices (an access point): DeviceFactory attaches the room's children to it, the
    /// Dispatcher tells it when a recording stops, and it hands out its children's pumps.
    /// </summary>
    public interface IParentDevice
    {
        List<IDevice> ChildDevices { get; }
        bool IsStopping { get; set; }
        void AttachDevice(IDevice device);
        void SetRoomName(string roomName);
        List<IDataPump> PrepareRecording();
        IDataPump GetDataPump(int deviceInstanceId);
    }
}
