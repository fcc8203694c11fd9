namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Delegate called with a marker that is being scored.
    /// </summary>
    public delegate void ScoringDelegate(Marker marker);
}
