/*
 * Event data with a caption and message text for a device error, both fixed at construction.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class OnlineErrorDeviceArgs : EventArgs
    {
        public string Caption { get; }
        public string Message { get; }

        public OnlineErrorDeviceArgs(string caption, string message)
        {
            Caption = caption;
            Message = message;
        }
    }
}
