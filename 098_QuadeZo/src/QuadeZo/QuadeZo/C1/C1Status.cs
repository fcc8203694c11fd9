/*
 * Builds a read-only snapshot of the C1 from its JSON status reply: uptime, versions, serial,
 * connected remote devices keyed by TCP port, Bluetooth devices in range, Bluetooth state and
 * recorder status. FromJson does all the parsing by walking data and data.RemoteDevices. It passes
 * the results to the full constructor and then attaches the recording part through SetRecording,
 * while FirstOf and Ok pick single entries from a device's Connections. Any exception is logged
 * with the raw reply and gives null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using log4net;
using Newtonsoft.Json.Linq;
using System;

namespace QuadeZo.QuadeZo.C1
{
    public class C1Status
    {
        #region Static

        private static log4net.ILog Log = LogManager.GetLogger(typeof(C1Status));

        #endregion

        public C1Status(ReturnCode returnCode)
        {
            ReturnCode = returnCode;
        }

        /// <summary>
        /// IsScanning is derived here and is true only for a status of exactly "InquiryActive"
        /// (case-sensitive), so "Online" or null give false; ReturnCode and Recording stay unset.
        /// </summary>
        public C1Status(IPAddress ip, long uptime, IDictionary<int, RemoteDevice> tcpPorts, IList<DiscoveredBluetoothDevice> btDevices, string btStatus, Version firmwareVersion, Version hardwareVersion, string serial)
        {
            SetDeviceIp(ip);
            SetUptime(uptime);
            SetRemoteDevices(tcpPorts);
            SetBluetoothDevices(btDevices);
            SetBluetoothStatus(btStatus);
            SetIsScanning(btStatus == "InquiryActive");
            SetFirmwareVersion(firmwareVersion);
            SetHardwareVersion(hardwareVersion);
            SetSerial(serial);
        }

        public ReturnCode ReturnCode { get; set; }

        /// <summary>
        /// Ip of the C1
        /// </summary>
        public IPAddress DeviceIp { get; private set; }
        private void SetDeviceIp(IPAddress value)
        {
            DeviceIp = value;
        }

        public long Uptime { get; private set; }
        private void SetUptime(long value)
        {
            Uptime = value;
        }

        /// <summary>
        /// Remote Devices that are connected to the C1
        /// </summary>
        public IDictionary<int, RemoteDevice> RemoteDevices { get; private set; }
        private void SetRemoteDevices(IDictionary<int, RemoteDevice> value)
        {
            RemoteDevices = value;
        }

        /// <summary>
        /// Devices that are visible for the C1 (not connected)
        /// </summary>
        public IList<DiscoveredBluetoothDevice> BluetoothDevices { get; private set; }
        private void SetBluetoothDevices(IList<DiscoveredBluetoothDevice> value)
        {
            BluetoothDevices = value;
        }

        /// <summary>
        /// Additional status (e.g. scan). Values: Online, InquiryActive, ...
        /// </summary>
        public string BluetoothStatus { get; private set; }
        private void SetBluetoothStatus(string value)
        {
            BluetoothStatus = value;
        }

        /// <summary>
        /// Returns true, if the C1 is scanning for new devices.
        /// </summary>
        public bool IsScanning { get; private set; }
        private void SetIsScanning(bool value)
        {
            IsScanning = value;
        }

        /// <summary>
        /// The firmware version of the C1.
        /// </summary>
        public Version FirmwareVersion { get; private set; }
        private void SetFirmwareVersion(Version value)
        {
            FirmwareVersion = value;
        }

        /// <summary>
        /// The hardware version of the C1.
        /// </summary>
        public Version HardwareVersion { get; private set; }
        private void SetHardwareVersion(Version value)
        {
            HardwareVersion = value;
        }

        /// <summary>
        /// The hardware serial of the C1.
        /// </summary>
        public string Serial { get; private set; }
        private void SetSerial(string value)
        {
            Serial = value;
        }

        /// <summary>
        /// Set only by FromJson after construction, so instances built directly through a
        /// constructor have a null Recording.
        /// </summary>
        public C1RecordingStatus Recording { get; private set; }
        private void SetRecording(C1RecordingStatus value)
        {
            Recording = value;
        }

        public static C1Status FromJson(string json)
        {
            try
            {
                var allData = JObject.Parse(json);
                var C1Data = allData["data"];
                long uptime = (long)C1Data["SystemDuration"];
                string firmwareVersionString = (string)C1Data["FirmwareVersion"];
                string hardwareVersionString = (string)C1Data["HardwareVersion"];
                int firmwareVersionMajor = (int)C1Data["FirmwareVersionMajor"];
                int firmwareVersionMinor = (int)C1Data["FirmwareVersionMinor"];

                // FirmwareVersion comes only from the required integers, e.g. major 3 and minor 12
                // give 3.12; a missing or non-numeric SystemDuration, major or minor makes its
                // cast throw.
                Version firmwareVersion = new Version(firmwareVersionMajor, firmwareVersionMinor);
                // HardwareVersion joins the firmware and hardware texts with a dot, e.g. "3.12"
                // and "2" give 3.12.2; text that Version cannot parse throws, including just "."
                // when both texts are missing.
                Version hardwareVersion = new Version(firmwareVersionString + "." + hardwareVersionString);

                string serial = (string)C1Data["Serial"];

                Dictionary<int, RemoteDevice> remoteDevices = new Dictionary<int, RemoteDevice>();

                IPAddress deviceIp = null;

                // the remote devices are its object entries (beside Serial, BluetoothState, BluetoothDevices)
                foreach (var device in allData["data"]["RemoteDevices"].Values().OfType<JObject>())
                {
                    var type = (string)device["Type"];
                    var serialNumber = (string)device["SerialNumber"];
                    var generatorType = (int)device["GeneratorType"];
                    var friendlyName = (string) device["Name"];

                    // && binds tighter than ||, so the devices kept are those whose Status is
                    // exactly "Invalid", even if unnamed, and those whose name is neither blank
                    // nor "N.A.". Each object entry needs a Status, because a missing one throws.
                    if (((string) device["Status"]).Equals("Invalid") || !string.IsNullOrWhiteSpace(friendlyName) && friendlyName != "N.A.")
                    {
                        // Port and address come from the first connection with a SerialNumber key;
                        // a device without one is skipped, and a missing Connections array throws.
                        var connection = FirstOf(device["Connections"]);
                        if (connection != null)
                        {
                            var connectionStatusO = Ok(device["Connections"]);
                            bool forbidden = connectionStatusO != null && "Connections forbidden".Equals((string)(connectionStatusO["Status"]), StringComparison.CurrentCultureIgnoreCase);
                            var port = (int)connection["TcpRemotePort"];
                            var ip = (string)connection["TcpRemoteAddress"];
                            // Devices with an empty remote address are skipped. DeviceIp is
                            // overwritten for each added device, so it ends as the last one's
                            // address, or null if none was added.
                            if (!string.IsNullOrEmpty(ip)) 
                            {
                                deviceIp = IPAddress.Parse(ip);
                                // A second device on the same port makes Add throw and fails the
                                // whole reply. The last argument is the Serial beside the entries
                                // inside RemoteDevices, not data.Serial.
                                remoteDevices.Add(port, new RemoteDevice(friendlyName, serialNumber, generatorType, type, forbidden, (string)allData["data"]["RemoteDevices"]["Serial"]));
                            }
                        }
                    }
                }

                // BluetoothDevices must exist; each element supplies its Bda and DeviceName, and a
                // missing key gives null.
                var bluetoothDevices = allData["data"]["RemoteDevices"]["BluetoothDevices"].Select(d =>
                    new DiscoveredBluetoothDevice((string)d["Bda"], (string)d["DeviceName"])).ToList();

                var bluetoothState = (string)allData["data"]["RemoteDevices"]["BluetoothState"];

                // A missing Recording section still parses, because JSonHelper's getters then give
                // false, false and null.
                var recordingO = allData["data"]["Recording"];

                C1Status returnValue = new C1Status(deviceIp, uptime, remoteDevices, bluetoothDevices, bluetoothState, firmwareVersion, hardwareVersion, serial);
                returnValue.SetRecording(new C1RecordingStatus(JSonHelper.GetBoolValue(recordingO, "IsStandby"), JSonHelper.GetBoolValue(recordingO, "IsRecorderReady"), JSonHelper.GetStringValue(recordingO, "SerialNumber")));
                return returnValue;
            }
            catch (Exception exc)
            {
                Log.Error("Could not parse C1 stauts from json.", exc);
                Log.ErrorFormat("Json: {0}", json);
            }
            return null;
        }

        /// <summary>
        /// Returns the first token with a SerialNumber key, or null; C1Status passes a device's
        /// Connections here.
        /// </summary>
        private static JToken FirstOf(IEnumerable<JToken> devices)
        {
            return devices.FirstOrDefault(d => d["SerialNumber"] != null);
        }

        /// <summary>
        /// Returns the first connection whose Status text is "OK", or null. The search stops at
        /// that match, so only the connections before it must have a Status, since one without it
        /// throws.
        /// </summary>
        private static JToken Ok(IEnumerable<JToken> connections)
        {
            return connections.FirstOrDefault(c => c["Status"].ToString() == "OK");
        }
    }
}
