namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Use this interface in sheets that wish to snapshot their contents into a report
    /// or some other sheet.
    /// </summary>
    public interface IBookmarable
    {
        /// <summary>
        /// Snapshots the sheet under the given description.
        /// </summary>
        void AddBookmark(string description);
    }
}
