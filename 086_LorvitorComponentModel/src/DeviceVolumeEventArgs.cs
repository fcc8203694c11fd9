/*
 * Event data for a device volume action, with a CancelAutoPlay flag that starts false. All three
 * properties are settable, so a handler can change them and the code that raised the event can
 * read the new values after it returns.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public sealed class DeviceVolumeEventArgs : EventArgs
    {
        private string _volume;

        private DeviceAction _action;

        private bool _cancelAutoPlay;

        public DeviceVolumeEventArgs(DeviceAction action, string volume)
        {
            _action = action;
            _volume = volume;
            _cancelAutoPlay = false;
        }

        public string Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        public DeviceAction Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public bool CancelAutoPlay
        {
            get { return _cancelAutoPlay; }
            set { _cancelAutoPlay = value; }
        }
    }
}
