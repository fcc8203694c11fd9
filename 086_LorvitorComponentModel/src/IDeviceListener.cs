/*
 * Contracts for objects that scan for recording devices and report their arrival and removal
 * through events; the extended form can also return the active devices and all connected devices
 * as lists.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface IDeviceListener
    {
        DeviceListenerCaps ListensTo { get; }
        void Scan();

        event EventHandler<DeviceInformationEventArgs> DeviceAdded;
        event EventHandler<DeviceInformationEventArgs> DeviceRemoved;
        void OnDeviceRemoved(DeviceInformation deviceInfo);
        IEnumerable<DeviceInformation> GetConnectedRecordingDevices();
    }

    public interface IDeviceListenerExtended : IDeviceListener
    {
        List<DeviceInformation> GetActiveDeviceInformationList();
        List<DownloadDeviceInformation> GetAllConnectedDevices();
    }
}
