/*
 * Numeric device event codes grouped by hundreds: 1xx for recorder and display state, 2xx for
 * sensor, oximeter, Etco2 and connection events, 5xx for calibration and 6xx for impedance checks.
 */
namespace BraneRix.ComponentModel
{
    public enum DeviceEventType
    {
        Log = 100,
        Button = 101,
        StreamingStarted = 108,
        StreamingStopped = 109,
        ManualStart = 110,
        AutoStart = 111,
        DeviceRestart = 112,
        RecordingStarted = 114,
        /// <summary>
        /// It is numbered below RecordingStarted although it is declared after it. Only the
        /// explicit values identify the codes, so the order of declaration has no meaning.
        /// </summary>
        RecordingStopped = 113,
        ManualStop = 115,
        AutoStop = 116,
        BatteryStop = 117,
        LowDiskspaceStop = 118,
        BatteryStatus = 119,
        DisplayTurnedOn = 120,
        DisplayTurnedOff = 121,
        ScheduledRecordingDuration = 122,
        ThoraxOff = 200,
        ThoraxOn = 201,
        AbdomenOff = 202,
        AbdomenOn = 203,
        OximeterProbeNotOnFinger = 210,
        OximeterSensorFault = 211,
        OximeterDeviceOff = 212,
        OximeterDeviceOn = 213,
        OximeterBatteryLow = 214,
        OximeterBatteryCritical = 215,
        Etco2DeviceOff = 216,
        Etco2DeviceOn = 217,
        /// <summary>
        /// The Etco2 codes are not contiguous (216, 217, 220, 224, 226), so a range check over this
        /// group takes in values that have no name.
        /// </summary>
        Etco2TrapFull = 224,
        Etco2Occlusion = 220,
        Etco2BatteryLow = 226,
        DeviceConnected = 230,
        DeviceDisconnected = 231,
        CalibrationStarted = 500,
        CalibrationEnded = 501,
        ImpedanceCheckStarted = 600,
        ImpedanceCheckEnded = 601,
        ImpedanceValue = 602,
        /// <summary>
        /// Zero is also the default value of any DeviceEventType field that was never set.
        /// </summary>
        Special = 0
    }
}
