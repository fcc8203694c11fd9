// The file and channel names the download device reads a recorder's drive by, written from its use.
namespace QuadeZo.QuadeZo.Common.Constants
{
    /// <summary>
    /// Extensions are kept without a leading dot because the search patterns below add "*."
    /// themselves; a dot here would give patterns such as "*..nif".
    /// </summary>
    public static class Extensions
    {
        // the signal files' extension, also a service file of that bare name
        public const string Info = "nif";
        // the recorded template's XML, copied under this bare name
        public const string Log = "log";
    }

    /// <summary>
    /// These file names are written out in full with their extensions, unlike the patterns built
    /// from Extensions.
    /// </summary>
    public static class FileNames
    {
        public const string Setup = "SETUP.INI";
        public const string Configuration = "DEVICE.INI";
        public const string DeviceEventsLog = "EventLog.txt";
        public const string Command = "COMMAND.TXT";
    }

    // the file the second-generation recorder answers a command in (beside COMMAND.TXT on its command drive)
    public static class CommandConstants
    {
        public const string STATUS_FILE = "STATUS.TXT";
    }

    public static class LorvitorFiles
    {
        /// <summary>
        /// Built at compile time from Extensions.Info, so the pattern reads "*.nif" and follows any
        /// change to that extension.
        /// </summary>
        public const string HasFilesSearchPattern = "*." + Extensions.Info;
    }

    /// <summary>
    /// Shares its name with the C1 ADC's DeviceConstants in another namespace, so a file that
    /// imports both namespaces has to qualify which one it means.
    /// </summary>
    public static class DeviceConstants
    {
        /// <summary>
        /// Aliases the framework's shared device id instead of holding a literal, so it always
        /// matches that id.
        /// </summary>
        public const string Device_TypeID_LorvitorA1S = Lorvitor.ComponentModel.DeviceUtilities.DeviceIDs.LorvitorA1S_OnlineDevice_ID;

        public static class DeviceProfileType
        {
            public const string SleepStudy = "SleepStudy";
        }
    }

    public static class BaseConstants
    {
        public static class ChannelName
        {
            /// <summary>
            /// Flow's value is "Pressure", not "Flow", so look up this channel by the value rather
            /// than the member name.
            /// </summary>
            public const string Flow = "Pressure";
            public const string FlowTemp = "FlowTemp";
            public const string MaskPressure = "MaskPressure";
            public const string MaskPressureTemp = "MaskPressureTemp";
        }

        public static class Files
        {
            public const string PatientInfo = "SUBJECT_INFO.INI";
            /// <summary>
            /// Built from Extensions.Log, so it reads "*.log".
            /// </summary>
            public const string HasDataLogSearchPattern = "*." + Extensions.Log;
        }
    }

    public static class GenericConstants
    {
        public static class ChannelName
        {
            public const string BatteryVoltage = "BatteryVoltage";
            public const string CoreVoltage = "CoreVoltage";
            /// <summary>
            /// The converted channel and its Orig twin are spelled differently (Acceleration_X with
            /// an underscore, AccelerationXOrig without), so neither value can be derived from the
            /// other.
            /// </summary>
            public const string AccelerationX = "Acceleration_X";
            public const string AccelerationXOrig = "AccelerationXOrig";
            public const string AccelerationY = "Acceleration_Y";
            public const string AccelerationYOrig = "AccelerationYOrig";
            public const string AccelerationZ = "Acceleration_Z";
            public const string AccelerationZOrig = "AccelerationZOrig";
            /// <summary>
            /// The member names and values differ here (ChestResp is RipThoraxRaw, ABDResp is
            /// RipAbdomenRaw), so search for the value when tracing a channel.
            /// </summary>
            public const string ChestResp = "RipThoraxRaw";
            public const string ABDResp = "RipAbdomenRaw";
            public const string DeviceMic = "DeviceMic";
            public const string RecorderLight = "Light";
            public const string DeviceCurrent = "DeviceCurrent";
            public const string AudioVolume = "AudioVolume";
            public const string VrefO2All = "VrefO2All";
            /// <summary>
            /// Mic carries "Audio", the same string as SignalNames.Audio, while DeviceMic is a
            /// separate channel name.
            /// </summary>
            public const string Mic = "Audio";
            public const string VrefO2 = "VrefO2";
            public const string AmbientLight = "AmbientLight";
            public const string AmbientLightChange = "AmbientLightChange";
            public const string DeviceL1Alt = "DeviceL1Alt";
            public const string DeviceL2Alt = "DeviceL2Alt";
            public const string DeviceR1Alt = "DeviceR1Alt";
            public const string DeviceR2Alt = "DeviceR2Alt";
            public const string DevicePVT = "DevicePVT";
            public const string PitchRate = "PitchRate";
            public const string RollRate = "RollRate";
            public const string YawRate = "YawRate";
            public const string DevicePressure = "DevicePressure";
        }
    }
}
