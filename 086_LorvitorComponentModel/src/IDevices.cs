using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface of a class that is used to query for recording devices.
    /// </summary>
    public interface IDevices
    {
        /// <summary>
        /// A device has been added to the registry, either by manual registry, or by scanning
        /// </summary>
        event EventHandler<DeviceInformationEventArgs> DeviceAdded;

        /// <summary>
        /// A device has been removed from the registry.
        /// </summary>
        event EventHandler<DeviceInformationEventArgs> DeviceRemoved;

        /// <summary>
        /// Indicates whether the the inital scan has been started
        /// </summary>
        bool InitialScanStarted { get; }

        /// <summary>
        /// Indicates whether a scan has been completed
        /// </summary>
        bool InitialScanComplete { get; }

        /// <summary>
        /// Indicates wether a UPnp scan is in progress
        /// </summary>
        bool UpnpScanInProgress { get; }

        /// <summary>
        /// a list of all device information (including those that are no longer plugged in, from previous scans)
        /// </summary>
        /// <returns></returns>
        List<DeviceInformation> GetScannedDevices();

        /// <summary>
        /// Removes a device from the registry and raises DeviceRemoved.
        /// </summary>
        void Remove(DeviceInformation deviceInformation);

        /// <summary>
        /// Adds a device to the registry and raises DeviceAdded.
        /// </summary>
        void Add(DeviceInformation deviceInformation);

        /// <summary>
        /// Scan device. This function does NOT block. All results are reported by
        /// events. Can be called more than once. Scanning is done until there are no new
        /// events.
        /// </summary>
        void ScanAsync();

        /// <summary>
        /// Scan for REMIS devices on other volumes
        /// </summary>
        void ScanForVolumeDevices();

        /// <summary>
        /// Reacts to a volume being added or removed, which may add or remove devices.
        /// </summary>
        void OnVolumeChanged(DeviceVolumeEventArgs args);

        /// <summary>
        /// Returns only the devices currently connected, unlike GetScannedDevices, which also keeps
        /// earlier ones.
        /// </summary>
        List<DeviceInformation> GetConnectedRecordingDevices();
    }
}
