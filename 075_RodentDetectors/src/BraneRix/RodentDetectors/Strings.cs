namespace BraneRix.RodentDetectors
{
    /// <summary>
    /// Written from its callers: the texts the tuning sheet asks for, each its name as its text (the
    /// progress its format's argument).
    /// </summary>
    internal static class Strings
    {
        public static string MS5_DETECTOR_NAME { get { return "MS5_DETECTOR_NAME"; } }
        public static string MS5_DETECTOR_ANALYZING { get { return "MS5_DETECTOR_ANALYZING {0}"; } }
        public static string MS5_DETECTOR_EDITING { get { return "MS5_DETECTOR_EDITING "; } }
        public static string DETECTOR_MS5_EDIT_UNASSIGNED { get { return "DETECTOR_MS5_EDIT_UNASSIGNED"; } }
        public static string MS5_CHANNEL_EMG { get { return "MS5_CHANNEL_EMG"; } }
        public static string MS5_CHANNEL_EOGHIQ { get { return "MS5_CHANNEL_EOGHIQ"; } }
        public static string MS5_CHANNEL_EOGLOW { get { return "MS5_CHANNEL_EOGLOW"; } }
        public static string MS5_CHANNEL_EEGPARIETAL { get { return "MS5_CHANNEL_EEGPARIETAL"; } }
    }
}
