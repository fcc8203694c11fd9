namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A view of one detector in a run: its plugin info, status, message and progress.
    /// </summary>
    public interface IAnalysisEntry
    {
        IDetectorPlugin Info { get; }
        DetectorStatus Status { get; }
        string Message { get; }
        double Progress { get; }
    }
}
