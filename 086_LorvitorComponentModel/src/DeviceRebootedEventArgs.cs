/*
 * Event data carrying one text message, set at construction and changeable afterwards by handlers.
 */
namespace Lorvitor.ComponentModel
{
    using System;

    public class DeviceRebootedEventArgs : EventArgs
    {
        public DeviceRebootedEventArgs(string message)
        {
            Message = message;
        }
        public string Message { get; set; }
    }
}
