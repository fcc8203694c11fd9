namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for query for read only marker info.
    /// </summary>
    public interface IFinder
    {
        /// <summary>
        /// Finds event markers matching given criteria. If the query supports caching, the markers newer than the cache data are
        /// NOT searched as only the cached result is returned. You can invalidate your cache by calling <see cref="IMarkerQuery.Clear"/> method.
        /// </summary>
        /// <param name="period">Period to search.</param>
        /// <param name="relation">Relation between the markers and the period.</param>
        /// <param name="expression">Expression to match.</param>
        /// <returns>A result set containing matching markers in chronological order.</returns>
        IFindResult Find(Period period, Period.Relation relation, Expression expression);
    }
}
