namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Plugin that creates device listeners.
    /// </summary>
    public interface IDeviceListenerPlugin : IPlugin
    {
        /// <summary>
        /// Creates an instance of a device listener with capability to provide
        /// the listener with list of currently subscibrd rooms.
        /// 
        /// NOTE: this function shall be called by the framework (DeviceAccessService), and NOT by the 
        /// client that is utilizing DeviceAccessService.
        /// </summary>
        IDeviceListener CreateListener(IRoomAndDeviceManager manager);
    }
}
