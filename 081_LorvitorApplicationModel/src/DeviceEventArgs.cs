/*
 * Event data that carries the device an action concerns, set once in the constructor and readable
 * only, together with a writable Cancel flag that stays false until a handler sets it.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public class DeviceEventArgs : EventArgs
    {
        Lorvitor.ComponentModel.IDevice _device;

        bool _cancel = false;

        public DeviceEventArgs(Lorvitor.ComponentModel.IDevice device)
        {
            _device = device;
        }

        /// <summary>
        /// Whether the execution of the action should be cancelled. 
        /// </summary>
        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }

        public Lorvitor.ComponentModel.IDevice Device
        {
            get
            {
                return _device;
            }
        }
    }
}
