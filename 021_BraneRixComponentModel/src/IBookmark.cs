using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Bookmarks are pointers to final data entities in time.
    /// They have a note and a time. Can be added via the 
    /// IWorkspace.Bookmarks interface.
    /// </summary>
	public interface IBookmark
    {
        /// <summary>
        /// Identity of the bookmark; it cannot be set.
        /// </summary>
        string Guid { get; }
        bool InReports { get; set; }
        string Notes { get; set; }
        DateTime Time { get; set; }
        /// <summary>
        /// ID of the sheet the bookmark points into.
        /// </summary>
        string SheetID { get; set; }
    }
}
