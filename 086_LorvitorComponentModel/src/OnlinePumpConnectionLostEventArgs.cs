/*
 * Event data carrying the numeric ID of the device whose connection was lost.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class OnlinePumpConnectionLostEventArgs : EventArgs
    {
        public int DeviceId { get; private set; }

        public OnlinePumpConnectionLostEventArgs(int deviceId)
        {
            DeviceId = deviceId;
        }
    }
}
