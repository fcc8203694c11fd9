/*
 * Contract for a named source of bookmarks, identified by a Guid, that can create a bookmark, say
 * whether it has one, jump to one and set its image.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IBookmarkProvider
    {
        string ProviderName { get; }
        string Guid { get; }

        bool HasBookmark(IBookmark bookmark);

        void JumpToBookmark(IBookmark bookmark);
        void SetBookmarkImage(IBookmark bookmark, System.Drawing.Image image);
        IBookmark CreateBookmark();
    }
}
