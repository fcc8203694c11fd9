namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines physical device information and methods for saving/loading this information
    /// </summary>
    public interface IDeviceInfo
    {
        /// <summary>
        /// Get or set the device name
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Get or set the device category.
        /// </summary>
        DeviceCategory Category { get; set; }

        /// <summary>
        /// Get or set the device version
        /// </summary>
        /// <value>The version.</value>
        string Version { get; set; }

        /// <summary>
        /// Get the firmware version
        /// </summary>
        string FirwareVersion { get; set; }

        /// <summary>
        /// Get or set the device notes
        /// </summary>
        /// <value>The notes.</value>
        string Notes { get; set; }

        /// <summary>
        /// Get or set the serial number of the device
        /// </summary>
        string Serial { get; set; }

        /// <summary>
        /// Get or set the other device info objects, representing information about eg. Oxymeters attached to an EMU device
        /// </summary>
        IOtherDeviceInfo [] OtherDevices { get; set; }

        /// <summary>
        /// Adds an optional information object to this device info object
        /// </summary>
        void AddOtherDevice (string deviceID, string deviceSerial, string bda);

        /// <summary>
        /// If the device has encrypted data, this string will indicate the encryption method
        /// </summary>
        string Encryption { get; set; }

        /// <summary>
        /// If the device content is licensed, this string indicates which entity or person has the license
        /// </summary>
        string Licensee { get; set; }

        /// <summary>
        /// Indicates whether this device has a content license
        /// </summary>
        bool IsLicensed { get; set; }

        /// <summary>
        /// For Powerlab, this is the oximeter serial
        /// </summary>
        string OximeterSerial { get; }

        /// <summary>
        /// Persists the device information to the specified data source
        /// </summary>
        void Save(IData data);

        /// <summary>
        /// Loads the device information from the specified data source
        /// </summary>
        void Load(IData data);
    }
}
