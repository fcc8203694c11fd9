/*
 * Event payload carrying a bookmark, and a message naming a deleted bookmark by its Guid string.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class BookmarkArgs : EventArgs
    {
        public BookmarkArgs(IBookmark bookmark)
        {
            Bookmark = bookmark;
        }

        public IBookmark Bookmark { get; }
    }

    public class BookmarkDeleted
    {
        public string Guid { get; set; }
    }
}
