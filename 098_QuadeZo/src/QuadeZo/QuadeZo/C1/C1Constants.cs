// Names the C1 access point and its ADC device read: a recorder's settings under the access point, and the ADC's type id and channels.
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
