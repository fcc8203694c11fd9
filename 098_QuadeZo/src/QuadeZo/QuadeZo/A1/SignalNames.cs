// The channel and file names the A1 download device asks for, written from its use.
namespace QuadeZo.QuadeZo.A1
{
    /// <summary>
    /// The string values, not the member names, are what gets asked for: NasalPressure and
    /// MaskPressure carry PressureAC and PressureDC, so renaming a member leaves the requested name
    /// as it is.
    /// </summary>
    public static class SignalNames
    {
        public const string Audio = "Audio";
        public const string NasalPressure = "PressureAC";
        public const string MaskPressure = "PressureDC";
        /// <summary>
        /// Unlike its neighbours, this value is a file name with an extension, not a channel or
        /// setting name.
        /// </summary>
        public const string Config = "CONFIG.TXT";
        public const string DeviceDate = "DeviceDate";
        public const string DeviceTime = "DeviceTime";
        public const string DeviceBattery = "DeviceBattery";
        public const string DeviceBatteryPower = "DeviceBatteryPower";
        public const string DeviceMemory = "DeviceMemory";
        public const string DevicePowerState = "DevicePowerState";
        public const string BiLevelSetting = "BiLevelSetting";
        public const string BiLevelMaxIPAP = "BiLevelMaxIPAP";
        public const string BiLevelMinIPAP = "BiLevelMinIPAP";
        public const string BiLevelMinEPAP = "BiLevelMinEPAP";
        public const string RampStartPressure = "RampStartPressure";
        public const string RampTime = "RampTime";
        public const string BiLevelS = "BiLevelS";
        public const string IPAPMax = "IPAPMax";
    }

    /// <summary>
    /// Holds one battery kind as a plain string constant, in the same style as the signal names
    /// above.
    /// </summary>
    public static class BatteryType
    {
        public const string TenHourBattery = "TenHourBattery";
    }
}
