/*
 * Builds the templates that describe Elratro devices to the recording system: a serial-port (SPP)
 * template with fixed link settings, and recording templates that list channel definitions. The
 * RespSense device and plugin use the SPP helpers, and the serial decoder looks up its three
 * channels by label in the capnography template. A further set of factory methods defines
 * pulse-oximetry channels.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.Devices.ElratroDevices
{
    public class ElratroUtilities
    {
        public const int MAX_DIFF_FROM_PACKET_TIME_SEC = 20;

        /// <summary>
        /// Used as the sampling rate of the pleth channel, so it need not be a whole number.
        /// </summary>
        public const double FrameRate = 74.998; // 74.998 Hz

        /// <summary>
        /// Produces one template at 9600 baud with flow control off; the Bluetooth id, serial and
        /// pin size are copied as given.
        /// </summary>
        internal static SPPTemplates CreateSppTemplates(string deviceId, string bluetoothId, string deviceSerial, int pinSize)
        {
            var result = new SPPTemplates();
            var template = new SPPTemplate
            {
                DeviceID = deviceId,
                BluetoothID = bluetoothId,
                DeviceSerial = deviceSerial,
                PinSize = pinSize,
                BaudRate = 9600,
                Flowcontrol = SPPTemplate.FlowControl.Off
            };
            result.Add(template);
            return result;
        }

        /// <summary>
        /// Copies the SPP template into a new RecordingTemplate and leaves its channel list empty.
        /// </summary>
        internal static RecordingTemplate CreateRecordingTemplate(string deviceId, string bluetoothId, string deviceSerial, int pinSize)
        {
            var recordingTemplate = new RecordingTemplate();
            recordingTemplate.SPPChannels.AddRange(CreateSppTemplates(deviceId, bluetoothId, deviceSerial, pinSize));
            return recordingTemplate;
        }

        /// <summary>
        /// Four oximetry channels, in the order SpO2, SpO2BB, pulse, pleth.
        /// </summary>
        internal static RecordingTemplate CreateDefaultRecording(string deviceId, string deviceSerial)
        {
            return new RecordingTemplate
            {
                Channels =
                {
                    CreateSpO2Channel(deviceId, deviceSerial),
                    CreateSaturationBBChannel(deviceId, deviceSerial),
                    CreatePulseChannel(deviceId, deviceSerial),
                    CreatePulseWaveChannel(deviceId, deviceSerial)
                }
            };
        }

        /// <summary>
        /// Three samples per second of Int16 data with scale 0.1, the same settings as the SpO2BB
        /// and pulse channels.
        /// </summary>
        internal static ChannelTemplate CreateSpO2Channel(string deviceId, string deviceSerial)
        {
            return new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = deviceSerial,
                Source = deviceId + "-" + deviceSerial,
                SamplingRate = 3,
                Format = DataFormat.Int16,
                Label = Strings.Label_SpO2,
                Name = "SpO2",
                Type = SignalTypes.Saturation,
                Scale = 0.1,
                Offset = 0,
                Unit = "%"
            };
        }

        internal static ChannelTemplate CreateSaturationBBChannel(string deviceId, string deviceSerial)
        {
            return new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = deviceSerial,
                Source = deviceId + "-" + deviceSerial,
                SamplingRate = 3,
                Format = DataFormat.Int16,
                Label = "SpO2BB",
                Name = "SpO2_BB",
                Type = SignalTypes.SaturationBB,
                Scale = 0.1,
                Offset = 0,
                Unit = "%"
            };
        }

        internal static ChannelTemplate CreatePulseChannel(string deviceId, string deviceSerial)
        {
            return new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = deviceSerial,
                Source = deviceId + "-" + deviceSerial,
                SamplingRate = 3,
                Format = DataFormat.Int16,
                Label = Strings.Label_Pulse,
                Name = "Pulse",
                Type = SignalTypes.Pulse,
                Scale = 0.1,
                Offset = 0,
                Unit = "bpm"
            };
        }

        /// <summary>
        /// Samples at FrameRate with scale 1.0 and no unit.
        /// </summary>
        internal static ChannelTemplate CreatePulseWaveChannel(string deviceId, string deviceSerial)
        {
            return new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = deviceSerial,
                Source = deviceId + "-" + deviceSerial,
                SamplingRate = FrameRate,
                Format = DataFormat.Int16,
                Label = Strings.PulseWave,
                Name = "Pleth.Elratro",
                Type = SignalTypes.Pleth,
                Scale = 1.0,
                Offset = 0,
                Unit = string.Empty
            };
        }

        /// <summary>
        /// Three channels in the order CO2, respiration rate, waveform. Their labels must match the
        /// lookups in ElratroRespSenseSerialDecoder.Initialize exactly, or that method throws.
        /// </summary>
        internal static RecordingTemplate CreateCapnographyRecording(string deviceId, string deviceSerial)
        {
            var recordingTemplate = new RecordingTemplate();
            // All three channels share this deviceId-serial source string.
            var source = deviceId + "-" + deviceSerial;
            var channelTemplate = new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = deviceSerial,
                Source = source,
                SamplingRate = 4,
                Format = DataFormat.Int16,
                Label = @"CO2",
                Type = SignalTypes.EtCO2,
                Scale = 0.1,
                Offset = 0,
                Unit = "mmHg"
            };
            recordingTemplate.Channels.Add(channelTemplate);
            // The respiration-rate channel uses scale 0.01 and type EtCO2_RR, where the CO2
            // channel uses 0.1 and EtCO2.
            channelTemplate = new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = deviceSerial,
                Source = source,
                SamplingRate = 4,
                Format = DataFormat.Int16,
                Label = Strings.Label_Resp_Rate + "CO2",
                Type = SignalTypes.EtCO2_RR,
                Scale = 0.01,
                Offset = 0,
                Unit = "bpm"
            };
            recordingTemplate.Channels.Add(channelTemplate);
            // The waveform channel samples at 10 per second, where the other two sample at 4.
            channelTemplate = new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = deviceSerial,
                Source = source,
                SamplingRate = 10,
                Format = DataFormat.Int16,
                Label = Strings.Label_CO2Waveform + "CO2",
                Type = SignalTypes.EtCO2_Waveform,
                Scale = 0.1,
                Offset = 0,
                Unit = "mmHg"
            };
            recordingTemplate.Channels.Add(channelTemplate);
            return recordingTemplate;
        }
    }
}
