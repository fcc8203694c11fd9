/*
 * Builds the configuration objects that describe how a radiometer is attached and recorded: a
 * serial-port (SPP) template collection, and recording templates listing the signal channels.
 * CreateSppTemplates is the building block that CreateRecording wraps, and
 * TCM40DevicePlugin.SppChannels calls it directly with an empty Bluetooth ID and serial.
 * CreateTcm4xRecording builds the channel templates for one device and adds the O2 channel only
 * for the TCM40 type. Every call creates new objects, and the class keeps no state.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.Devices.RadiometerDevices;

internal static class TemplateFactory
{
    /// <summary>
    /// Returns a collection holding exactly one template, fixed at 9600 baud, 8 data bits and
    /// RTS/CTS flow control. Only the identifying strings come from the arguments.
    /// </summary>
    internal static SPPTemplates CreateSppTemplates(string deviceId, string name, string bluetooth_id, string serial)
    {
        var sppTemplates = new SPPTemplates();
        
        var sppTemplate = new SPPTemplate
        {
            DeviceID = deviceId,
            Name = name,
            BluetoothID = bluetooth_id,
            DeviceSerial = serial,
            BaudRate = 9600,
            DataSize = 8,
            Flowcontrol = SPPTemplate.FlowControl.Rtscts
        };
        sppTemplates.Add(sppTemplate);
        return sppTemplates;
    }
    internal static RecordingTemplate CreateRecording(string deviceId, string name, string bluetooth_id, string serial)
    {
        var recordingTemplate = new RecordingTemplate();
        // The SPP channel's Bluetooth ID is filled with Strings.BTAddressAcquiredFor, while the
        // device ID, name and serial are passed through.
        recordingTemplate.SPPChannels.AddRange(CreateSppTemplates(deviceId, name, Strings.BTAddressAcquiredFor, serial));
        return recordingTemplate;
    }

    internal static RecordingTemplate CreateTcm4xRecording(TCM4xDeviceType thisradiometertype, string DeviceId, string SerialNumber)
    {
        var recordingTemplate = new RecordingTemplate();

        // All channels share this Source, built from the device ID, a resolved separator string
        // and the serial number, which ties them to one physical unit.
        string Source = DeviceId + StringResolver.Resolve(636239361) + SerialNumber;

        // co2 % abs
        ChannelTemplate channelTemplate = new ChannelTemplate
        {
            DeviceID = DeviceId,
            DeviceSerial = SerialNumber,
            Source = Source,
            SamplingRate = 1,
            Format = DataFormat.float32,
            Label = Strings.TcCO2,
            Type = SignalTypes.TcCO2,
            Scale = 0.01,
            Offset = 0.0,
            Unit = StringResolver.Resolve(636239865)
        };
        recordingTemplate.Channels.Add(channelTemplate);

        // Only TCM40 gets an O2 channel. A TCM40 recording therefore has six channels in the order
        // CO2, O2, power, temperature, SpO2, pulse, and any other type has five, the same without
        // O2.
        if (thisradiometertype == TCM4xDeviceType.TCM40)
        {
            // o2 % abs
            channelTemplate = new ChannelTemplate
            {
                DeviceID = DeviceId,
                DeviceSerial = SerialNumber,
                Source = Source,
                SamplingRate = 1,
                Format = DataFormat.float32,
                Label = Strings.TcO2,
                Type = SignalTypes.TcO2,
                Scale = 0.01,
                Offset = 0.0,
                Unit = StringResolver.Resolve(636239865)
            };
            recordingTemplate.Channels.Add(channelTemplate);
        }

        // power W
        channelTemplate = new ChannelTemplate
        {
            DeviceID = DeviceId,
            DeviceSerial = SerialNumber,
            Source = Source,
            SamplingRate = 1,
            Format = DataFormat.float32,
            Label = Strings.Power,
            Type = SignalTypes.CO2_Power,
            Scale = 0.0001,
            Offset = 0.0,
            Unit = StringResolver.Resolve(636239860)
        };
        // Power uses a scale of 0.0001, while every other channel uses 0.01. All channels have a
        // sampling rate of 1, float32 format and zero offset.
        recordingTemplate.Channels.Add(channelTemplate);

        // temp C
        channelTemplate = new ChannelTemplate
        {
            DeviceID = DeviceId,
            DeviceSerial = SerialNumber,
            Source = Source,
            SamplingRate = 1,
            Format = DataFormat.float32,
            Label = Strings.TemperatureCO2,
            Type = SignalTypes.CO2_Temperature,
            Scale = 0.01,
            Offset = 0.0,
            Unit = StringResolver.Resolve(636239852)
        };
        recordingTemplate.Channels.Add(channelTemplate);

        // spo2 %
        channelTemplate = new ChannelTemplate
        {
            DeviceID = DeviceId,
            DeviceSerial = SerialNumber,
            Source = Source,
            SamplingRate = 1,
            Format = DataFormat.float32,
            Label = Strings.SpO2CO2,
            Type = SignalTypes.Saturation_CO2,
            Scale = 0.01,
            Offset = 0.0,
            Unit = StringResolver.Resolve(636239845)
        };
        recordingTemplate.Channels.Add(channelTemplate);


        // pulse bpm
        channelTemplate = new ChannelTemplate
        {
            DeviceID = DeviceId,
            DeviceSerial = SerialNumber,
            Source = Source,
            SamplingRate = 1,
            Format = DataFormat.float32,
            Label = Strings.PulseCO2,
            Type = SignalTypes.Pulse_CO2,
            Scale = 0.01,
            Offset = 0.0,
            Unit = StringResolver.Resolve(636239837)
        };
        recordingTemplate.Channels.Add(channelTemplate);
        // The caller receives the channels in insertion order.
        return recordingTemplate;
    }
}
