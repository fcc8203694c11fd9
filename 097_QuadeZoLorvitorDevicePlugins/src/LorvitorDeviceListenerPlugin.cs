using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo;

namespace QuadeZo.LorvitorDevicePlugins
{
    /// <summary>
    /// Plugin that creates the device listener.
    /// </summary>
    public class LorvitorDeviceListenerPlugin : DeviceListenerPlugin
    {
        /// <summary>
        /// Creates the Listener
        /// </summary>
        /// <param name="manager">The room and device manager</param>
        /// <returns>Returns a new Instance of LorvitorDeviceListener</returns>
        public override IDeviceListener CreateListener(IRoomAndDeviceManager manager)
        {
            // The manager is handed over unchanged, and a new listener is created on every call,
            // so a caller that calls this twice gets two listeners.
            return new LorvitorDeviceListener(manager);
        }

        /// <summary>
        /// Gets the Plugin ID
        /// </summary>
        public override string ID => "8fa38189-ea16-4316-9be8-697c77931b69";

        /// <summary>
        /// Gets the Plugin Name
        /// </summary>
        public override string Name => "LorvitorDeviceListener";
    }
}
