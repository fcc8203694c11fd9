namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Contract for a named list of detectors. Info identifies the protocol and DetectorEntries
    /// holds the settings for each detector. Detectors are added by plugin or by ID with a settings
    /// string, and removed by plugin, index or ID.
    /// </summary>
    public interface IAnalysisProtocol
    {
        AnalysisProtocolInfo Info { get; }

        string Description { get; set; }
        string Keywords { get; set; }
        string Category { get; set; }
        bool AllowDetectorFailures { get; set; }

        IAnalysisProtocolEntry[] DetectorEntries { get; }

        IAnalysisProtocolEntry FindEntry(string id);
        void AddDetector(IDetectorPlugin info);
        void AddDetector(string id, string settings);
        bool RemoveDetector(IDetectorPlugin info);
        bool RemoveDetector(int index);
        bool RemoveDetector(string id);
        bool IsGlobal { get; set; }
    }
}
