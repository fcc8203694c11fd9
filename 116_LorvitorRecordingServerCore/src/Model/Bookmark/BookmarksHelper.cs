using System;
using System.Threading.Tasks;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Bookmarks;
using Lorvitor.ComponentModel;
using OneOf;
using OneOf.Types;

namespace Lorvitor.RecordingServerCore.Model.Bookmark
{
    public static class BookmarksHelper
    {
        /// <summary>
        /// A null input gives None, a deleted flag gives BookmarkDeleted with only the id, and
        /// anything else is converted in full.
        /// </summary>
        public static async Task<OneOf<LorvitorCloudBookmark, BookmarkDeleted, None>> ProcessIncoming(Contracts.Rpc.Integration.Dalbevik.Bookmarks.Bookmark incomingBookmark)
        {
            if (incomingBookmark == null)
                return new None();

            if (incomingBookmark.IsDeleted)
            {
                return new BookmarkDeleted
                {
                    Guid = incomingBookmark.BookmarkId
                };
            }

            return await incomingBookmark.ToDomain();
        }
    }
}
