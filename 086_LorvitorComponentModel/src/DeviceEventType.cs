namespace Lorvitor.ComponentModel
{
    public enum DeviceEventType
    {
        /// <summary>
        /// Values are grouped by range: 1xx device and recording state, 2xx sensors, 5xx
        /// calibration, 6xx impedance.
        /// </summary>
        Log = 100,

        /// <summary>
        /// The input button was pressed. Only supported by some devices.
        /// </summary>
        Button = 101,

        /// <summary>
        /// An error occurred stopping RID2 recording abruptly
        /// </summary>
        StopAbruptly = 107,

        /// <summary>
        /// Streaming has started. The user can see live pictures.
        /// </summary>
        StreamingStarted = 108,

        /// <summary>
        /// Streaming stopped (user canceled or restart)
        /// </summary>
        StreamingStopped = 109,

        /// <summary>
        /// A manual start. Detected by RID2 only. The user is asked to press Eye to start recording.
        /// </summary>
        ManualStart = 110,

        /// <summary>
        /// An automatic start. Detected by RID2 only. The user setup auto start.
        /// </summary>
        AutoStart = 111,

        /// <summary>
        /// The device restarted itself.
        /// </summary>
        DeviceRestart = 112,

        /// <summary>
        /// Recording started.
        /// </summary>
        RecordingStarted = 114,

        /// <summary>
        /// Recording stopped.
        /// </summary>
        RecordingStopped = 113,

        /// <summary>
        /// Recording was manually stopped.
        /// </summary>
        ManualStop = 115,

        /// <summary>
        /// Recording was automatically stopped after reaching preset duration.
        /// </summary>
        AutoStop = 116,

        /// <summary>
        /// Recording ran out of battery and stop.
        /// </summary>
        BatteryStop = 117,

        /// <summary>
        /// Recording ended due to lack of space on memory card
        /// </summary>
        LowDiskspaceStop = 118,

        /// <summary>
        /// Hold battery percentage value.
        /// </summary>
        BatteryStatus = 119,

        /// <summary>
        /// Device display automatically turned on.
        /// </summary>
        DisplayTurnedOn = 120,

		/// <summary>
		/// Device display automatically turned off.
		/// </summary>
		DisplayTurnedOff = 121,

		/// <summary>
		/// Define Recording Duration.
		/// </summary>
		ScheduledRecordingDuration = 122,

        /// <summary>
        /// RECORD button is pressed, not the programmable button, but the button with green text RECORD
        /// The purpose of this event is to be able to do the devicespecific autostop,
        /// or similar actions. You may want to adjust the number of samples in the recording,
        /// or something different. Often used event for devices without sensors.
        /// </summary>
        RecButtonPressed = 123,

        /// <summary>
        /// Thorax channel disconnected.
        /// </summary>
        ThoraxOff = 200,

        /// <summary>
        /// Thorax channel connected.
        /// </summary>
        ThoraxOn = 201,

        /// <summary>
        /// Abdomen channel disconnected.
        /// </summary>
        AbdomenOff = 202,

        /// <summary>
        /// Abdomen channel connected.
        /// </summary>
        AbdomenOn = 203,

        /// <summary>
        /// Oximeter disconnected (no signal) event.
        /// </summary>
        OximeterProbeNotOnFinger = 210,

        /// <summary>
        /// Oximeter sensor fault (min/max event) event.
        /// </summary>
        OximeterSensorFault = 211,

        /// <summary>
        /// Oximeter power shutdown event.
        /// </summary>
        OximeterDeviceOff = 212,

        /// <summary>
        /// Oximeter power turned on.
        /// </summary>
        OximeterDeviceOn = 213,

        /// <summary>
        /// Oximeter battery low.
        /// </summary>
        OximeterBatteryLow = 214,

        /// <summary>
        /// Oximeter battery level below the low warning.
        /// </summary>
        OximeterBatteryCritical = 215,

        /// <summary>
        /// Etco2 devide disconnected
        /// </summary>
        Etco2DeviceOff = 216,

        /// <summary>
        /// Eto2 device connected
        /// </summary>
        Etco2DeviceOn = 217,

        /// <summary>
        /// Oximeter signal is unstable.
        /// </summary>
        OximeterUnstable = 218,

        /// <summary>
        /// Etco2 trap is full
        /// </summary>
        Etco2TrapFull = 224,

        /// <summary>
        /// Eto2 unable to sample because of occlusion
        /// </summary>
        Etco2Occlusion = 220,

        /// <summary>
        /// Etco2 battery low.
        /// </summary>
        Etco2BatteryLow = 226,

        /// <summary>
        /// Device link connected and disconnected.
        /// </summary>
        DeviceConnected = 230,

        DeviceDisconnected = 231,

        /// <summary>
        /// SPP device power on and off.
        /// </summary>
        SppDeviceOn = 240,

        SppDeviceOff = 241,

        /// <summary>
        /// Signal calibration started.
        /// </summary>
        CalibrationStarted = 500,

        /// <summary>
        /// Signal calibration ended.
        /// </summary>
        CalibrationEnded = 501,

        /// <summary>
        /// Impedance check start and end, and a measured impedance value.
        /// </summary>
        ImpedanceCheckStarted = 600,
        ImpedanceCheckEnded = 601,
        ImpedanceValue = 602,

        // Respiratory and oxygen events a device reports, 3xx. NotSet: a marker without an EventID.
        NotSet = -1,
        ApneaCentral = 300, ApneaObstructive = 301, ApneaMixed = 302,
        HypopneaCentral = 303, HypopneaObstructive = 304, HypopneaMixed = 305,
        RespiratoryEffortRelatedArousal = 306, Desaturation = 307, ArousalSpO2 = 308, SnoreAndStopCondition = 309,
        // Events flagged green or red when a device reports them, 7xx. Undefined: a marker without an EventID.
        Undefined = NotSet,
        EnterUnattachedWalk = 700, ExitUnattachedWalk = 701, CircuitCheck = 702, ExitDormLobby = 703, NightlyCleaning = 704, EnergyFromVisor = 705, ExitVisor = 706,
        Indigestion = 710, Leakage = 711, Malfunction = 712, Autofunction = 713, Lights_Other = 714, HousekeepingMove = 715, Constipation = 716, OutOfLobby = 717, DormLobbyRounding = 718,
        // The online recorder's event names: the battery level and a serial device's connect and disconnect are the events
        // above; low power, overheating and the impedance kill switches are new numbers.
        Battery = BatteryStatus, Connect = DeviceConnected, Disconnect = DeviceDisconnected,
        LowPower = 124, Overheat = 125, Impedance = 603
    }
}
