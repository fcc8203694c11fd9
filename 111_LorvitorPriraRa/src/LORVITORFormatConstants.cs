/*
 * Holds only string constants, grouped by where each name is read. Because they are public consts,
 * their values are copied into any calling assembly when that assembly is compiled, so a changed
 * value reaches a caller only after the caller is rebuilt.
 */
using BraneRix.DataEngine.FileFormat;

namespace Lorvitor.PriraRa
{
    /// <summary>
    /// Names LorvitorScanResult uses: folder file filters (extensions from LorvitorDefs), property keys of device and
    /// channel headers, and the sections
    /// and keys of the device ini file.
    /// </summary>
    public static class LORVITORFormatConstants
    {
        /// <summary>
        /// Both parts are constants, so the filter is built at compile time as a leading "*" before
        /// the LorvitorDefs extension. VIDEO_FILE_FILTER is the only filter that spells out its
        /// extension itself.
        /// </summary>
        public const string AUDIO_FILE_FILTER = "*" + LorvitorDefs.LorvitorAudioFileExtension;
        public const string VIDEO_FILE_FILTER = "*.lorvitor3v";
        public const string PATIENT_FILE_FILTER = "*" + LorvitorDefs.FilePatientExtension;
    }

    public static class DeviceTags
    {
        public const string DeviceSerial = "Device_Serial";
        public const string DeviceType = "Device_Type";
        public const string DeviceTypeId = "Device_TypeId";
        public const string DeviceFirmwareVersion = "Device_Firmware";
        public const string DeviceEncryption = "Device_Encryption";
        public const string DeviceLicensee = "Device_Licensee";
        public const string SonoDevicetSerial = "Sono_Serial";
        public const string NarDeviceSerial = "NAR_Serial";
    }

    public static class TemplateTags
    {
        public const string HASH = "HASH";
        public const string VERSION = "VERSION";
        public const string IS_AUDIO = "IS_AUDIO";
    }

    public static class DeviceType
    {
        public const string SECTION = "DeviceInfo";
        public const string SERIAL = "SerialNumber";
        public const string PRODUCT = "Product";
    }

    public static class DeviceVersion
    {
        public const string VERSION_SECTION = "Version";
        public const string MAINBOARD = "Mainboard";
    }
}
