// The serial adapter's link and channel templates and its packets' checksum, written from their callers.
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ResMedDevices
{
    /// <summary>
    /// Builds templates for the flow generator and computes the checksum that SerialParser puts on
    /// and checks in each frame.
    /// </summary>
    public static class ResMedUtilities
    {
        /// <summary>
        /// One serial link at 57600 baud with 8 data bits.
        /// </summary>
        public static SPPTemplates GetSppTemplates(string deviceId, string name, string bluetoothId, string serial)
        {
            return new SPPTemplates { new SPPTemplate { DeviceID = deviceId, Name = name, BluetoothID = bluetoothId, DeviceSerial = serial, BaudRate = 57600, DataSize = 8 } };
        }

        /// <summary>
        /// Holds only the serial link and no signal channels; GetRecordingTemplate supplies those
        /// separately.
        /// </summary>
        public static RecordingTemplate GetSPPRecordingTemplate(string deviceId, string name, string bluetoothId, string serial)
        {
            var template = new RecordingTemplate();
            template.SPPChannels.AddRange(GetSppTemplates(deviceId, name, bluetoothId, serial));
            return template;
        }

        /// <summary>The flow generator's channels: flow, leak and mask pressure at 25 Hz, the breath values and pressures at 1 Hz.</summary>
        public static RecordingTemplate GetRecordingTemplate(string deviceId, string serial)
        {
            var template = new RecordingTemplate();
            // Local helper that closes over template, deviceId and serial; every channel is
            // float32 and uses "deviceId serial" as its source.
            void Add(SignalType type, string label, string unit, double rate) => template.Channels.Add(new ChannelTemplate
            {
                DeviceID = deviceId, DeviceSerial = serial, Source = deviceId + " " + serial, SamplingRate = rate,
                Format = DataFormat.float32, Label = label, Type = type, Unit = unit
            });
            // The order of the Add calls sets the order of the channels in the template.
            Add(SignalTypes.FG_PatientFlow, "Flow", "l/min", 25);
            Add(SignalTypes.FG_FilteredLeak, "Leak", "l/min", 25);
            Add(SignalTypes.FG_MaskPressure, "Mask pressure", "cmH2O", 25);
            // Snore and flattening are unitless, so they get an empty unit string.
            Add(SignalTypes.FG_Snore, "Snore", "", 1);
            Add(SignalTypes.FG_Flattening, "Flattening", "", 1);
            Add(SignalTypes.FG_TidalVolume, "Tidal volume", "l", 1);
            Add(SignalTypes.FG_PressureManual, "Manual pressure", "cmH2O", 1);
            Add(SignalTypes.FG_PressureSnore, "Snore pressure", "cmH2O", 1);
            Add(SignalTypes.FG_PressureFlattening, "Flattening pressure", "cmH2O", 1);
            Add(SignalTypes.FG_SetPressure, "Set pressure", "cmH2O", 1);
            Add(SignalTypes.FG_MinuteVentilation, "Minute ventilation", "l/min", 1);
            Add(SignalTypes.FG_RespiratoryRate, "Respiratory rate", "bpm", 1);
            Add(SignalTypes.FG_AutoPressure, "Auto pressure", "cmH2O", 1);
            Add(SignalTypes.FG_MaxPressure, "Max pressure", "cmH2O", 1);
            Add(SignalTypes.FG_MinPressure, "Min pressure", "cmH2O", 1);
            return template;
        }

        /// <summary>
        /// CRC-16 with polynomial 0x1021, initial value 0xFFFF, most significant bit first and no
        /// final XOR, which is CRC-16/CCITT-FALSE; the ASCII bytes "123456789" give 0x29B1.
        /// </summary>
        public static ushort Crc(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            // With a count of 0 the loop never runs and the result is the initial 0xFFFF.
            for (int i = offset; i < offset + count; i++)
            {
                // Each byte enters the high half of the register, and the eight shifts below feed
                // it through the polynomial bit by bit.
                crc ^= (ushort)(data[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }
    }
}
