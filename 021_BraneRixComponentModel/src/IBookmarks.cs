namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Bookmark manager interface. Should be obtained in the workspace
    /// instance.
    /// </summary>
    public interface IBookmarks
    {
        /// <summary>
        /// Raised after the bookmark list changes.
        /// </summary>
        event BookmarkEventHandler BookmarkAdded;
        event BookmarkEventHandler BookmarkRemoved;

        IBookmark[] Bookmarks { get; }

        /// <summary>
        /// Returns the bookmark that was stored.
        /// </summary>
        IBookmark AddBookmark(IBookmark bookmark);
        /// <summary>
        /// Returns whether a bookmark was removed.
        /// </summary>
        bool RemoveBookmark(IBookmark bookmark);
        System.Drawing.Image GetImage(IBookmark bookmark);
    }
}
