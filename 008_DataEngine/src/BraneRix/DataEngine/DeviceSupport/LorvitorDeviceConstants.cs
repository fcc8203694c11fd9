/*
 * Holds the shared constants for device support: REC protocol packet IDs and field codes, command
 * and result codes, and the packet header layout, followed by names for ini keys, sections, files,
 * channels and entries, along with sampling rates, gains, firmware versions and enums for battery
 * and user-interface settings. Most members are const, so their values are compiled into calling
 * code, and callers must be rebuilt when a value changes. The Version and DateTime members are
 * static fields instead, because C# allows no constants of those types.
 */
using System;
namespace BraneRix.DataEngine.DeviceSupport
{
    public static class LorvitorDeviceConstants
    {
        #region REC Protocol Constants

        public const int REC_PROTOCOL_VERSION = 2;

        /// <summary>
        /// No two packet IDs share a value: the file header and keyframe IDs stand apart, and the
        /// rest count down one by one from 0xFF to 0xED.
        /// </summary>
        public const uint REC_PACKET_ID_FILEHEADER = 0x5A;
        public const uint REC_PACKET_ID_KEYFRAME = 0xA5;

        public const uint REC_PACKET_ID_CHANNELDATA = 0xFF;
        public const uint REC_PACKET_ID_CHANNELINFO = 0xFE;
        public const uint REC_PACKET_ID_CONNECTED = 0xFD;
        public const uint REC_PACKET_ID_DISCONNECTED = 0xFC;
        public const uint REC_PACKET_ID_TIMESTAMP = 0xFB;
        public const uint REC_PACKET_ID_CHANNEL_QUALITY = 0xFA;
        public const uint REC_PACKET_ID_STUDY_QUALITY = 0xF9;
        public const uint REC_PACKET_ID_EVENT = 0xF8;
        public const uint REC_PACKET_ID_RECORDID = 0xF7;
        public const uint REC_PACKET_ID_FILE = 0xF6;
        public const uint REC_PACKET_ID_COMMAND = 0xF5;
        public const uint REC_PACKET_ID_COMMAND_RESULT = 0xF4;
        public const uint REC_PACKET_ID_DEVICESTATE = 0xF3;
        public const uint REC_PACKET_ID_SERIALPORTINFO = 0xF2;
        public const uint REC_PACKET_ID_LOGINPROMPT = 0xF1;
        public const uint REC_PACKET_ID_PASSWORDCHALLENGE = 0xF0;
        public const uint REC_PACKET_ID_PINCHALLENGE = 0xEF;
        public const uint REC_PACKET_ID_BINARYLARGEOBJECT = 0xEE;
        public const uint REC_PACKET_ID_CHANNELREFERENCES = 0xED;

        // Channel-Data-Types
        public const uint REC_CHANNEL_DATATYPE_RAW_8 = 0;
        /// <summary>
        /// The data type codes run from 0 to 9 without gaps. The signed RAW widths take 0 to 3, the
        /// unsigned URAW widths repeat the same sizes at 6 to 9, and SERIAL and MULAW_8 sit between
        /// them.
        /// </summary>
        public const uint REC_CHANNEL_DATATYPE_RAW_16 = 1;
        public const uint REC_CHANNEL_DATATYPE_RAW_24 = 2;
        public const uint REC_CHANNEL_DATATYPE_RAW_32 = 3;
        public const uint REC_CHANNEL_DATATYPE_SERIAL = 4;
        public const uint REC_CHANNEL_DATATYPE_MULAW_8 = 5;
        public const uint REC_CHANNEL_DATATYPE_URAW_8 = 6;
        public const uint REC_CHANNEL_DATATYPE_URAW_16 = 7;
        public const uint REC_CHANNEL_DATATYPE_URAW_24 = 8;
        public const uint REC_CHANNEL_DATATYPE_URAW_32 = 9;

        // Channel-Polarities
        public const uint REC_CHANNEL_POLARITY_UNIPOLAR = 0;
        public const uint REC_CHANNEL_POLARITY_BIPOLAR = 1;
        /// <summary>
        /// An undefined polarity is 0xFF while an undefined coupling is 2, so each undefined test
        /// must use the constant of its own group.
        /// </summary>
        public const uint REC_CHANNEL_POLARITY_UNDEFINED = 0xFF;

        // Channel-Couplings
        public const uint REC_CHANNEL_COUPLING_AC = 0;
        public const uint REC_CHANNEL_COUPLING_DC = 1;
        public const uint REC_CHANNEL_COUPLING_UNDEFINED = 2;

        // Channel-Filterings
        public const uint REC_CHANNEL_FILTERING_NONE = 0;
        public const uint REC_CHANNEL_FILTERING_SLOW = 1;
        public const uint REC_CHANNEL_FILTERING_FAST = 2;

        // Recording start events
        public const uint REC_EVENT_TYPE_USER_REC_START = 0x00;
        /// <summary>
        /// Start events take 0x00 to 0x02 and stop events 0x03 to 0x04, so a start can be told from
        /// a stop by comparing against 0x03.
        /// </summary>
        public const uint REC_EVENT_TYPE_SCHEDULED_REC_START = 0x01;
        public const uint REC_EVENT_TYPE_AUTO_REC_START = 0x02;

        // Recording stop events
        public const uint REC_EVENT_TYPE_USER_REC_STOP = 0x03;
        public const uint REC_EVENT_TYPE_SCHEDULED_REC_STOP = 0x04;

        // Low battery event
        public const uint REC_EVENT_TYPE_BATT_LOW = 0x05;

        // Button down events
        public const uint REC_EVENT_TYPE_BUTTON_LEFT_DOWN = 0x06;
        public const uint REC_EVENT_TYPE_BUTTON_MIDDLE_DOWN = 0x07;
        public const uint REC_EVENT_TYPE_BUTTON_RIGHT_DOWN = 0x08;

        // Button up events
        public const uint REC_EVENT_TYPE_BUTTON_LEFT_UP = 0x09;
        /// <summary>
        /// These values are hex: BUTTON_LEFT_UP is 9, but BUTTON_MIDDLE_UP is 16, so no event here
        /// takes 10 to 15, and the events below are 17 to 20 in decimal.
        /// </summary>
        public const uint REC_EVENT_TYPE_BUTTON_MIDDLE_UP = 0x10;
        public const uint REC_EVENT_TYPE_BUTTON_RIGHT_UP = 0x11;

        // Disk space low event
        public const uint REC_EVENT_TYPE_DISK_SPACE = 0x12;

        // Channels off event
        public const uint REC_EVENT_TYPE_CHANNELS_OFF = 0x13;

        // Channels on event
        public const uint REC_EVENT_TYPE_CHANNELS_ON = 0x14;


        //  Keyframe packet
        //‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐‐
        public const uint REC_KEYFRAME_MAGIC = 0xFEEDF00D;

        #endregion

        #region REC device commands

        /// <summary>
        /// Command codes travel in a command packet; the command manager gets its answer back as a
        /// command result whose Result is compared against the result codes below.
        /// </summary>
        public const uint REC_COMMAND_STARTSTREAM = 0x00;
        public const uint REC_COMMAND_STOPSTREAM = 0x01;
        public const uint REC_COMMAND_SETREFERANCE = 0x02;

        public const uint REC_COMMAND_STARTRECORDING = 0x03;
        public const uint REC_COMMAND_STOPRECORDING = 0x04;

        public const uint REC_COMMAND_GETFILE = 0x05;
        public const uint REC_COMMAND_PUTFILE = 0x06;

        public const uint REC_COMMAND_STARTLOGIN = 0x07;
        public const uint REC_COMMAND_PASSWORDCHALLANGERESPONCE = 0x08;
        public const uint REC_COMMAND_PINCHALLENGERESPONCE = 0x09;

        public const uint REC_COMMAND_SETLOGINPIN = 0x10;

        public const uint REC_COMMAND_STARTRECORDANDSTREAM = 0x11;
        public const uint REC_COMMAND_STOPRECORDANDSTREAM = 0x12;

        /// <summary>
        /// These six are decimal: 10 to 15 fall between 0x09 (9) and 0x10 (16), so the command
        /// codes cover 0 to 18 without overlap. Any new code must be checked in decimal against
        /// both groups.
        /// </summary>
        public const uint REC_COMMAND_SETTIME = 10;
        public const uint REC_COMMAND_INSERTBINARYLARGEOBJECT = 11;
        public const uint REC_COMMAND_STARTTESTSIGNAL = 12;
        public const uint REC_COMMAND_STOPTESTSIGNAL = 13;
        public const uint REC_COMMAND_SETIMPEDANCESIGNALLEVEL = 14;
        public const uint REC_COMMAND_SETFRIENDLYNAME = 15;

        public const uint REC_COMMAND_INVALID = 0xFF;

        /// <summary>
        /// Result codes are signed: OK is 0, SUPPLY_PIN is the only positive code, and every error
        /// is negative, so a test of result &lt; 0 selects errors only.
        /// </summary>
        public const int REC_COMMAND_RESULT_SUPPLY_PIN = 1;
        public const int REC_COMMAND_RESULT_OK = 0;
        public const int REC_COMMAND_RESULT_ERROR = -1;
        public const int REC_COMMAND_RESULT_INVALID = -2;
        public const int REC_COMMAND_RESULT_NOTSUPPORTED = -3;
        public const int REC_COMMAND_RESULT_STREAMINGPORT_NOT_OPEN = -4;
        public const int REC_COMMAND_RESULT_NOTAUTHENTICATED = -5;
        public const int REC_COMMAND_RESULT_NOT_RECORDING_NOT_STREAMING = -6;
        public const int REC_COMMAND_RESULT_DEVICEFULL = -7;

        // 'StartStreaming' Modes
        public const uint REC_COMMAND_STARTSTREAM_MODE_FROM_START = 0;
        /// <summary>
        /// The stream mode is a separate value from the command code; it is not combined into it.
        /// </summary>
        public const uint REC_COMMAND_STARTSTREAM_MODE_FROM_END = 1;

        // 'SetImpedanceSignalLevel' Signal Level
        public const uint REC_COMMAND_SETIMPEDANCESIGNALLEVEL_MODE_OFF = 0;
        /// <summary>
        /// The signal levels rise from 0 (off) to 2 (high).
        /// </summary>
        public const uint REC_COMMAND_SETIMPEDANCESIGNALLEVEL_MODE_LOW = 1;
        public const uint REC_COMMAND_SETIMPEDANCESIGNALLEVEL_MODE_HIGH = 2;

        // Device states
        public const uint REC_DEVICESTATE_RECORDING = 0x01;
        /// <summary>
        /// Device states are single-bit flags from 0x01 to 0x200, ten bits in all, OR-ed into one
        /// state word. Recording while streaming gives 0x03; test a flag with (state &amp; flag) !=
        /// 0.
        /// </summary>
        public const uint REC_DEVICESTATE_STREAMING = 0x02;
        public const uint REC_DEVICESTATE_TESTSIGNAL = 0x04;
        public const uint REC_DEVICESTATE_CLOCKSET = 0x08;
        public const uint REC_DEVICESTATE_IMPEDANCETEST = 0x10;
        public const uint REC_DEVICESTATE_BATTERYCRITICAL = 0x20;
        public const uint REC_DEVICESTATE_FLASHFULL = 0x40;
        public const uint REC_DEVICESTATE_LEFTBUTTON = 0x80;
        public const uint REC_DEVICESTATE_MIDDLEBUTTON = 0x100;
        public const uint REC_DEVICESTATE_RIGHTBUTTON = 0x200;

        // Reference modes
        public const uint REC_REFERENCE_ON = 1;
        public const uint REC_REFERENCE_OFF = 0;

        // Header layout
        public const int HEADER_SIZE = 6;
        /// <summary>
        /// Within the six header bytes, the offsets leave one byte at 0, two at 1–2, one at 3 and
        /// two at 4–5.
        /// </summary>
        public const int HEADER_CHECKSUM_OFFSET = 0;
        public const int HEADER_PACKAGE_CHECKSUM_OFFSET = 1;
        public const int HEADER_PACKAGE_TYPE_OFFSET = 3;
        public const int HEADER_PACKAGE_SIZE_OFFSET = 4;

        /// <summary>
        /// COMMAND_DATA_OFFSET equals HEADER_SIZE 6 plus COMMAND_SIZE 2, so command data start
        /// right after the header and the two-byte command field; change these three together.
        /// </summary>
        public const int COMMAND_SIZE = 2;
        public const int COMMAND_DATA_OFFSET = 8;

        public const UInt16 REC_HEADER_CHECKSUM_OFFSET = 0x5A;
        public const UInt16 REC_CHECKSUM_OFFSET = 0xA5;


        #endregion

        #region Ini-File Constants

        //Keywords
        public const string Key_Path = "Path";
        /// <summary>
        /// Search by value, not by constant name: Key_Template holds "RecordingTemplate",
        /// Key_BTSerial holds "BtSerial", and Key_Path shares its value "Path" with Entry_Path.
        /// </summary>
        public const string Key_Language = "Language";

        public const string Key_LoginPIN = "LoginPIN";
        public const string Key_BatteryType = "BatteryType";
        public const string Key_UserInterface = "UserInterface";
        public const string Key_StartDateTime = "StartDateTime";
        public const string Key_StudyType = "StudyType";
        public const string Key_Duration = "Duration";
        public const string Key_NumberOfDays = "NumberOfDays";
        public const string Key_BTSerial = "BtSerial";
        public const string Key_BTID = "BtID";
        public const string Key_DeviceRecordingTemplate = "DeviceRecordingTemplate";
        public const string Key_Version = "Version";
        public const string Key_RecordingID = "RecordingID";
        public const string Key_TemplateID = "TemplateID";
        public const string Key_Template = "RecordingTemplate";
        public const string Key_CommonReference = "CommonReference";
        public const string Key_DemoOperationMode = "DemoOperationMode";
        public const string Key_FileForward = "FileForward";
        public const string Key_StartTime = "StartTime";
        public const string Key_FriendlyName = "FriendlyName";
        public const string Key_EMGReference = "EMGReference";
        public const string Key_EXGReference = "EXGReference";
        public const string Key_MultiConnector = "LorvitorPSG_MultiConnector";

        //Sections
        public const string Options_Recording = "Recording";
        /// <summary>
        /// Section names; Options_Duration is "RecordingDuration", not "Duration", which is the
        /// value of Key_Duration.
        /// </summary>
        public const string Options_Duration = "RecordingDuration";
        public const string Options_SnoringSound = "SnoringSound";
        public const string Options_AdvancedOperationMode = "AdvancedOperationMode";

        //Default values
        public const string Default_Language = "en";
        /// <summary>
        /// Default_Usernterface equals UI_Standard, and Default_BatteryType 0 equals
        /// BatteryType.Alkaline. Default_NumberOfDays is the text "1", in the same form as the ini
        /// values read from the file.
        /// </summary>
        public const string Default_Usernterface = "Standard";
        public const int Default_BatteryType = 0;
        public const string Default_NumberOfDays = "1";

        //Filenames
        public const string File_SetupIni = "SETUP.INI";
        /// <summary>
        /// The patient info file has two names that differ in more than case; File_PatientInfoOld
        /// is kept apart from File_PatientInfo.
        /// </summary>
        public const string File_TemplateXml = "TEMPLATE.XML";
        public const string File_FilesZip = "FILES.ZIP";
        public const string File_DeviceIni = "DEVICE.INI";
        public const string File_EventLog = "EventLog.txt";
        public const string File_PatientInfo = "PATINF.NPF";
        public const string File_PatientInfoOld = "PatientInfo.npf";
        public const string File_RecordingTemplates = "RECTEMP.GZ";
        public const string File_Sensors = "SENSORS.GZ";
        public const string File_BioCAlibrations = "BIOCAL.GZ";
        public const string File_Command = "COMMAND.NCF";

        public const string Channel_Pressure = "Pressure";
        public const string Channel_PressureAC = "PressureAC";
        public const string Channel_PressureDC = "PressureDC";
        public const string Channel_MaskPressure = "MaskPressure";
        public const string Channel_Snoring = "Snoring";
        public const string Channel_Abdomen = "Abdomen";
        public const string Channel_Thorax = "Thorax";
        public const string Channel_AbdomenAC = "AbdomenAC";
        public const string Channel_ThoraxAC = "ThoraxAC";
        public const string Channel_AbdomenDC = "AbdomenDC";
        public const string Channel_ThoraxDC = "ThoraxDC";
        public const string Channel_Audio = "Audio";
        public const string Channel_AxisX = "Activity_X";
        public const string Channel_AxisY = "Activity_Y";
        public const string Channel_AxisZ = "Activity_Z";
        /// <summary>
        /// Composite format strings for string.Format: Channel_ExGBase with 2 gives "EXG2", the
        /// same as Channel_EXG2.
        /// </summary>
        public const string Channel_ExGBase = "EXG{0}";
        public const string Channel_BPBase = "BP{0}";
        public const string Channel_EXG1 = "EXG1";
        public const string Channel_EXG2 = "EXG2";
        public const string Channel_SPPBase = "SPP{0}";
        public const string Channel_AudioVolume = "AudioVolume";
        public const string Channel_AccelerationX = "Acceleration_X";
        public const string Channel_AccelerationY = "Acceleration_Y";
        public const string Channel_AccelerationZ = "Acceleration_Z";
        public const string Channel_Light = "Light";
        public const string Channel_BTVoltage = "BTVoltage";
        public const string Channel_AnalogVoltage = "AnalogVoltage";
        public const string Channel_CoreVoltage = "CoreVoltage";
        public const string Channel_BatteryVoltage = "BatteryVoltage";

        // Sampling rates A1

        public const double SamplingRate_A1_Audio = 8000;
        /// <summary>
        /// A1 splits the RIP rate into AC at 20 and DC at 1, and it alone lists unipolar, light and
        /// voltage rates; T3 has a single RIP rate of 20.
        /// </summary>
        public const double SamplingRate_A1_AudioVolume = 20;
        public const double SamplingRate_A1_Unipolar = 200;
        public const double SamplingRate_A1_Bipolar = 200;
        public const double SamplingRate_A1_Accelerometer = 10;
        public const double SamplingRate_A1_RIPAC = 20;
        public const double SamplingRate_A1_RIPDC = 1;
        public const double SamplingRate_A1_Light = 1;
        public const double SamplingRate_A1_Voltage = 1;

        // Sampling rates T3

        public const double SamplingRate_T3_Audio = 8000;
        public const double SamplingRate_T3_AudioVolume = 20;
        public const double SamplingRate_T3_Bipolar = 200;
        public const double SamplingRate_T3_Accelerometer = 10;
        public const double SamplingRate_T3_RIP = 20;

        // Sampling rates Elratro

        public const double SamplingRate_Elratro_Pleth = 75;
        public const double SamplingRate_Elratro_OximeterLow = 3;
        public const double SamplingRate_Elratro_RespSense = 4;

        //User Interface
        public const string UI_Standard = "Standard";
        /// <summary>
        /// These strings match the DeviceUserInterface member names exactly, so Enum.Parse of
        /// UI_Extended yields DeviceUserInterface.Extended.
        /// </summary>
        public const string UI_Extended = "Extended";
        public const string UI_Minimal = "Minimal";

        //Option
        public const string Option_Enable = "Enable";
        /// <summary>
        /// Enable/Disable text, as stored for options.
        /// </summary>
        public const string Option_Disable = "Disable";

        /// <summary>
        /// One value names a single battery; it is not meant for bitwise combination.
        /// </summary>
        public enum BatteryType
        {
            Alkaline = 0,
            NiMh = 1,
            Lithium = 2,
        }

        /// <summary>
        /// Implicit values: Minimal 0, Standard 1, Extended 2. Member order fixes these numbers, so
        /// reordering the members changes them.
        /// </summary>
        public enum DeviceUserInterface
        {
            Minimal,
            Standard,
            Extended,
        }

        /// <summary>
        /// Powers of two that can be combined: Alkaline|Lithium is 9. All is 65535 (0xFFFF), which
        /// sets every low 16 bit and so contains all four types. Lithium is 2 in BatteryType but 8
        /// here, so convert between the two enums by name rather than by cast.
        /// </summary>
        [Flags]
        public enum SupportedBatteryTypes
        {
            Alkaline = 1,
            Rechargeable_NiMH = 2,
            Rechargeable_NiZn = 4,
            Lithium = 8,
            All = 65535
        }
        #endregion

        #region Settings

        // Battery type
        public const string Battery_Alkaline = "Alkaline";
        /// <summary>
        /// Battery_NiMH is spelled "NiMH", while the BatteryType member is NiMh, so matching these
        /// strings to that enum by name must ignore case.
        /// </summary>
        public const string Battery_Lithium = "Lithium";
        public const string Battery_NiMH = "NiMH";

        // Device types
        public const string Device_Type_A1 = "A1";
        /// <summary>
        /// Device type names, the same text used in the A1 and T3 names of the sampling-rate and
        /// gain constants.
        /// </summary>
        public const string Device_Type_T3 = "T3";

        /// <summary>
        /// Version comparisons order by major, minor, build and revision in turn, so 1.2.0.5000 is
        /// lower than 2.0.0.0.
        /// </summary>
        public static Version Version_T3LegacyOld = new Version(1, 2, 0, 5000);
        public static Version Version_T3LegacyNew = new Version(2, 0, 0, 0);
        public static Version Version_T3Firmware = new Version(1, 5, 2, 4079);
        public static Version Version_PSGFirmware = new Version(1, 1, 2, 3956);
        public static Version Version_AuxilaryFirmware = new Version(1, 0, 0, 0);

        //Volume
        public const string Volume_A = "A:";
        /// <summary>
        /// Volume names include the trailing colon.
        /// </summary>
        public const string Volume_B = "B:";

        //DeviceIni
        public const string DeviceIniRootname = "Root";
        /// <summary>
        /// Root entry name and partition names used for device ini content.
        /// </summary>
        public const string MediaPartition_Config = "Config";
        public const string MediaPartition_Data = "Data";

        //Extensions
        public const string Extension_Data = ".ndf";
        /// <summary>
        /// Each extension includes its leading dot, in the form Path.GetExtension returns.
        /// </summary>
        public const string Extension_Audio = ".naf";
        public const string Extension_Intermediate = ".nif";
        public const string Extension_Settings = ".nsf";

        //Particular entry names
        public const string Entry_Name = "Name";
        public const string Entry_Provider = "Provider";
        public const string Entry_Path = "Path";
        public const string Entry_Type = "Type";
        public const string Entry_DeviceInfo = "DeviceInfo";
        public const string Entry_SerialNumber = "SerialNumber";
        public const string Entry_DataLocation = "DataLocation";

        /// <summary>
        /// Each name joins a section-like prefix to an entry with a colon; Entry_DeviceInfoType is
        /// Entry_DeviceInfo + ":" + Entry_Type.
        /// </summary>
        public const string Entry_DeviceInfoType = "DeviceInfo:Type";
        public const string Entry_DigitalBoardVersion = "DigitalBoard:Version";
        public const string Entry_DigitalBoardFirmware = "DigitalBoard:Firmware";
        public const string Entry_DeviceInfoSerialNumber = "DeviceInfo:SerialNumber";
        public const string Entry_DeviceLicensed = "DeviceInfo:Licensed";

        //Gains
        public const double Gain_A1_Bipolar = 0.00000025;
        /// <summary>
        /// On both A1 and T3 the mask pressure gain is ten times the nasal pressure gain, and the
        /// accelerometer and audio gains are equal across the two devices.
        /// </summary>
        public const double Gain_A1_Unipolar = 0.0000001;
        public const double Gain_A1_RIPAC = 1.5259254737998597E-08;
        public const double Gain_A1_RIPDC = 100;
        public const double Gain_A1_MaskPressure = 0.0030518509475997192;
        public const double Gain_A1_NasalPressure = 0.0003051850947599719;
        public const double Gain_A1_Audio = 1;
        public const double Gain_A1_AudioVolume = 8.60445E-07;
        public const double Gain_A1_Accelerometer = 0.000976563;
          
        /// <summary>
        /// Gain_T3_AudioVolume has the same value as Gain_T3_Bipolar.
        /// </summary>
        public const double Gain_T3_Bipolar = 5.7363E-07;
        public const double Gain_T3_MaskPressure = 0.0038147;
        public const double Gain_T3_NasalPressure = 0.00038147;
        public const double Gain_T3_RIP = 2.44141E-07;
        public const double Gain_T3_Audio = 1;
        public const double Gain_T3_AudioVolume = 5.7363E-07;
        public const double Gain_T3_Accelerometer = 0.000976563;

        //TimeOffet
        public static DateTime Device_TimeOffset = new DateTime(1970, 1, 1);

        #endregion
    }
}
