using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for device information.
    /// </summary>
    public interface IDeviceInfo
    {
        /// <summary>
        /// User defired name for the device.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Category of the device (i.e. what type of recordings this is used with).
        /// </summary>
        DeviceCategory Category { get; set; }

        /// <summary>
        /// Manufacturer's device name.
        /// </summary>
        string DeviceType { get; set; }

        /// <summary>
        /// Version of the device.
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// Firmware version of the device.
        /// </summary>
        string FirmwareVersion { get; set; }

        /// <summary>
        /// Additional user's notes about the device.
        /// </summary>
        string Notes { get; set; }

        /// <summary>
        /// Serial number of the device.
        /// </summary>
        string Serial { get; set; }

        /// <summary>
        /// Other devices that co-operated with this device when the recording was done.
        /// </summary>
        IOtherDeviceInfo[] OtherDevices { get; set; }

        /// <summary>
        /// Encryption used
        /// </summary>
        string Encryption { get; set; }

        /// <summary>
        /// Who has a license to use the dongle
        /// </summary>
        string Licensee { get; set; }

        /// <summary>
        /// Is License valid?
        /// </summary>
        bool IsLicensed { get; set; }

        /// <summary>
        /// Adds information about other device to the list.
        /// </summary>
        void AddOtherDevice(IOtherDeviceInfo info);

        /// <summary>
        /// Adds another device by identifier, serial, Bluetooth device address and recording
        /// template name.
        /// </summary>
        void AddOtherDevice(string deviceID, string deviceSerial, string bda, string recordingTemplate);

        /// <summary>
        /// Same as the overload above but without a recording template.
        /// </summary>
        void AddOtherDevice(string deviceID, string deviceSerial, string bda);

        /// <summary>
        /// Oximeter serial number (null if there is no oximeter)
        /// </summary>
        string OximeterSerial { get; }

        /// <summary>
        /// Saves the information to database
        /// </summary>
        void Save(IData data);

        /// <summary>
        /// Loads the information from database
        /// </summary>
        void Load(IData data);
    }
}
