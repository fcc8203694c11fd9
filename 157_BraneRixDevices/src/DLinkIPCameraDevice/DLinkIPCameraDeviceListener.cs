/*
 * Finds supported cameras on the local network in two ways and reports each one as device
 * information through DeviceAdded. Scan sends a fixed UDP request to each adapter's broadcast
 * address, waits one second, then parses every queued reply: header, declared length, serial,
 * version strings, model and producer. UPnP announcements arrive through OnUPnPDeviceFound and are
 * filtered by manufacturer. Both paths end in CreateCameraFromName, which maps a model prefix to
 * one of three camera classes and fills address, serial and version; an unknown model yields null
 * and raises no event.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using Lorvitor.ComponentModel;
using BraneRix.Devices.Common;
using BraneRix.DataEngine.Network;
using Constants = Lorvitor.ComponentModel.Constants;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace BraneRix.Devices.DLinkIPCameraDevice
{
    internal class DLinkIPCameraDeviceListener : IDeviceListener, IDeviceUPnPListener
    {

        /// <summary>
        /// Prefixes rather than exact names, so suffixed model strings still match;
        /// CreateCameraFromName reads this array by index, so the order matters.
        /// </summary>
        static readonly string[] ValidDLinkModels = new string[] { "DCS-6113", "DCS-942L" , "DCS-2132L" };
        #region IDeviceListener Members

        public DeviceListenerCaps ListensTo
        {
            get { return DeviceListenerCaps.Network; }
        }

        public void Scan()
        {
            // Which adapters are scanned depends on the DeviceNetworkAdapter setting.
            NetworkInterface[] adapters = NetworkUtilities.GetNetworkAdapters(Constants.Settings.DeviceNetworkAdapter);
            foreach (NetworkInterface adapter in adapters)
            {
                // An error on one adapter is swallowed so the remaining adapters are still
                // scanned; each adapter blocks about one second inside LocateDevice, so three
                // adapters take about three seconds.
                try
                {
                    IPAddress broadcastAddress = NetworkUtilities.GetBroadcastAddress(adapter);
                    LocateDevice(broadcastAddress);
                }
                catch (Exception)
                {
                }
            }
        }
        private class BroadcastState
        {
            public UdpClient UdpClient;
            public IPEndPoint EndPoint;
        }

        private void LocateDevice(IPAddress address)
        {
            // Port 0 binds an ephemeral local port, and replies come back to it.
            UdpClient udpClient = new UdpClient(0);
            // Required before the socket can send to a broadcast address.
            udpClient.EnableBroadcast = true;

            IPEndPoint broadcastEndPoint = new IPEndPoint(address, 62976);

            byte[] buffer = GetSendBuffer();
            udpClient.Send(buffer, buffer.Length, broadcastEndPoint);

            IPEndPoint incomingEndPoint = new IPEndPoint(IPAddress.Any, 0);
            // Replies are read only after a fixed one-second wait; any that arrive later are left
            // unread when the socket closes.
            System.Threading.Thread.Sleep(1000);
            while (udpClient.Available > 0)
            {
                try
                {
                    byte[] read_buffer = udpClient.Receive(ref incomingEndPoint);

                    // Needing more than 22 bytes keeps the six-byte header test and the Int16 read
                    // at offset 20 in range.
                    if (read_buffer != null && read_buffer.Length > 22 && TestHeader(read_buffer))
                    {
                        IPAddress senderAddress = incomingEndPoint.Address;
                        // Bytes 20 and 21 give the payload length after the 22-byte header, read
                        // in machine byte order; a reply that declares 192 must be exactly 214
                        // bytes long, or it is skipped.
                        Int16 length = BitConverter.ToInt16(read_buffer, 20);
                        if (length + 22 != read_buffer.Length)
                            continue;

                        // Bytes 6 to 11 become the serial as 12 hex characters with no separator.
                        string serial = BraneRix.ComponentModel.HexString.BytesToHex(read_buffer, 6, 6, "");
                        // These are fixed-width, NUL-padded ASCII fields at bytes 22-85, 86-149,
                        // 150-181 and 182-213; a reply shorter than 214 bytes makes one of these
                        // reads throw, and the catch below drops that reply.
                        string firmwareVersion = this.GetStringFromData(read_buffer, 22, 64);
                        string appVersion = this.GetStringFromData(read_buffer, 86, 64);
                        string model = this.GetStringFromData(read_buffer, 150, 32);
                        string producer = this.GetStringFromData(read_buffer, 182, 32);

                        if (!IsValidModel(model))
                            continue;

                        // Without a subscriber, no camera is built at all.
                        if (DeviceAdded != null)
                        {
                            // The arguments follow the parameter order of CreateCameraFromName.
                            IDevice device = CreateCameraFromName(model, senderAddress, serial, firmwareVersion, model, producer);
                            if (device != null)
                                DeviceAdded(this, new DeviceInformationEventArgs(((VideoDevice)device).ToDeviceInformation()));
                        }

                    }
                }
                catch
                {
                }
            }

            udpClient.Close();
        }

        /// <summary>
        /// Checks the prefixes in array order and builds the matching camera, named as the producer
        /// followed by the model in parentheses; for example, producer P with DCS-942L gives "P
        /// (DCS-942L)". The firmwareVersion argument is stored as AppVersion and the model under
        /// Properties["Model"], and any other name returns null.
        /// </summary>
        private IDevice CreateCameraFromName(string name, IPAddress senderAddress, string serial, string firmwareVersion, string model, string producer)
        {
            if (name.StartsWith(ValidDLinkModels[0]))
            {
                var device = new DLinkDCS_6113_IPCameraDevice(string.Format("{0} ({1})", producer, name));
                device.IPAddress = senderAddress.ToString();
                device.SerialNumber = serial;
                device.AppVersion = firmwareVersion;
                device.Properties["Model"] = model;
                return device;
            }
            if (name.StartsWith(ValidDLinkModels[1]))
            {
                var device = new DLinkDCS_942L_IPCameraDevice(string.Format("{0} ({1})", producer, name));
                device.IPAddress = senderAddress.ToString();
                device.SerialNumber = serial;
                device.AppVersion = firmwareVersion;
                device.Properties["Model"] = model;
                return device;
            }
            if (name.StartsWith(ValidDLinkModels[2]))
            {
                var device = new DLinkDCS_2132L_IPCameraDevice(string.Format("{0} ({1})", producer, name));
                device.IPAddress = senderAddress.ToString();
                device.SerialNumber = serial;
                device.AppVersion = firmwareVersion;
                device.Properties["Model"] = model;
                return device;
            }
            return null;
        }

        /// <summary>
        /// Prefix match against the same list, so "DCS-6113 B" passes as well as "DCS-6113".
        /// </summary>
        private bool IsValidModel(string model)
        {
            foreach (string validModel in ValidDLinkModels)
            {
                if (model.StartsWith(validModel))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Requests a CGI parameter with basic authentication as admin and returns the text after
        /// the first '=', trimmed of whitespace and single quotes; a reply of name='cam' gives cam,
        /// and no reply or no '=' gives an empty string.
        /// </summary>
        private string GetHttpParameter(IPAddress senderAddress, string parameterName)
        {
            string url = string.Format("http://{0}/cgi-bin/admin/getparam.cgi?{1}", senderAddress, parameterName);
            string html = BraneRix.ComponentModel.HTTPUtilities.HTTPRequestBasic(url, "admin", "");
            if (!string.IsNullOrEmpty(html))
            {
                int algoValue = html.IndexOf("=");
                if (algoValue >= 0)
                    return html.Substring(algoValue + 1).Trim().Trim(new char[] { '\'' });
            }
            return string.Empty;
        }

        private string GetStringFromData(byte[] data, int offset, int length)
        {
            // Throws if offset plus length runs past the array; in LocateDevice the surrounding
            // catch absorbs that.
            string s = Encoding.ASCII.GetString(data, offset, length);
            // Only NUL padding at either end is removed, and spaces stay.
            return s.Trim(new char[] { (char)0x00 });
        }

        private string GetVersion(byte[] data, int offset)
        {
            StringBuilder versionBuilder = new StringBuilder();
            versionBuilder.Append(data[offset].ToString());
            versionBuilder.Append(".");
            versionBuilder.Append(data[offset + 1].ToString());
            versionBuilder.Append("."); 
            versionBuilder.Append(data[offset + 2].ToString());
            versionBuilder.Append(".");
            versionBuilder.Append(data[offset + 3].ToString());
            return versionBuilder.ToString();
        }

        private bool TestHeader(byte[] data)
        {
            byte[] header = new byte[] { 0xEE, 0xFE, 0x05, 0x00, 0xA1, 0x00 };
            // Compares only the first six bytes, since the caller has already checked the length.
            for (int i = 0; i < header.Length; i++)
            {
                if (header[i] != data[i])
                    return false;
            }
            return true;
        }

        private byte[] GetSendBuffer()
        {
            // A new 22-byte array on each call, sent unchanged to every broadcast address.
            byte[] header = new byte[] { 0xFD, 0xFD, 0x05, 0x00, 0xA1, 0x00, 0xFF, 0xFF,
                               0xFF, 0xFF, 0xFF, 0xFF,
                               0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                               0x01, 0x00, 0x00, 0x00 };
            return header;
        }

        public event EventHandler<DeviceInformationEventArgs> DeviceAdded;

        public event EventHandler<DeviceInformationEventArgs> DeviceRemoved;

        #endregion

        #region IDeviceUPnPListener Members

        public void OnUPnPDeviceFound(IPAddress address, IUPnPDescription description, IUPnPSearchResponse response)
        {
            // Announcements whose manufacturer does not contain the checked text are ignored.
            if (!description.DeviceManufacturer.Contains("D-Link"))
                return;

            // Check for validity of device
            int idLocation = description.DeviceUDN.LastIndexOf("-");
            if (idLocation < 0) return;
            // The serial is the text after the last dash of the UDN, so "uuid:a-b-0042" gives
            // 0042; a UDN without a dash is ignored.
            string serial = description.DeviceUDN.Substring(idLocation + 1);

            // UPnP supplies no firmware, so a fixed "1.0" is stored, and the model name serves as
            // both name and model.
            IDevice device = CreateCameraFromName(description.DeviceModelName, address, serial, "1.0", description.DeviceModelName, description.DeviceManufacturer);
            if (device != null && DeviceAdded != null)
                DeviceAdded(this, new DeviceInformationEventArgs(((VideoDevice)device).ToDeviceInformation()));
        }

        #endregion

        #region IDeviceListener Members


        public IEnumerable<DeviceInformation> GetConnectedRecordingDevices()
        {
            // Always a new, empty list.
            return new List<DeviceInformation>();
        }

        /// <summary>
        /// Removal notices are ignored.
        /// </summary>
        public void OnDeviceRemoved(DeviceInformation deviceInfo)
        {
        }

        #endregion


    }
}
