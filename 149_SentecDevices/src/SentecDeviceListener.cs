/*
 * Reports Sentec devices found on the network: Scan raises DeviceAdded once for each device
 * SentecNetworkCommunication returns, while OnDeviceRemoved does nothing and no connected
 * recording devices are reported.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.DeviceSupport;

internal sealed class SentecDeviceListener : IDeviceListener
{
    public SentecDeviceListener()
    {
    }

    public event EventHandler<DeviceInformationEventArgs> DeviceAdded;
    public event EventHandler<DeviceInformationEventArgs> DeviceRemoved;

    public DeviceListenerCaps ListensTo => DeviceListenerCaps.Network;

    public void Scan()
    {
        // With no subscribers it returns early, so the network scan is never queried.
        if (DeviceAdded == null)
        {
            return;
        }
        foreach (DeviceInformation device in SentecNetworkCommunication.GetScannedDevices())
        {
            DeviceAdded(this, new DeviceInformationEventArgs(device));
        }
    }

    public void OnDeviceRemoved(DeviceInformation device)
    {
    }

    public IEnumerable<DeviceInformation> GetConnectedRecordingDevices()
    {
        // A new empty list is returned on every call.
        return new List<DeviceInformation>();
    }
}
