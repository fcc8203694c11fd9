/*
 * Device that signals an error state through the DeviceInError event.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IOnlineErrorDevice
    {
        event EventHandler<OnlineErrorDeviceArgs> DeviceInError;
    }
}
