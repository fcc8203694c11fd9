// Written from its callers: the SenTec protocol's names. Chosen values (README "Known limits"): the text
// marks of the SDM's serial lines ('#Monitor', '#Sensor', '#Data' fields) and the marker property keys.
namespace BraneRix.Devices.SentecDevices
{
    public static partial class SentecConstants
    {
        public const string DEVICE_TYPE_ID = "TelmeTec.SenTecSDM";
        public const string DEVICE_NAME = "SenTec SDM";
        public const string CN_PROP_DATA_TIMEOUT = "DataTimeout";
        public const string U_MMHG = "mmHg";

        // a unit in brackets: "[unit] value"
        public const string C_COL_0 = "[";
        public const string C_COL_01 = "]";
        // '#Monitor' line: MPB and SMB software versions, MP version, barometric pressure (three spellings)
        public const string C_COL_10 = "MPB-SW:";
        public const string C_COL_11 = "SMB-SW:";
        public const string C_COL_12 = "MP:";
        public const string C_COL_13 = "Bar:";
        public const string C_COL_14 = "BarPres:";
        public const string C_COL_15 = "BP:";
        // '#Sensor' line: serial number, software version, temperature
        public const string C_COL_31 = "SN:";
        public const string C_COL_32 = "SW:";
        public const string C_COL_33 = "T";
        // the status flag of a '#Status' column
        public const string C_COL_STREAMING = "STR";

        // the settings marker's keys
        public const string K_BAROMETRIC_PRESSURE = "BarometricPressure";
        public const string K_DSVERSION = "DSVersion";
        public const string K_IVC_CORRECTION_OFFSET = "IVCCorrectionOffset";
        public const string K_MPB_VERSION = "MPBVersion";
        public const string K_SMB_VERSION = "SMBVersion";
        public const string K_SPO2_AVERAGE = "SpO2Average";
        public const string K_SENSOR_TYPE = "SensorType";
        public const string K_SERIAL_NO = "SerialNumber";
        public const string K_TEMPERATURE = "Temperature";
        public const string K_SOFTWAREVERSION = "SoftwareVersion";

        public enum Quality { NotAvailable, Invalid, Unstable, Questionable, Good, AlarmOrNotValid, CaliStatusNotCalibrated }
    }
}
