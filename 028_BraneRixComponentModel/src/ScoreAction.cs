namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Tells whether a scored marker was added or removed.
    /// </summary>
    public enum ScoreAction
    {
        Added,
        Removed,
        None // 026's "no action" for plain finds (added after Removed, values unchanged)
    }
}
