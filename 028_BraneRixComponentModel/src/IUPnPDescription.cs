using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface used for UPnP description data.
    /// </summary>
    /// <remarks>
    /// This is described in http://tools.ietf.org/html/draft-ietf-ssdp-00#section-4.2.
    /// To find examples of devices, open a command prompt and type:
    /// netsh lan show profile
    /// Which will show your LAN connection(s) profile name(s). Use this to get an example
    /// of UPnP devices connected to your local network.
    /// </remarks>
    public interface IUPnPDescription
    {
        /// <summary>
        /// Gets the SpecVersion description.
        /// </summary>
        Version SpecVersion { get; }

        /// <summary>
        /// Gets the DeviceType description.
        /// </summary>
        string DeviceType { get; }

        /// <summary>
        /// Gets the DeviceFriendlyName description.
        /// </summary>
        string DeviceFriendlyName { get; }

        /// <summary>
        /// Gets the DeviceManufacturer description.
        /// </summary>
        string DeviceManufacturer { get; }

        /// <summary>
        /// Gets the DeviceManufacturerURL description.
        /// </summary>
        string DeviceManufacturerURL { get; }

        /// <summary>
        /// Gets the DeviceModelDescription description.
        /// </summary>
        string DeviceModelDescription { get; }

        /// <summary>
        /// Gets the DeviceModelName description.
        /// </summary>
        string DeviceModelName { get; }

        /// <summary>
        /// Gets the DeviceModelNumber description.
        /// </summary>
        string DeviceModelNumber { get; }

        /// <summary>
        /// Gets the DeviceModelURL description.
        /// </summary>
        string DeviceModelURL { get; }

        /// <summary>
        /// Gets the DeviceSerialNumber description.
        /// </summary>
        string DeviceSerialNumber { get; }

        /// <summary>
        /// Gets the DeviceUDN description.
        /// </summary>
        string DeviceUDN { get; }

        /// <summary>
        /// Gets the DeviceUPC description.
        /// </summary>
        string DeviceUPC { get; }

    }
}
