/*
 * Event arguments carrying a single IBookmark, set once by the constructor and exposed read-only.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class BookmarkArgs : EventArgs
    {
        private IBookmark _bookmark;
        public IBookmark Bookmark
        {
            get { return _bookmark; }
        }

        public BookmarkArgs(IBookmark bookmark)
        {
            _bookmark = bookmark;
        }
    }
}
