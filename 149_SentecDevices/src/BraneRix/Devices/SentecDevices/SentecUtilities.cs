// Written from its callers: the SDM's channel templates and its time code, from their callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.SentecDevices
{
    public static class SentecUtilities
    {
        /// <summary>The serial link: 9600 baud, 8 data bits, no flow control.</summary>
        public static SPPTemplates GetDefaultMonitorChannels(string deviceId, string name, string bluetoothId, string serial)
        {
            return new SPPTemplates { new SPPTemplate { DeviceID = deviceId, Name = name, BluetoothID = bluetoothId, DeviceSerial = serial, BaudRate = 9600, DataSize = 8 } };
        }

        /// <summary>One 1 Hz channel for each signal SushMapping knows, in the unit the monitor sends it.</summary>
        public static RecordingTemplate GetRecordingTemplate(string deviceId, string serial = null, bool withSppChannels = false)
        {
            var template = new RecordingTemplate();
            foreach (var signal in SushMapping.Signals)
            {
                template.Channels.Add(new ChannelTemplate
                {
                    DeviceID = deviceId, DeviceSerial = serial, Source = deviceId + " " + serial, SamplingRate = 1,
                    Format = DataFormat.float32, Label = signal.Label, Type = signal.Type, Unit = signal.Unit, XmlSignalNumber = signal.XmlSignalNumber
                });
            }
            if (withSppChannels)
                template.SPPChannels.AddRange(GetDefaultMonitorChannels(deviceId, SentecConstants.DEVICE_NAME, Strings.BTAddressAcquiredFor, serial));
            return template;
        }

        /// <summary>The monitor's time code: seconds since 2000-01-01.</summary>
        public static DateTime GetTimeFromSentecTimeCode(uint timeCode)
        {
            return new DateTime(2000, 1, 1).AddSeconds(timeCode);
        }

        /// <summary>The online device's labels with their template signal numbers.</summary>
        public static Dictionary<string, int> GetNamesToChannelIdMappings()
        {
            return SushMapping.Signals.ToDictionary(s => s.Label, s => s.XmlSignalNumber);
        }

        /// <summary>An online response: fragments "name=value|quality", one per line or separated by ';'.</summary>
        public static string[] GetDataFragments(string response)
        {
            return response.Split(new[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>A fragment's quality field: a Quality name or number; anything else is not available.</summary>
        public static SentecConstants.Quality GetQuality(string text)
        {
            return Enum.TryParse(text.Trim(), true, out SentecConstants.Quality quality) && Enum.IsDefined(typeof(SentecConstants.Quality), quality)
                ? quality : SentecConstants.Quality.NotAvailable;
        }

        /// <summary>The sensor information: "SENSOR=&lt;protocol version&gt;|&lt;ONLINEOFF or ONLINE&gt;".</summary>
        public static void GetSensorInfo(string response, SentecOnlineDeviceState state)
        {
            foreach (var fields in GetDataFragments(response).Select(f => f.Split('=', '|')).Where(f => f.Length > 2 && f[0].Contains(SentecCommands.SensorInformation)))
            {
                state.ProtocolVersion = int.TryParse(fields[1], out int version) ? version : -1;
                state.OnlineIsOff = fields[2].Trim() == "ONLINEOFF";
                state.Initialized = true;
            }
        }
    }
}
