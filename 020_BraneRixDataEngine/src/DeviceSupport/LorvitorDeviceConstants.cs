/*
 * Holds the shared numeric and text constants for the device protocol and its files. These cover
 * packet IDs, channel data types, commands and command results, device-state bit flags and header
 * offsets, plus configuration keys, file names, channel names, sampling rates, gains and firmware
 * versions. Two lookups turn numbers or type names into text: GetCommandNameFromNumber builds its
 * dictionary lazily on the first call, and GetDeviceIdFromDeviceType is a switch. The epoch in
 * Device_TimeOffset is what the packet utilities add device time offsets to.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Nearly all members are compile-time constants, so their values are copied into every calling
    /// assembly at build time; changing one needs those callers rebuilt. Renaming a constant is
    /// harmless, but changing a string value changes the text itself.
    /// </summary>
    public static class LorvitorDeviceConstants
    {
        public const int REC_PROTOCOL_VERSION = 2;
        /// <summary>
        /// Packet type IDs count down from 0xFF for most types; FILEHEADER and KEYFRAME are the
        /// exceptions at 0x5A and 0xA5, and each ID must stay unique so a packet type can be told
        /// apart.
        /// </summary>
        public const UInt32 REC_PACKET_ID_FILEHEADER = 0x005a;
        public const UInt32 REC_PACKET_ID_KEYFRAME = 0x00A5;
        public const UInt32 REC_PACKET_ID_CHANNELDATA = 0x00FF;
        public const UInt32 REC_PACKET_ID_CHANNELINFO = 0x00FE;
        public const UInt32 REC_PACKET_ID_CONNECTED = 0x00FD;
        public const UInt32 REC_PACKET_ID_DISCONNECTED = 0x00FC;
        public const UInt32 REC_PACKET_ID_TIMESTAMP = 0x00FB;
        public const UInt32 REC_PACKET_ID_CHANNEL_QUALITY = 0x00FA;
        public const UInt32 REC_PACKET_ID_STUDY_QUALITY = 0x00F9;
        public const UInt32 REC_PACKET_ID_EVENT = 0x00F8;
        public const UInt32 REC_PACKET_ID_RECORDID = 0x00F7;
        public const UInt32 REC_PACKET_ID_FILE = 0x00F6;
        public const UInt32 REC_PACKET_ID_COMMAND = 0x00F5;
        public const UInt32 REC_PACKET_ID_COMMAND_RESULT = 0x00F4;
        public const UInt32 REC_PACKET_ID_DEVICESTATE = 0x00F3;
        public const UInt32 REC_PACKET_ID_SERIALPORTINFO = 0x00F2;
        public const UInt32 REC_PACKET_ID_LOGINPROMPT = 0x00F1;
        public const UInt32 REC_PACKET_ID_PASSWORDCHALLENGE = 0x00F0;
        public const UInt32 REC_PACKET_ID_PINCHALLENGE = 0x00EF;
        public const UInt32 REC_PACKET_ID_BINARYLARGEOBJECT = 0x00EE;
        public const UInt32 REC_PACKET_ID_CHANNELREFERENCES = 0x00ED;
        public const UInt32 REC_PACKET_ID_LOCALTIME = 0x00EC;
        /// <summary>
        /// DEBUG takes 0xE9 and is listed above VENDORINFO (0xEB) and DEVICEINFO (0xEA), so the
        /// list is not in strict numeric order; go by the values, not the layout.
        /// </summary>
        public const UInt32 REC_PACKET_ID_DEBUG = 0x00E9;
        public const UInt32 REC_PACKET_ID_VENDORINFO = 0x00EB;
        public const UInt32 REC_PACKET_ID_DEVICEINFO = 0x00EA;

        /// <summary>
        /// Channel sample encodings: signed RAW widths use 0x00 to 0x03 and unsigned URAW widths
        /// 0x06 to 0x09, with SERIAL, MULAW_8 and STRUCT filling the remaining codes.
        /// </summary>
        public const UInt32 REC_CHANNEL_DATATYPE_RAW_8 = 0x00;
        public const UInt32 REC_CHANNEL_DATATYPE_RAW_16 = 0x01;
        public const UInt32 REC_CHANNEL_DATATYPE_RAW_24 = 0x02;
        public const UInt32 REC_CHANNEL_DATATYPE_RAW_32 = 0x03;
        public const UInt32 REC_CHANNEL_DATATYPE_SERIAL = 0x04;
        public const UInt32 REC_CHANNEL_DATATYPE_MULAW_8 = 0x05;
        public const UInt32 REC_CHANNEL_DATATYPE_URAW_8 = 0x06;
        public const UInt32 REC_CHANNEL_DATATYPE_URAW_16 = 0x07;
        public const UInt32 REC_CHANNEL_DATATYPE_URAW_24 = 0x08;
        public const UInt32 REC_CHANNEL_DATATYPE_URAW_32 = 0x09;
        public const UInt32 REC_CHANNEL_DATATYPE_STRUCT = 0x0A;

        /// <summary>
        /// UNDEFINED is 0xFF rather than the next number, which leaves a gap after BIPOLAR.
        /// </summary>
        public const UInt32 REC_CHANNEL_POLARITY_UNIPOLAR = 0x00;
        public const UInt32 REC_CHANNEL_POLARITY_BIPOLAR = 0x01;
        public const UInt32 REC_CHANNEL_POLARITY_UNDEFINED = 0xFF;


        /// <summary>
        /// Unlike polarity, the undefined coupling value is the next number in sequence, 0x02.
        /// </summary>
        public const UInt32 REC_CHANNEL_COUPLING_AC = 0x00;
        public const UInt32 REC_CHANNEL_COUPLING_DC = 0x01;
        public const UInt32 REC_CHANNEL_COUPLING_UNDEFINED = 0x02;

        public const UInt32 REC_CHANNEL_FILTERING_NONE = 0x00;
        public const UInt32 REC_CHANNEL_FILTERING_SLOW = 0x01;
        public const UInt32 REC_CHANNEL_FILTERING_FAST = 0x02;

        /// <summary>
        /// Event type codes; the middle-up code and the codes after it are written in hex, so
        /// BUTTON_MIDDLE_UP at 0x10 is 16 and skips 10 to 15 after BUTTON_LEFT_UP at 9.
        /// </summary>
        public const UInt32 REC_EVENT_TYPE_USER_REC_START = 0x00;
        public const UInt32 REC_EVENT_TYPE_SCHEDULED_REC_START = 0x01;
        public const UInt32 REC_EVENT_TYPE_AUTO_REC_START = 0x02;
        public const UInt32 REC_EVENT_TYPE_USER_REC_STOP = 0x03;
        public const UInt32 REC_EVENT_TYPE_SCHEDULED_REC_STOP = 0x04;
        public const UInt32 REC_EVENT_TYPE_BATT_LOW = 0x05;
        public const UInt32 REC_EVENT_TYPE_BUTTON_LEFT_DOWN = 0x06;
        public const UInt32 REC_EVENT_TYPE_BUTTON_MIDDLE_DOWN = 0x07;
        public const UInt32 REC_EVENT_TYPE_BUTTON_RIGHT_DOWN = 0x08;
        public const UInt32 REC_EVENT_TYPE_BUTTON_LEFT_UP = 0x09;
        public const UInt32 REC_EVENT_TYPE_BUTTON_MIDDLE_UP = 0x10;
        public const UInt32 REC_EVENT_TYPE_BUTTON_RIGHT_UP = 0x11;
        public const UInt32 REC_EVENT_TYPE_DISK_SPACE = 0x12;
        public const UInt32 REC_EVENT_TYPE_CHANNELS_OFF = 0x13;
        public const UInt32 REC_EVENT_TYPE_CHANNELS_ON = 0x14;

        /// <summary>
        /// Kept as an unsigned 32-bit value because it is larger than int.MaxValue.
        /// </summary>
        public const UInt32 REC_KEYFRAME_MAGIC = 0xFEEDF00D;

        /// <summary>
        /// Command codes run 0 to 9, then SETLOGINPIN and the two record-and-stream codes take 0x10
        /// to 0x12, while SETTIME through SETFRIENDLYNAME take the gap at 0x0A to 0x0F.
        /// </summary>
        public const UInt32 REC_COMMAND_STARTSTREAM = 0x0000;
        public const UInt32 REC_COMMAND_STOPSTREAM = 0x0001;
        public const UInt32 REC_COMMAND_SETREFERENCE = 0x0002;
        public const UInt32 REC_COMMAND_STARTRECORDING = 0x0003;
        public const UInt32 REC_COMMAND_STOPRECORDING = 0x0004;
        public const UInt32 REC_COMMAND_GETFILE = 0x0005;
        public const UInt32 REC_COMMAND_PUTFILE = 0x0006;
        public const UInt32 REC_COMMAND_STARTLOGIN = 0x0007;
        public const UInt32 REC_COMMAND_PASSWORDCHALLENGERESPONCE = 0x0008;
        public const UInt32 REC_COMMAND_PINCHALLENGERESPONCE = 0x0009;
        public const UInt32 REC_COMMAND_SETLOGINPIN = 0x0010;
        public const UInt32 REC_COMMAND_STARTRECORDANDSTREAM = 0x0011;
        public const UInt32 REC_COMMAND_STOPRECORDANDSTREAM = 0x0012;
        public const UInt32 REC_COMMAND_SETTIME = 0x0A;
        public const UInt32 REC_COMMAND_INSERTBINARYLARGEOBJECT = 0x0B;
        public const UInt32 REC_COMMAND_STARTTESTSIGNAL = 0x0C;
        public const UInt32 REC_COMMAND_STOPTESTSIGNAL = 0x0D;
        public const UInt32 REC_COMMAND_SETIMPEDANCESIGNALLEVEL = 0x0E;
        public const UInt32 REC_COMMAND_SETFRIENDLYNAME = 0x0F;

        /// <summary>
        /// The request and correction commands continue from 0x13 to 0x19, after
        /// STOPRECORDANDSTREAM at 0x12.
        /// </summary>
        public const UInt32 REC_COMMAND_REQUESTTIMESTAMP = 0x0013;
        public const UInt32 REC_COMMAND_REQUESTCHANNELQUALITY = 0x0014;
        public const UInt32 REC_COMMAND_REQUESTSTUDYQUALITY = 0x0015;
        public const UInt32 REC_COMMAND_REQUESTCHANNELINFO = 0x0016;
        public const UInt32 REC_COMMAND_REQUESTCONNECTEDCHANNELS = 0x0017;
        public const UInt32 REC_COMMAND_REQUESTLOCALTIME = 0x0018;
        public const UInt32 REC_COMMAND_CORRECTTIME = 0x0019;      
        /// <summary>
        /// The invalid code shares the value 0xFF with REC_PACKET_ID_CHANNELDATA, but the two
        /// belong to different number spaces.
        /// </summary>
        public const UInt32 REC_COMMAND_INVALID = 0x00FF;

        public const int A1S_ONLINE_PASSKEY_BASE = 256482;
        public const string LORVITOR_A1s_DEVICE_NAME = "Lorvitor A1s";

        /// <summary>
        /// Built on the first call to GetCommandNameFromNumber and kept for the life of the
        /// process; it stays null until then.
        /// </summary>
        private static Dictionary<uint, string> _cmdNumberToName = null;

        /// <summary>
        /// Returns the display name for a command code, for example 0x0B gives
        /// "INSERTBINARYLARGEOBJECT". An unknown code such as 0x20 gives the text "command not
        /// found." and never throws.
        /// </summary>
        public static string GetCommandNameFromNumber(uint cmd)
        {
            // The first call fills 27 entries; each command constant has a distinct value, so no
            // Add call hits a duplicate key.
            if (_cmdNumberToName == null)
            {
                _cmdNumberToName = new Dictionary<uint, string>();
                _cmdNumberToName.Add((uint)REC_COMMAND_STARTSTREAM, "STARTSTREAM");
                _cmdNumberToName.Add((uint)REC_COMMAND_STOPSTREAM, "STOPSTREAM");
                // The name text here ends with a space, so callers that compare command names get
                // the text exactly as stored.
                _cmdNumberToName.Add((uint)REC_COMMAND_SETREFERENCE, "SETREFERENCE ");
                _cmdNumberToName.Add((uint)REC_COMMAND_STARTRECORDING, "STARTRECORDING");
                _cmdNumberToName.Add((uint)REC_COMMAND_STOPRECORDING, "STOPRECORDING");
                _cmdNumberToName.Add((uint)REC_COMMAND_GETFILE, "GETFILE");
                _cmdNumberToName.Add((uint)REC_COMMAND_PUTFILE, "PUTFILE");
                _cmdNumberToName.Add((uint)REC_COMMAND_STARTLOGIN, "STARTLOGIN");
                _cmdNumberToName.Add((uint)REC_COMMAND_PASSWORDCHALLENGERESPONCE, "PASSWORDCHALLENGERESPONCE");
                _cmdNumberToName.Add((uint)REC_COMMAND_PINCHALLENGERESPONCE, "PINCHALLENGERESPONCE");
                _cmdNumberToName.Add((uint)REC_COMMAND_SETLOGINPIN, "SETLOGINPIN");
                _cmdNumberToName.Add((uint)REC_COMMAND_STARTRECORDANDSTREAM, "STARTRECORDANDSTREAM");
                _cmdNumberToName.Add((uint)REC_COMMAND_STOPRECORDANDSTREAM, "STOPRECORDANDSTREAM");
                _cmdNumberToName.Add((uint)REC_COMMAND_REQUESTTIMESTAMP, "REQUESTTIMESTAMP");
                _cmdNumberToName.Add((uint)REC_COMMAND_REQUESTCHANNELQUALITY, "REQUESTCHANNELQUALITY");
                _cmdNumberToName.Add((uint)REC_COMMAND_REQUESTSTUDYQUALITY, "REQUESTSTUDYQUALITY");
                _cmdNumberToName.Add((uint)REC_COMMAND_REQUESTCHANNELINFO, "REQUESTCHANNELINFO");
                _cmdNumberToName.Add((uint)REC_COMMAND_REQUESTCONNECTEDCHANNELS, "REQUESTCONNECTEDCHANNELS");
                _cmdNumberToName.Add((uint)REC_COMMAND_REQUESTLOCALTIME, "REQUESTLOCALTIME");
                _cmdNumberToName.Add((uint)REC_COMMAND_CORRECTTIME, "CORRECTTIME");
                _cmdNumberToName.Add((uint)REC_COMMAND_SETTIME, "SETTIME");
                _cmdNumberToName.Add((uint)REC_COMMAND_INSERTBINARYLARGEOBJECT, "INSERTBINARYLARGEOBJECT");
                _cmdNumberToName.Add((uint)REC_COMMAND_STARTTESTSIGNAL, "STARTTESTSIGNAL");
                _cmdNumberToName.Add((uint)REC_COMMAND_STOPTESTSIGNAL, "STOPTESTSIGNAL");
                _cmdNumberToName.Add((uint)REC_COMMAND_SETIMPEDANCESIGNALLEVEL, "SETIMPEDANCESIGNALLEVEL");
                _cmdNumberToName.Add((uint)REC_COMMAND_SETFRIENDLYNAME, "SETFRIENDLYNAME");
                _cmdNumberToName.Add((uint)REC_COMMAND_INVALID, "INVALID");
            }

            // The key is checked first so a missing code falls through to the fallback text
            // instead of raising KeyNotFoundException.
            if (_cmdNumberToName.ContainsKey(cmd))
            {
                return _cmdNumberToName[cmd];
            }
            else
            {
                return "command not found.";
            }
        }

        /// <summary>
        /// Command result codes are signed: 0 means OK, the single positive value asks for a PIN,
        /// and every failure is negative, from -1 down to -7.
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
        /// <summary>
        /// Mode values for STARTSTREAM select where streaming begins.
        /// </summary>
        public const UInt32 REC_COMMAND_STARTSTREAM_MODE_FROM_START = 0x0000;
        public const UInt32 REC_COMMAND_STARTSTREAM_MODE_FROM_END = 0x0001;
        public const UInt32 REC_SESSION_LIVE = 0x0000;
        /// <summary>
        /// Mode values passed with SETIMPEDANCESIGNALLEVEL: off, low and high as 0, 1 and 2.
        /// </summary>
        public const UInt32 REC_COMMAND_SETIMPEDANCESIGNALLEVEL_MODE_OFF = 0x0000;
        public const UInt32 REC_COMMAND_SETIMPEDANCESIGNALLEVEL_MODE_LOW = 0x0001;
        public const UInt32 REC_COMMAND_SETIMPEDANCESIGNALLEVEL_MODE_HIGH = 0x0002;
        /// <summary>
        /// Device-state values are single bits that combine in one word; for example, recording
        /// while streaming is 0x01 | 0x02 = 0x03, and a single bit is tested with (state &amp;
        /// REC_DEVICESTATE_STREAMING) != 0.
        /// </summary>
        public const UInt32 REC_DEVICESTATE_RECORDING = 0x01;
        public const UInt32 REC_DEVICESTATE_STREAMING = 0x02;
        public const UInt32 REC_DEVICESTATE_TESTSIGNAL = 0x04;
        public const UInt32 REC_DEVICESTATE_CLOCKSET = 0x08;
        public const UInt32 REC_DEVICESTATE_IMPEDANCETEST = 0x10;
        public const UInt32 REC_DEVICESTATE_BATTERYCRITICAL = 0x20;
        public const UInt32 REC_DEVICESTATE_FLASHFULL = 0x40;
        public const UInt32 REC_DEVICESTATE_LEFTBUTTON = 0x80;
        public const UInt32 REC_DEVICESTATE_MIDDLEBUTTON = 0x100;
        public const UInt32 REC_DEVICESTATE_RIGHTBUTTON = 0x200;
        /// <summary>
        /// Values for the SETREFERENCE command: 1 turns the reference on and 0 turns it off.
        /// </summary>
        public const UInt32 REC_REFERENCE_ON = 0x01;
        public const UInt32 REC_REFERENCE_OFF = 0x00;

        /// <summary>
        /// The gaps between the header offsets give field widths of 1, 2, 1 and 2 bytes (checksum,
        /// package checksum, type, size), which add up to HEADER_SIZE of 6.
        /// </summary>
        public const int HEADER_SIZE = 6;
        public const int HEADER_CHECKSUM_OFFSET = 0;
        public const int HEADER_PACKAGE_CHECKSUM_OFFSET = 1;
        public const int HEADER_PACKAGE_TYPE_OFFSET = 3;
        public const int HEADER_PACKAGE_SIZE_OFFSET = 4;
        public const int COMMAND_SIZE = 2;
        /// <summary>
        /// Command data starts at 8, which is HEADER_SIZE (6) plus COMMAND_SIZE (2), so the command
        /// code sits right after the header.
        /// </summary>
        public const int COMMAND_DATA_OFFSET = 8;
        /// <summary>
        /// These two values equal the FILEHEADER and KEYFRAME packet IDs (0x5A and 0xA5) but are
        /// typed UInt16.
        /// </summary>
        public const UInt16 REC_HEADER_CHECKSUM_OFFSET = 0x005a;
        public const UInt16 REC_CHECKSUM_OFFSET = 0x00A5;
        /// <summary>
        /// Text keys for settings and recording properties; several keys differ from their constant
        /// names, for example Key_BTSerial is "BtSerial" and Key_MultiConnector carries a longer
        /// prefixed key.
        /// </summary>
        public const string Key_Recording = "Recording";
        public const string Key_Path = "Path";
        public const string Key_Language = "Language";
        public const string Key_LoginPIN = "LoginPIN";
        public const string Key_BatteryType = "BatteryType";
        public const string Key_UserInterface = "UserInterface";
        public const string Key_StartDateTime = "StartDateTime";
        public const string Key_StudyType = "StudyType";
        public const string Key_DeviceType = "DeviceType";
        public const string Key_Duration = "Duration";
        public const string Key_RecordingDuration = "RecordingDuration";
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
        public const string Key_StartTime = "StartTime";
        public const string Key_FriendlyName = "FriendlyName";
        public const string Key_EMGReference = "EMGReference";
        public const string Key_EXGReference = "EXGReference";
        public const string Key_MultiConnector = "LorvitorPSG_MultiConnector";
        public const string Key_TimestampPeriod = "TimestampPeriod";
        public const string Key_Name = "Name";
        public const string Key_Hash = "HASH";
        public const string Key_Tags = "Tags";
        public const string Key_Description = "Description";
        public const string Key_Properties = "Properties";
        public const string Key_Channels = "Channels";
        public const string Key_SPPChannels = "SPPChannels";
        public const string Key_References = "References";
        public const string Key_DeviceStartupType = "DeviceStartupType";
        /// <summary>
        /// The key text is "SQ_MinGoodDuration", which is unrelated to the constant's name, so
        /// always refer to this key through the constant.
        /// </summary>
        public const string Key_SuccessfulStudyInidcatorDurationKey = "SQ_MinGoodDuration";
        public const string Key_StartOnBelts = "RecordingStartOnBelts";
        /// <summary>
        /// Options_Recording has the same text as Key_Recording, and Options_Duration the same text
        /// as Key_RecordingDuration.
        /// </summary>
        public const string Options_Recording = "Recording";
        public const string Options_Duration = "RecordingDuration";
        public const string Options_SnoringSound = "SnoringSound";
        public const string Options_AdvancedOperationMode = "AdvancedOperationMode";
        /// <summary>
        /// The key text keeps this exact spelling, and changing it changes the key.
        /// </summary>
        public const string Options_DifferentialPressure = "DiffrentialPressure";
        public const string Default_Language = "en";
        public const string Default_UserInterface = "Standard";
        /// <summary>
        /// Fixed file names; most are upper-case short names, while EventLog.txt and the old
        /// patient-info name use mixed case.
        /// </summary>
        public const string File_SetupIni = "SETUP.INI";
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
        public const string File_DeviceLog = "LOG.TXT";
        public const string File_A1DeviceLog = "$NOXPRG$.LOG";
        public const string File_DeviceLogZip = "LOG.ZIP";
        public const string File_DebugLog = "DEBUGLOG.TXT";
        /// <summary>
        /// Channel names; entries ending in "{0}" are format templates, so
        /// string.Format(Channel_ExGBase, 3) gives "EXG3".
        /// </summary>
        public const string Channel_Pressure = "Pressure";
        public const string Channel_PressureAC = "PressureAC";
        public const string Channel_PressureDC = "PressureDC";
        public const string Channel_MaskPressure = "MaskPressure";
        public const string Channel_Snoring = "Snoring";
        public const string Channel_Abdomen = "Abdomen";
        public const string Channel_Thorax = "Thorax";
        public const string Channel_AbdomenFast = "AbdomenACFast";
        public const string Channel_ThoraxFast = "ThoraxACFast";
        public const string Channel_AbdomenAC = "AbdomenAC";
        public const string Channel_ThoraxAC = "ThoraxAC";
        public const string Channel_AbdomenDC = "AbdomenDC";
        public const string Channel_ThoraxDC = "ThoraxDC";
        public const string Channel_AbdomenRaw = "RipAbdomenRaw";
        public const string Channel_ThoraxRaw = "RipThoraxRaw";
        public const string Channel_Audio = "Audio";
        public const string Channel_ActivityX = "Activity_X";
        public const string Channel_ActivityY = "Activity_Y";
        public const string Channel_ActivityZ = "Activity_Z";
        public const string Channel_ExGBase = "EXG{0}";
        public const string Channel_BPBase = "BP{0}";
        public const string Channel_ADCBase = "ADC{0}";
        /// <summary>
        /// EXG1 and EXG2 are the strings Channel_ExGBase produces for 1 and 2.
        /// </summary>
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
        public const string Channel_DeviceCurrent = "DeviceCurrent";
        public const string Channel_MagneticFieldX = "MagneticField_X";
        public const string Channel_MagneticFieldY = "MagneticField_Y";
        public const string Channel_MagneticFieldZ = "MagneticField_Z";
        public const string Channel_AngularVelocityX = "AngularVelocity_X";
        public const string Channel_AngularVelocityY = "AngularVelocity_Y";
        public const string Channel_AngularVelocityZ = "AngularVelocity_Z";

        /// <summary>
        /// Sampling rates per device family; the A1 and T3 audio rates match at 8000.0, and A1 RIP
        /// has separate AC, fast and DC rates of 20, 200 and 1.
        /// </summary>
        public const double SamplingRate_A1_Audio = 8000.0;
        public const double SamplingRate_A1_AudioVolume = 20.0;
        public const double SamplingRate_A1_Unipolar = 200.0;
        public const double SamplingRate_A1_Bipolar = 200.0;
        public const double SamplingRate_A1_Accelerometer = 10.0;
        public const double SamplingRate_A1_RIPAC = 20.0;
        public const double SamplingRate_A1_RIPFast = 200.0;
        public const double SamplingRate_A1_RIPDC = 1.0;
        public const double SamplingRate_A1_Light = 1.0;
        public const double SamplingRate_A1_Voltage = 1.0;
        public const double SamplingRate_T3_Audio = 8000.0;
        public const double SamplingRate_T3_AudioVolume = 20.0;
        public const double SamplingRate_T3_Bipolar = 200.0;
        public const double SamplingRate_T3_Accelerometer = 10.0;
        public const double SamplingRate_T3_RIP = 20.0;

        /// <summary>
        /// T3s rates differ from T3: the accelerometer runs at 20.0 instead of 10.0 and audio
        /// volume at 100.0 instead of 20.0.
        /// </summary>
        public const double SamplingRate_T3s_Accelerometer = 20.0;
        public const double SamplingRate_T3s_AudioVolume = 100.0;
        public const double SamplingRate_T3s_RIPRaw = 200.0;
        public const double SamplingRate_T3s_Voltage = 100.0;
        public const double SamplingRate_T3s_Current = 100.0;

        /// <summary>
        /// A non-integer rate, so code using it must keep it as a double rather than rounding to
        /// 250.
        /// </summary>
        public const double SamplingRate_C1_ADC = 250.02;

        /// <summary>
        /// Rates for Elratro oximeter channels.
        /// </summary>
        public const double SamplingRate_Elratro_Pleth = 75.0;
        public const double SamplingRate_Elratro_OximeterLow = 3.0;
        public const double SamplingRate_Elratro_RespSense = 4.0;
        public const double SamplingRate_Elratro_OximeterBLE = 1.0;

        /// <summary>
        /// Plain integer whose unit is not stated alongside it.
        /// </summary>
        public const int MaxPaddingInterval = 2;

        public const string UI_Standard = "Standard";
        public const string UI_Extended = "Extended";
        public const string UI_Minimal = "Minimal";
        public const string Option_Enable = "Enable";
        public const string Option_Disable = "Disable";
        public const string Battery_Alkaline = "Alkaline";
        public const string Battery_Lithium = "Lithium";
        public const string Battery_NiMH = "NiMH";
        /// <summary>
        /// Three constants declared in one statement; the text values differ from the constant
        /// names, for example OxConfig_All is "LRate".
        /// </summary>
        public const string OxConfig_SpO2Only = "Spo2", OxConfig_SpO2Pulse = "Pulse", OxConfig_All = "LRate";


        /// <summary>
        /// Internal, so these two type names are visible only inside this assembly, and
        /// GetDeviceIdFromDeviceType has no case for them.
        /// </summary>
        internal const string Device_Type_Auxilary = "Auxilary";
        internal const string Device_Type_T3PSG = "T3PSG";

        public const string Device_Type_A1 = "A1";
        public const string Device_Type_T3 = "T3";
        public const string Device_Type_T3S = "T3S";
        public const string Device_Type_A1S = "A1S";

        internal const string Device_Ini_DeviceInfo = "DeviceInfo";
        internal const string Property_PinNumber = "PinNumber";

        /// <summary>
        /// Same text as the ID that GetDeviceIdFromDeviceType returns for the T3 type.
        /// </summary>
        public const string INTERMEDIATE_DEVICE_ID = "TelmeTec.T3Device";

        /// <summary>
        /// Maps a device type code to its device ID by exact, case-sensitive match: "A1S" gives
        /// "TelmeTec.A1SDevice", while "a1s", "T3PSG" or null fall through to null.
        /// </summary>
        public static string GetDeviceIdFromDeviceType(string deviceType)
        {
            switch (deviceType)
            {
                case Device_Type_T3:
                    return "TelmeTec.T3Device";
                case Device_Type_A1:
                    return "TelmeTec.A1Device";
                case Device_Type_T3S:
                    return "TelmeTec.T3SDevice";
                case Device_Type_A1S:
                    return "TelmeTec.A1SDevice";
            }
            // Callers must handle null for any type outside the four public codes.
            return null;
        }
        /// <summary>
        /// Package IDs used with the TxLink2 protocol.
        /// </summary>
        public static class TxLink2PackageIDs
        {
            public const string ChannelInfo = "ChannelInfo";
            public const string SignalData = "SignalData";
            public const string DeviceInfo = "DeviceInfo";
            public const string SettingsProfile = "SettingsProfile";
        }

        /// <summary>
        /// Channel IDs for TxLink2 packages; several values are longer than their constant names,
        /// for example EPAP is "ExpiratoryPressure".
        /// </summary>
        public static class TxLink2ChannelIDs
        {
            public const string CpapSetPressure = "CpapSetPressure";
            public const string EPAP = "ExpiratoryPressure";
            public const string IPAP = "InspiratoryPressure";
            public const string FilteredLeak = "Leak";
            public const string MaskPressure = "MaskPressure";
            public const string MinuteVentilation = "MinuteVentilation";
            public const string PatientFlow = "PatientFlow";
            public const string RespiratoryRate = "RespiratoryRate";
            public const string RawLeak = "RawLeak";
            public const string TargetMinuteVentilation = "TargetMinuteVentilation";
            public const string TidalVolume = "TidalVolume";

            /// <summary>
            /// Builds a new array on each read, so a caller that changes its copy does not affect
            /// later reads. It holds 10 of the 11 channel IDs above, leaving out RawLeak.
            /// </summary>
            public static string[] ExpectedChannelIDs
            {
                get
                {
                    return new string[] { CpapSetPressure, EPAP, IPAP, FilteredLeak, MaskPressure, MinuteVentilation, PatientFlow, RespiratoryRate, TargetMinuteVentilation, TidalVolume };
                }
            }
        }

        /// <summary>
        /// Identifiers for structured Elratro BLE data. They must match the device text exactly.
        /// </summary>
        public static class StructuredDataCharacteristics
        {
            public const string Elratro3150BLEContinuousOximetry = "elratro.df19.1";
            public const string Elratro3150BLEPPG = "elratro.df22";
        }

        /// <summary>
        /// Volume prefixes include the colon, so a path is built by appending a name straight
        /// after, for example "A:" + "SETUP.INI".
        /// </summary>
        public const string Volume_A = "A:";
        public const string Volume_B = "B:";
        public const string DeviceIniRootname = "Root";
        public const string MediaPartition_Config = "Config";
        public const string MediaPartition_Data = "Data";

        /// <summary>
        /// DiskType_Data has the same text as MediaPartition_Data, "Data".
        /// </summary>
        public const string DiskType_Data = "Data";
        public const string DiskType_Command = "Command";

        /// <summary>
        /// File extensions include the leading dot, ready to append to a base name.
        /// </summary>
        public const string Extension_Data = ".ndf";
        public const string Extension_Audio = ".naf";
        public const string Extension_Intermediate = ".nif";
        public const string Extension_Settings = ".nsf";

        /// <summary>
        /// Entries with a colon join a section and a key, for example "DeviceInfo:Type" joins
        /// Entry_DeviceInfo and Entry_Type.
        /// </summary>
        public const string Entry_Name = "Name";
        public const string Entry_Provider = "Provider";
        public const string Entry_Path = "Path";
        public const string Entry_Type = "Type";
        public const string Entry_DeviceInfo = "DeviceInfo";
        public const string Entry_DiskType = "DiskType";
        public const string Entry_SerialNumber = "SerialNumber";
        public const string Entry_DeviceInfoType = "DeviceInfo:Type";
        public const string Entry_DigitalBoard = "DigitalBoard";
        public const string Entry_Firmware = "Firmware";
        public const string Entry_DigitalBoardVersion = "DigitalBoard:Version";
        public const string Entry_DigitalBoardFirmware = "DigitalBoard:Firmware";
        public const string Entry_DeviceInfoSerialNumber = "DeviceInfo:SerialNumber";
        public const string Entry_DeviceLicensed = "DeviceInfo:Licensed";
        public const string Entry_Licensed = "Licensed";
        public const string Entry_Version = "Version";
        public const string Entry_HardwareVersion = "HardwareVersion";
        public const string Entry_ElectronicVersion = "ElectronicVersion";

        /// <summary>
        /// Per-channel gain factors; the mask pressure gain is exactly ten times the nasal pressure
        /// gain for both A1 and T3, for example 0.0038147 against 0.00038147 on T3.
        /// </summary>
        public const double Gain_A1_Bipolar = 0.00000025;
        public const double Gain_A1_Unipolar = 0.0000001;
        public const double Gain_A1_RIPAC = 0.000000015259254737998597;
        public const double Gain_A1_RIPDC = 100.0;
        public const double Gain_A1_MaskPressure = 0.0030518509475997192;
        public const double Gain_A1_NasalPressure = 0.0003051850947599719;
        public const double Gain_A1_Audio = 1.0;
        public const double Gain_A1_AudioVolume = 0.000000860445;
        public const double Gain_A1_Accelerometer = 0.000976563;
        public const double Gain_T3_Bipolar = 0.00000057363;
        public const double Gain_T3_MaskPressure = 0.0038147;
        public const double Gain_T3_NasalPressure = 0.00038147;
        public const double Gain_T3_RIP = 0.000000244141;
        public const double Gain_T3_Audio = 1.0;
        /// <summary>
        /// Same value as Gain_T3_Bipolar.
        /// </summary>
        public const double Gain_T3_AudioVolume = 0.00000057363;
        public const double Gain_T3_Accelerometer = 0.000976563;
        public const double Gain_T3_Light = 1.0;
        /// <summary>
        /// The T3S and T3s gains here are all 1.0.
        /// </summary>
        public const double Gain_T3S_MagneticField = 1.0;
        public const double Gain_T3S_AngularVelocity = 1.0;
        public const double Gain_T3s_RIPRaw = 1.0;
        public const double Gain_T3s_Voltage = 1.0;
        public const double Gain_T3s_Current = 1.0;

        /// <summary>
        /// C1 gains come as scale and offset pairs, and every offset here is 0.
        /// </summary>
        public const double Gain_C1_ADC_Scale = 152.59255E-6;
        public const double Gain_C1_ADC_Offset = 0;

        public const double Gain_C1_LightSensor_Scale = 305.17E-6;
        public const double Gain_C1_LightSensor_Offset = 0;

        public const double Gain_C1_DiffrentialPressure_Scale = 3.05195E-3;
        public const double Gain_C1_DiffrentialPressure_Offset = 0;

        /// <summary>
        /// The full range equals the high limit minus the low limit: 5.0 - (-5.0) = 10.0, in both
        /// the voltage and the physical sets.
        /// </summary>
        public const double RangeVoltage_C1_ADC = 10.0;
        public const double RangeLowVoltage_C1_ADC = -5.0;
        public const double RangeHighVoltage_C1_ADC = 5.0;
        public const double RangePhysical_C1_ADC = 10.0;
        public const double RangeLowPhysical_C1_ADC = -5.0;
        public const double RangeHighPhysical_C1_ADC = 5.0;

        /// <summary>
        /// Numbering here differs from SupportedBatteryTypes: Lithium is 2 in this enum but bit 3
        /// (value 8) there, so the two cannot be cast to each other.
        /// </summary>
        public enum BatteryType
        {
            Alkaline = 0,
            NiMh = 1,
            Lithium = 2,
        }

        public enum DeviceUserInterface
        {
            Minimal = 0,
            Standard = 1,
            Extended = 2,
        }

        /// <summary>
        /// Bit flags that combine with |; for example Alkaline | Lithium is 0x9. All is 0xFFFF,
        /// which also sets bits no member defines, so test single flags with HasFlag or a mask
        /// rather than comparing against All.
        /// </summary>
        [Flags]
        public enum SupportedBatteryTypes
        {
            Alkaline = 1 << 0,
            Rechargeable_NiMH = 1 << 1,
            Rechargeable_NiZn = 1 << 2,
            Lithium = 1 << 3,
            All = 0xFFFF
        }

        /// <summary>
        /// Numeric value paired with Key_TimestampPeriod; its unit is not stated here.
        /// </summary>
        public const int TimestampPeriod = 10;

        /// <summary>
        /// Firmware versions are static fields, not constants, so they are built once when the
        /// class is first used and are compared as Version objects.
        /// </summary>
        public static class Versions
        {
            public static Version T3LegacyOld = new Version(1, 2, 0, 5000);
            public static Version T3LegacyNew = new Version(2, 0, 0, 0);

            public static Version T3Firmware = new Version(1, 6, 1, 4224);
            public static Version A1Firmware = new Version(1, 1, 6, 5315);
            public static Version T3SFirmware = new Version(3, 1, 0, 2780);
            /// <summary>
            /// The A1S and T3S firmware versions are equal.
            /// </summary>
            public static Version A1SFirmware = new Version(3, 1, 0, 2780);

            public static Version AvailableC1Firmware = new Version(1, 4, 0, 324);
            public static Version RequiredC1Firmware = new Version(1, 1, 0, 142);
            public static Version AuxilaryFirmware = new Version(1, 0, 0, 0);
            /// <summary>
            /// Built with only three parts, so its Revision is -1, and Version comparison ranks
            /// 1.4.0 below 1.4.0.0.
            /// </summary>
            public static Version RequiredC1FirmwareForLifelinesR40 = new Version(1, 4, 0);
        }

        public const int Minimum_Recording_Duration = 10;
        /// <summary>
        /// Epoch that device times are counted from; DataPacketUtils adds packet microseconds to
        /// it. The DateTime has Kind Unspecified, so it is neither UTC nor local time.
        /// </summary>
        public static DateTime Device_TimeOffset = new DateTime(1970, 1, 1);
    }
}
