namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The states of an analysis run, exposed through IAnalysis.Status.
    /// </summary>
    public enum AnalysisEngineStatus
    {
        Idle,
        Running,
        Finished,
        Failed
    }
}
