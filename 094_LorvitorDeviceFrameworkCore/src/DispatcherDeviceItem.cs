/*
 * Holds one dispatcher entry: the device ID, the online device, its data pump and whether
 * StartPendingDevices has started it. The pump is null until attached, and the dispatcher sets it
 * back to null after a reconnect or Stop.
 */
#region Usings

using Lorvitor.ComponentModel;

#endregion

namespace Lorvitor.DeviceFrameworkCore
{
    public class DispatcherDeviceItem
    {
        private int id;
        private IOnlineDevice device;
        private IDataPump dataPump;
        private bool started;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public IOnlineDevice Device
        {
            get { return device; }
            set { device = value; }
        }

        public IDataPump DataPump
        {
            get { return dataPump; }
            set { dataPump = value; }
        }

        public bool Started
        {
            get { return started; }
            set { started = value; }
        }
    }
}
