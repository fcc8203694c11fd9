namespace BraneRix.Statistics
{
    /// <summary>
    /// How MarkerStatistics searches: every marker found, or touching markers merged into one
    /// (written from MarkerStatistics, its caller).
    /// </summary>
    internal enum ResultMode
    {
        AllFound,
        OnlyFirst
    }
}
