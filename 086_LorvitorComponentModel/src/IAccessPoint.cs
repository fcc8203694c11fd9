using OneOf;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Access point device that scans for recorders, manages their firmware and forwards channel
    /// definitions to them.
    /// </summary>
    public interface IAccessPoint : IDevice, IDisposable
    {
        event DeviceBdaFoundHandler DeviceBdaFound;
        void Stop();

        /// <summary>
        /// Raises DeviceBdaFound with the details of the found device.
        /// </summary>
        void OnDeviceBdaFound(string bda, string deviceId, string deviceSerial);

        /// <summary>
        /// Starts a scan; results appear in ScannedDevices.
        /// </summary>
        void ScanForRecordingDevices();

        /// <summary>
        /// Stops a scan started with ScanForRecordingDevices.
        /// </summary>
        void StopScanningForRecordingDevices();

        /// <summary>
        /// Devices found by scanning so far.
        /// </summary>
        List<DeviceInformation> ScannedDevices { get; }

        bool IsScanning { get; }

        bool IsAvailable { get; }

        /// <summary>
        /// Ends any connection still in progress.
        /// </summary>
        void StoppOngoingConnections();

        /// <summary>
        /// Verifies if there is a valid license for the provided <see cref="RecordingTemplate"/>.
        /// </summary>
        /// <param name="recordingTemplate">The recording template to verify license for.</param>
        /// <returns>Returns if there is a valid license or not.</returns>
        LicenceStatus HasValidLicense(RecordingTemplate recordingTemplate);

        /// <summary>
        /// The AccessPoint has detected and downloaded a firmware that is newer than the one on the AccessPoint.
        /// In order to make it available to write to a device this new firmware need to be written to the AccessPoint.
        /// </summary>
        bool NewFirmwareAvailable { get; }

        /// <summary>
        /// The currently connected device needs a new firmware which the AccessPoint doesn't have.
        /// The new firmware needs to be downloaded before the device can be used.
        /// </summary>
        bool NewFirmwareNeeded { get; }

        /// <summary>
        /// Sends the template's channel layout to the device.
        /// </summary>
        void SendChannelDefinitions(RecordingTemplate template);

        /// <summary>
        /// Put the device to standby at the specified timeout..
        /// </summary>
        /// <param name="timeout"></param>
        void SetStandBy(int timeout);

        /// <summary>
        /// Tells whether a recording configuration still has to be sent; SetRecordingConfigUploaded
        /// marks it done.
        /// </summary>
        bool IsRecordingConfigRequired { get; }

        void SetRecordingConfigUploaded();

        /// <summary>
        /// Return true if the device application on the access device is connected to the current device.
        /// </summary>
        bool IsAppConnectedToDevice();

        /// <summary>
        /// Disconnects the Access Device from all Lorvitor Devices
        /// </summary>
        void DisconnectDevices();

        /// <summary>
        /// Stores the serial of the last recorder; read it back from LastRecorderSerialNumber.
        /// </summary>
        void SetRecorderSerialNumber(string serial);
        string LastRecorderSerialNumber { get; }

    }
}
