namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Written from its caller SpO2Configuration: the oximetry signal-type names it parses, named as the
    /// new API's SignalTypes names them (Saturation, SaturationBB, Pulse under the "Probe" location; Pleth).
    /// </summary>
    public static class SignalTypeList
    {
        public const string OXIMETRY_CATEGORY = "Probe";
        public const string SpO2_AMP = "SpO2.Averaged";
        public const string SpO2_BB_AMP = "SpO2.BeatBeat";
        public const string PULSE_BPM = "Pulse.Averaged";
        public const string PLETHYSMOGRAPH = "Pleth";
    }
}
