using System;
using System.Collections.Generic;
using log4net;
using Lorvitor.ComponentModel;
using System.Net;
using System.Net.Sockets;
using QuadeZo.ResMedTxLink2Communication;
using Lorvitor.ComponentModel.Collections;
using BraneRix.DataEngine.DeviceSupport;
using QuadeZo.ResMedTxLink2Communication.DeviceResponses;
using SystemUtilitiesFW;

namespace BraneRix.Devices.ResMedDevices
{
    /// <summary>
    /// Listens for UPnP announcements and reports ResMed TxLink 2 bridges as LAN devices keyed by
    /// their IP address.
    /// </summary>
    public class ResMedTxLink2DeviceListener : IDeviceListener, IDeviceUPnPListener
    {
        public event EventHandler<DeviceInformationEventArgs> DeviceAdded;
        public event EventHandler<DeviceInformationEventArgs> DeviceRemoved;

        public DeviceListenerCaps ListensTo => DeviceListenerCaps.UPNP;

        public void Scan()
        {
        }

        public IEnumerable<DeviceInformation> GetConnectedRecordingDevices()
        {
            //For things like SPP, returns all currently-connected recordable devices
            //(devices that can be connected to and streamed to a recording file).
            //Useful for re-connecting after bluetooth module is toggled, or other loss/re-connect events.
            return new List<DeviceInformation>();
        }

        private void FireDeviceAdded(DeviceInformation deviceInfo)
        {
            DeviceAdded?.Invoke(this, new DeviceInformationEventArgs(deviceInfo));
        }

        public void OnDeviceRemoved(DeviceInformation deviceInfo)
        {
            //For serial loss/reconnect scenarios, each device object will handle the loss of device rather than the
            //device listener. For SPP, we don't know who is currently connected to the SPP service, as we are just scanning.
            //The SPP device object handles connect/disconnect events and sets its own status.
            //Therefore, no handling should be required.
        }

        public void OnUPnPDeviceFound(IPAddress address, IUPnPDescription description,
            IUPnPSearchResponse response)
        {
            // Both the manufacturer and the model must match as a prefix, without regard to case.
            // A null field throws.
            if (!description.DeviceManufacturer.StartsWith("ResMed", StringComparison.CurrentCultureIgnoreCase)
                || !description.DeviceModelName.StartsWith("TxLink 2", StringComparison.CurrentCultureIgnoreCase)
                )
                return;

            // Blocks on the network call while handling discovery; a failed or unanswered call
            // leaves the certificate counted as missing.
            TxLink2GetCertificateResponse getTxLink2Info = null;
            try
            {
                getTxLink2Info =
                    ResMedTxLink2Communication.GetTxLink2RootCertificateInfo(address.ToString());
            }
            catch (Exception)
            {
            }

            var queryString = getTxLink2Info?.Result?.CertificateQueryString;
            var certificateExists = queryString != null && CertificateUtilities.CertificateExists(queryString);

            CertificateStatus status =
                certificateExists ? CertificateStatus.Installed : CertificateStatus.RequiredMissing;

            var deviceInformation = new DeviceInformation
            {
                Id = "TelmeTec.ResMedTxLink2",
                Serial = address.ToString(),
                Name = description.DeviceModelName,
                Category = DeviceCategory.Flowgenerator,
                HardwareVersion = description.SpecVersion,
                ConnectionType = ConnectionType.Lan,
                CertificateStatus = status,
                Properties =
                {
                    ["IPAddress"] = address.ToString(),

                    ["TxLink.LeakOption"] = true
                }
            };
            FireDeviceAdded(deviceInformation);
        }
    }
}
