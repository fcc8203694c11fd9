namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Service that schedules IMarkerQuery objects for opening/closing and removes them when one is closed.
    /// </summary>
    public interface IMarkerQueries
    {
        /// <summary>
        /// Open returns a query, and each one should be given back through Close so it can be
        /// removed.
        /// </summary>
        bool Contains (ScoringKey key);

        IMarkerQuery Open (ScoringKey key);

        IMarkerQuery Open(IMarkerQuery query, MarkerType type);

        IMarkerQuery Open (IScoringGroup group);

        void Close(IMarkerQuery query);
    }
}
