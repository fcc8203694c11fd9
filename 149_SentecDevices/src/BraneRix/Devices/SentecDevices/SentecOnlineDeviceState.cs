namespace BraneRix.Devices.SentecDevices
{
    /// <summary>
    /// Protocol and application status learned from the device; ResetState returns everything to
    /// unknown.
    /// </summary>
    public class SentecOnlineDeviceState
    {
        public SentecOnlineDeviceState()
        {
            ResetState();
        }

        public void ResetState()
        {
            // -1 marks no version received; HasValidProtocolVersion needs a positive value.
            ProtocolVersion = -1;
            Initialized = false;
            OnlineIsOff = false;
            AppStatus = string.Empty;
            AppAlarm = string.Empty;
            AppStatusText = string.Empty;
        }

        private int protocolVersion;
        public int ProtocolVersion
        {
            get => protocolVersion;
            set => protocolVersion = value;
        }

        private bool initialized;
        public bool Initialized
        {
            get => initialized;
            set => initialized = value;
        }

        private bool onlineIsOff;
        public bool OnlineIsOff
        {
            get => onlineIsOff;
            set => onlineIsOff = value;
        }

        private string appStatus;
        public string AppStatus
        {
            get => appStatus;
            set => appStatus = value;
        }

        private string appAlarm;
        public string AppAlarm
        {
            get => appAlarm;
            set => appAlarm = value;
        }

        private string appStatusText;
        public string AppStatusText
        {
            get => appStatusText;
            set => appStatusText = value;
        }

        public bool HasValidProtocolVersion()
        {
            return ProtocolVersion > 0;
        }

        public bool IsLegacyProtocol()
        {
            // Versions are compared as date-like integers; anything below this threshold,
            // including the -1 reset value, counts as legacy.
            return ProtocolVersion < 20110323; //Tue Mar 23 2011
        }
    }
}
