using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Arguments returned in bookmark manager event handlers.
    /// </summary>
    public class BookmarkArgs : EventArgs
    {
        private IBookmark _bookmark;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bookmark">Bookmark Object.</param>
        public BookmarkArgs(IBookmark bookmark)
        {
            // Stored as given, so a null bookmark reaches handlers as null.
            _bookmark = bookmark;
        }

        /// <summary>
        /// Gets a reference to the newly added bookmark.
        /// </summary>
        public IBookmark Bookmark
        {
            get
            {
                return _bookmark;
            }
        }
    }
}
