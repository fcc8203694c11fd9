// Names the C1 access point and its ADC device read (in no part; written from their use). DeviceSettingsConstants: the
// property names of a recorder under the access point (its serial settings, or the hub's serial port and baud rate it
// records through). DeviceConstants: the ADC device's type id (the ADC's device id the online recording connector
// checks for), its channels' serial, the generation property, and the names of the channels the ADC adds itself
// (those 020's SignalUtilities gives it).
namespace QuadeZo.QuadeZo.C1
{
    internal static class DeviceSettingsConstants
    {
        internal const string SERIALSETTINGS = "SerialSettings";
        internal const string RECORDING_PORT = "RecordingPort";
        internal const string BAUDRATE = "Baudrate";
    }
}

namespace QuadeZo.QuadeZo.C1.Adc
{
    internal static class DeviceConstants
    {
        internal const string Device_TypeID_LorvitorC1 = Lorvitor.ComponentModel.DeviceUtilities.DeviceIDs.LorvitorC1ADC_Device_ID;
        internal const string Device_SerialNumber_LorvitorC1 = "C1";
        internal const string Property_DeviceGeneration = "DeviceGeneration";
        internal const string Property_DeviceGeneration_Lorvitor = "Lorvitor";
        internal const string Property_HasDifferentialPressure = "HasDifferentialPressure";
        internal const string DeviceChannel_EnumeratedChannelSuffix = "-";
        internal const string DeviceChannel_Name_CapsensorLight = "ADC1";
        internal const string DeviceChannel_Name_A1sDifferentialPressure = "ADC0";
    }

    internal static class AdcProtocolConstants
    {
        internal const string HumanReadableTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
    }
}
