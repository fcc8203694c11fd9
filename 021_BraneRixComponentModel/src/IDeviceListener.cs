using System;


namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Device listener
    /// </summary>
    public interface IDeviceListener
    {
        /// <summary>
        /// get the devices wich the listener listen to
        /// </summary>
        DeviceListenerCaps ListensTo { get; }

        /// <summary>
        /// fires the add and remove events, depending on the hardware status
        /// </summary>
        void Scan();

        /// <summary>
        /// the device entry should be removed
        /// </summary>
        /// <param name="device"></param>
        void OnDeviceRemoved(IDevice device);

        /// <summary>
        /// device added event
        /// </summary>
        event EventHandler<DeviceEventArgs> DeviceAdded;

        /// <summary>
        /// device removed event
        /// </summary>
        event EventHandler<DeviceEventArgs> DeviceRemoved;
    }
}
