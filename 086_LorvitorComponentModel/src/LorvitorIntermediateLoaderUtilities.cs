/*
 * Holds the numeric identifiers and string property keys used when loading intermediate data, all
 * as constants; the class has no state and no methods. Because they are const, their values are
 * copied into every assembly that uses them at build time, so changing a value means rebuilding
 * those callers too.
 */
namespace Lorvitor.ComponentModel
{
    public class LorvitorIntermediateLoaderUtilities
    {
        public const short HASH_ID = 1;
        public const short RecordingDate_ID = 2;
        public const short NumberOfDataRecords_ID = 3;
        public const short DurationOfDataRecord_ID = 4;
        public const short DataFile_DeviceSerial_ID = 5;
        public const short StartTimeStamp_ID = 6;

        /// <summary>
        /// Channel identifiers are multiples of 8: 16, 32, 48 and so on up to 144 for the sampling
        /// rate, with the data type at 152.
        /// </summary>
        public const short DataChannel_ID = 8 * 2;
        public const short DataChannel_Label_ID = 8 * 4;
        public const short DataChannel_SignalType_ID = 8 * 6;
        public const short DataChannel_Unit_ID = 8 * 8;
        public const short DataChannel_Offset_ID = 8 * 10;
        public const short DataChannel_Scale_ID = 8 * 12;
        public const short DataChannel_SamplesPerRecord_ID = 8 * 14;
        public const short DataChannel_ChannelNumber_ID = 8 * 16;
        public const short DataChannel_SamplingRate_ID = 8 * 18;
        public const short DataFile_DC_DataType = 8 * 19;

        /// <summary>
        /// Evaluates to 256, the same value as Channel_Template_ID below.
        /// </summary>
        public const short StartOfData_ID = 8 * 32;

        public const short Channel_Template_ID = 8 * 32;

        /// <summary>
        /// These evaluate to 512, 513 and 514.
        /// </summary>
        public const short Session_StartTime_ID = 8 * 64;
        public const short Session_StartOfData_ID = 8 * 64 + 1;
        public const short Session_SamplingRate_ID = 8 * 64 + 2;

        /// <summary>
        /// Device identifiers run from 4097 to 4104.
        /// </summary>
        public const short DataFile_DeviceType_ID = 4096 + 1;
        public const short DataFile_DeviceFirmware_ID = 4096 + 2;
        public const short DataFile_DeviceVersion_ID = 4096 + 3;
        public const short DataFile_AnalogFirmware_ID = 4096 + 4;
        public const short DataFile_AnalogVersion_ID = 4096 + 5;
        public const short DataFile_OxymeterSerial = 4096 + 6;
        public const short DataFile_EtCO2Serial = 4096 + 7;
        public const short DataFile_BT_Generic = 4096 + 8;

        /// <summary>
        /// These sit at the bottom of the short range, -32768 and -32767, the only negative
        /// identifiers here.
        /// </summary>
        public const short DataFile_Encryption = short.MinValue + 0;
        public const short DataFile_Licensee = short.MinValue + 1;

        /// <summary>
        /// String keys for named properties. No mapping between these keys and the numeric
        /// identifiers above is defined in this class.
        /// </summary>
        public const string Property_HASH = "HASH";
        public const string Property_SerialNumber = "Device_Serial";
        public const string Property_DeviceType = "Device_Type";
        public const string Property_DeviceFirmware = "Device_Firmware";
        public const string Property_DeviceVersion = "Device_Version";
        public const string Property_AnalogFirmware = "Analog_Firmware";
        public const string Property_AnalogVersion = "Analog_Version";
        public const string Property_OximeterSerial = "Oximeter_Serial";
        public const string Property_EtCO2Serial = "EtCO2_Serial";
        public const string Property_AudioCompression = "Audio_Compression";
        public const string Property_Version = "Version";
        public const string Property_Encryption = "Data_Encryption";
        public const string Property_Licensee = "Data_Licensee";
    }
}
