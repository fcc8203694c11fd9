namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A predicate over AnalysisProtocolInfo that returns a bool for each protocol it is given.
    /// </summary>
    public delegate bool FindAnalysisProtocolDelegate(AnalysisProtocolInfo info);
}
