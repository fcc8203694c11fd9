// Written from its callers: the network SDM's text commands and the online protocol's field names, from
// their callers (SentecOnlineDevice, SentecOnlineDeviceDataProcessor). Chosen values (README "Known limits").
namespace BraneRix.Devices.SentecDevices
{
    public static class SentecCommands
    {
        public const string BeginTransmission = "BEGIN\r\n";
        public const string EndTransmission = "END\r\n";
        // a fragment whose name holds this carries the sensor information: the protocol version and the online flag
        public const string SensorInformation = "SENSOR";
    }

    public static partial class SentecConstants
    {
        public static class CO2MetaEvents
        {
            public const string Status = "APPSTATUS";
            public const string EtCo2Reached = "APPALARM";
            public const string GeneralState = "APPSTATUSTEXT";
        }

        public static class MetadataKeys
        {
            public const string NotificationLevel = "NotificationLevel";
            public const string AlarmType = "AlarmType";
            public const string AlarmLevel = "AlarmLevel";
        }

        public static class AlarmStates
        {
            public const string AppNoAlarm = "NOALARM";
            public const string AppNotDetermined = "ND";
        }
    }
}
