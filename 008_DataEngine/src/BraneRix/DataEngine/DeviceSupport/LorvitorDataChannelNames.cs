namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Written from its callers: LMConfiguration, which heads each limb-movement line with a side prefix and a
    /// channel name and finds the channel again by Contains). Values from ASDBConfiguration's LM line names: "LML"/"LMR"
    /// alone is the EMG line, "LML2", "LML9", "LML100" the three gravity lines.
    /// </summary>
    public static class LorvitorDataChannelNames
    {
        public const string LEFT_PREFIX = "LML";
        public const string RIGHT_PREFIX = "LMR";
        public const string LM_RR = "2";
        public const string LM_XACCEL = "9";
        public const string LM_YACCEL = "100";
        public const string LM_EMG = "";
    }
}
