namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The states of a detector, reported by IAnalysisEntry.Status; unlike the engine states, these
    /// begin at New.
    /// </summary>
    public enum DetectorStatus
    {
        New,
        Idle,
        Running,
        Finished,
        Failed
    }
}
