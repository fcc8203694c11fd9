/*
 * Turns UPnP discovery announcements into device information for ResMed TxLink units. Discovery is
 * driven entirely by OnUPnPDeviceFound, which keeps a list of devices already seen so DeviceAdded
 * fires once per address. OnDeviceRemoved drops entries so the same device can be announced again.
 * Scan does nothing, and GetConnectedRecordingDevices reports nothing.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Net;

namespace BraneRix.Devices.ResMedDevices
{
    internal class ResMedTxLinkDeviceListener : IDeviceListener, IDeviceUPnPListener
    {
        /// <summary>
        /// Devices already announced; the list decides whether a new UPnP response raises
        /// DeviceAdded.
        /// </summary>
        private readonly List<DeviceInformation> _txLinkDevices = new List<DeviceInformation>();

        public event EventHandler<DeviceInformationEventArgs> DeviceAdded;
        public event EventHandler<DeviceInformationEventArgs> DeviceRemoved;

        public DeviceListenerCaps ListensTo
        {
            get { return DeviceListenerCaps.UPNP; }
        }

        public void Scan()
        {
            // Not needed for this listener because it listen to DeviceUPnPListener instead
        }

        /// <summary>
        /// Compares only Serial, which holds the IP address string, ignoring case.
        /// </summary>
        private bool DeviceExists(DeviceInformation deviceInfo)
        {
            return _txLinkDevices.Find(d => string.Compare(deviceInfo.Serial, d.Serial, StringComparison.CurrentCultureIgnoreCase) == 0) != null;
        }

        /// <summary>
        /// A fresh empty list on every call; nothing from _txLinkDevices is returned.
        /// </summary>
        public IEnumerable<DeviceInformation> GetConnectedRecordingDevices()
        {
            return new List<DeviceInformation>();
        }

        private void FireDeviceAdded(DeviceInformation deviceInfo)
        {
            // With no subscribers the device is still recorded by the caller, so it is not
            // announced later when a handler attaches.
            if (DeviceAdded == null) return;
            DeviceInformationEventArgs args = new DeviceInformationEventArgs(deviceInfo);
            DeviceAdded(this, args);
        }

        public void OnDeviceRemoved(DeviceInformation deviceInfo)
        {
            // Matched by Id and address as DeviceExists does, so a device removed through another
            // copy of its information is announced again when it is found again.
            if (deviceInfo != null) _txLinkDevices.RemoveAll(d => d.Id == deviceInfo.Id && string.Compare(deviceInfo.Serial, d.Serial, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        public void OnUPnPDeviceFound(IPAddress address, IUPnPDescription description, IUPnPSearchResponse response)
        {
            // Both prefixes are required and compared without case, so a manufacturer "ResMed Ltd"
            // with model "Tx Link 2" passes, while any other manufacturer is ignored.
            if (!description.DeviceManufacturer.StartsWith("ResMed", StringComparison.CurrentCultureIgnoreCase) ||
                !description.DeviceModelName.StartsWith("Tx Link", StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            // The address serves as both Serial and the IPAddress property, so two units behind
            // one address count as a single device.
            var deviceInfo = new DeviceInformation
            {
                Id = "TelmeTec.ResMedTxLink",
                Serial = address.ToString(),
                Name = description.DeviceModelName,
                Category = DeviceCategory.Flowgenerator,
                HardwareVersion = description.SpecVersion,
                ConnectionType = ConnectionType.Lan,
                Properties = { ["IPAddress"] = address.ToString() }
            };
            // Devices found here are added to the list, so repeated announcements do not raise
            // DeviceAdded again.
            if (!DeviceExists(deviceInfo))
            {
                _txLinkDevices.Add(deviceInfo);
                FireDeviceAdded(deviceInfo);
            }
        }
    }
}
