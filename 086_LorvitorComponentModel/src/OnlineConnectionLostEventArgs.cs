/*
 * Event data naming the device whose connection was lost. Handled starts false and handlers can
 * set it.
 */
using System;

namespace Lorvitor.ComponentModel 
{
    public class OnlineConnectionLostEventArgs : EventArgs 
    {
        public OnlineConnectionLostEventArgs(IDevice device)
        {
            Device = device;
            Handled = false;
        }
        public IDevice Device { get; private set; }
        public bool Handled { get; set; }
    }
}
