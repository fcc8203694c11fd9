using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a device in a room
    /// </summary>
    public interface IRoomDevice
    {
        /// <summary>
        /// Gets or sets the device properties.
        /// </summary>
        PropertyBag Properties { get; set; }

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        string DeviceId { get; set; }

        /// <summary>
        /// Gets the device name.
        /// </summary>
        string DeviceName { get; }

        /// <summary>
        /// Gets or sets the child devices.
        /// </summary>
        List<IRoomDevice> ChildDevices { get; set; }

        /// <summary>
        /// Gets the device information.
        /// </summary>
        DeviceInformation DeviceInformation { get; }
    }
}
