/*
 * Raises SendToDevice to pass data meant to be written to the device.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IOnlineMessagingDevice
    {
        event EventHandler<WriteToDeviceArs> SendToDevice;
    }
}
