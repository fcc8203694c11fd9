using System.Drawing;


namespace BraneRix.ComponentModel
{
    /// <summary>
    /// device plugin
    /// </summary>
    public interface IDevicePlugin : IPlugin
    {
        /// <summary>
        /// device image
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// device can be created
        /// </summary>
        bool CanCreate { get; }

        /// <summary>
        /// createa a device
        /// </summary>
        /// <returns></returns>
        IDevice CreateDevice();

        /// <summary>
        /// create a device listener
        /// </summary>
        /// <returns></returns>
        IDeviceListener CreateListener();

        /// <summary>
        /// returns true if its a virtual device
        /// </summary>
        bool IsVirtual { get; }

        /// <summary>
        /// Category of the device
        /// </summary>
        DeviceCategory Category { get; }
    }
}
