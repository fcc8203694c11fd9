/*
 * Event data pairing a byte array with a device instance ID, both settable.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class WriteToDeviceArs : EventArgs
    {
        public byte[] Data { get; set; }
        public int DeviceInstanceId { get; set; }
    }
}
