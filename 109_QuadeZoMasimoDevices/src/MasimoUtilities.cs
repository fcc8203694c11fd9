/*
 * Builds the recording template for one device with three channels in a fixed order: SpO2
 * saturation, pulse and SpO2 pulsation index. All three share the device ID, serial, a source
 * string made of the device ID, a resolved separator and the serial, a sampling rate of 1, Int16
 * format, scale 0.1 and offset 0; they differ only in label, signal type and unit.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace QuadeZo.MasimoDevices
{
    public class MasimoUtilities
    {
        public const string MasimoRadical7 = "Masimo Radical-7";

        public MasimoUtilities()
        {
        }

        /// <summary>
        /// The device registers these channels in list order, and the writer assigns each its
        /// index.
        /// </summary>
        internal static RecordingTemplate CreateRecordingTemplate(string deviceId, string serial)
        {
            RecordingTemplate template = new RecordingTemplate();
            // One source string is shared by all three channels, so they group under the same
            // device and serial.
            string source = deviceId + StringResolver.ResolveString(-1607956954) + serial;

            // The unit string resolved here is also stripped from values in
            // Radical7SerialParser.ParseValues.
            ChannelTemplate channel = new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = serial,
                Source = source,
                SamplingRate = 1d,
                Format = DataFormat.Int16,
                Label = Strings.Label_SpO2,
                Type = SignalTypes.Saturation,
                Scale = 0.1,
                Offset = 0d,
                Unit = StringResolver.ResolveString(-1607956898)
            };
            template.Channels.Add(channel);

            channel = new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = serial,
                Source = source,
                SamplingRate = 1d,
                Format = DataFormat.Int16,
                Label = Strings.Label_Pulse,
                Type = SignalTypes.Pulse,
                Scale = 0.1,
                Offset = 0d,
                Unit = StringResolver.ResolveString(-1607956906)
            };
            template.Channels.Add(channel);

            // Uses the same unit string as the saturation channel, not the pulse channel's.
            channel = new ChannelTemplate
            {
                DeviceID = deviceId,
                DeviceSerial = serial,
                Source = source,
                SamplingRate = 1d,
                Format = DataFormat.Int16,
                Label = Strings.PulsationIndexSpO2,
                Type = SignalTypes.PulsationIndex_SpO2,
                Scale = 0.1,
                Offset = 0d,
                Unit = StringResolver.ResolveString(-1607956898)
            };
            template.Channels.Add(channel);

            return template;
        }
    }
}
