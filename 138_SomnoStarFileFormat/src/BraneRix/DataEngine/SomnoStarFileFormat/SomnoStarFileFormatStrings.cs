namespace BraneRix.DataEngine.SomnoStarFileFormat
{
    /// <summary>
    /// Written from its callers: the part's string resource of INI section and key names,
    /// in the plainest working form, each text its own name. The display-montage keys that the loader formats with a
    /// slot number (Output, ChannelLabel, LeftLevel_d, RightLevel_d, Track) hold no slot placeholder, so every slot reads
    /// the same key.
    /// </summary>
    internal static class SomnoStarFileFormatStrings
    {
        internal const string Alias = "Alias";
        internal const string BiTemporal = "BiTemporal";
        internal const string ByInGround = "ByInGround";
        internal const string ByMode = "ByMode";
        internal const string ChannelLabel = "ChannelLabel";
        internal const string DisplayFilter = "DisplayFilter";
        internal const string DisplayOrder = "DisplayOrder";
        internal const string ElectrodeCount = "ElectrodeCount";
        internal const string ElectrodeLabels = "ElectrodeLabels";
        internal const string Electrodes = "Electrodes";
        internal const string General = "General";
        internal const string LED_Type = "LED_Type";
        internal const string Label_001 = "Label_001";
        internal const string Led = "Led";
        internal const string LeftHistogram = "LeftHistogram";
        internal const string LeftLevel_d = "LeftLevel_d";
        internal const string Montage = "Montage";
        internal const string Name = "Name";
        internal const string Output = "Output";
        internal const string Reaname = "Reaname";
        internal const string RecordSignalType = "RecordSignalType";
        internal const string RecordingSampleFrequency = "RecordingSampleFrequency";
        internal const string RightHistogram = "RightHistogram";
        internal const string RightLevel_d = "RightLevel_d";
        internal const string Sample_Rate = "Sample_Rate";
        internal const string ScaleHistory = "ScaleHistory";
        internal const string SequenceNumber = "SequenceNumber";
        internal const string TechType = "TechType";
        internal const string Technician = "Technician";
        internal const string Track = "Track";
        internal const string TrackVisibility = "TrackVisibility";
        internal const string TypeValue = "TypeValue";
        internal const string Unit_Type = "Unit_Type";
        internal const string Value = "Value";
        internal const string Value_001 = "Value_001";
        internal const string Variable = "Variable";
    }
}
