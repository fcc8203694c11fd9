/*
 * Keeps a local bookmark list in step with a recording server connection. Change notifications
 * from the connection trigger a fetch of pending items, and each item is applied as an edit, an
 * add or a removal. Local AddBookmark and RemoveBookmark call the server first and change the list
 * only after that call completes. Save pushes only bookmarks whose Edited flag is set. Initialize
 * starts the connection's bookmark stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using OneOf;
using OneOf.Types;

namespace Lorvitor.RecordingServerCore.Model.Bookmark
{
    public class LorvitorCloudBookmarks : IBookmarks
    {
        private readonly RecordingServerConnection _connection;
        private readonly List<IBookmark> _bookmarks;

        public event BookmarkEventHandler BookmarkAdded;
        public event BookmarkEventHandler BookmarkRemoved;

        public LorvitorCloudBookmarks(RecordingServerConnection connection)
        {
            _bookmarks = new List<IBookmark>();
            _connection = connection;
            // The subscription is made at construction, so notifications are handled as soon as
            // the connection raises them.
            _connection.BookmarksChanged += ConnectionOnBookmarksChanged;
        }

        public async Task Initialize()
        {
            await _connection.InitializeBookmarksStream();
        }

        /// <summary>
        /// Each notification fetches the whole pending batch and applies the items in the order
        /// returned.
        /// </summary>
        private async void ConnectionOnBookmarksChanged(object sender, EventArgs e)
        {
            IEnumerable<OneOf<LorvitorCloudBookmark, BookmarkDeleted, None>> list;
            try
            {
                list = await _connection.GetPendingBookmarks();
            }
            catch (Exception)
            {
                // Not rethrown: nothing above an async void handler can observe it.
                return;
            }
            foreach (OneOf<LorvitorCloudBookmark, BookmarkDeleted, None> item in list)
            {
                ProcessBookmarkData(item);
            }
        }

        private void ProcessBookmarkData(OneOf<LorvitorCloudBookmark, BookmarkDeleted, None> bookmarkData)
        {
            // Lookups by Guid run on a snapshot of the list taken before the item is applied.
            var bookmarksCopy = _bookmarks.ToList();

            bookmarkData.Switch(
                bookmark =>
                {
                    IBookmark existingBookmark = bookmarksCopy.FirstOrDefault(l => l.Guid == bookmark.Guid);

                    // Edit existing
                    if (existingBookmark != null)
                    {
                        // These setters set Edited when a value differs, so a change that arrives
                        // from the server is also included in the next Save.
                        existingBookmark.InReports = bookmark.InReports;
                        existingBookmark.Notes = bookmark.Notes;
                    }
                    else
                    {
                        // An unknown Guid is treated as a new bookmark and raises BookmarkAdded.
                        InternalAdd(bookmark);
                    }
                },
                deleted =>
                {
                    IBookmark existingBookmark = bookmarksCopy.FirstOrDefault(l => l.Guid == deleted.Guid);

                    // Remove
                    if (existingBookmark != null)
                    {
                        // A deletion for a Guid not held locally is ignored.
                        InternalRemove(existingBookmark);
                    }
                },
                none => { });      
        }

        public async Task Save()
        {
            // ToList snapshots the edited bookmarks before the awaits, so list changes during the
            // uploads do not break the enumeration.
            foreach (IBookmark bookmark in _bookmarks.Where(l => l.Edited).ToList())
            {
                await _connection.UpdateBookMark(bookmark);
            }
        }

        /// <summary>
        /// Returns an array copy, so callers cannot change the internal list.
        /// </summary>
        public IEnumerable<IBookmark> Bookmarks => _bookmarks.ToArray();

        public async Task AddBookmark(IBookmark bookmark)
        {
            // If the upload throws, the bookmark is not added locally and no event fires.
            await _connection.UploadBookmark(bookmark);
            InternalAdd(bookmark);
        }

        public async Task RemoveBookmark(IBookmark bookmark)
        {
            await _connection.DeleteBookmark(bookmark);
            InternalRemove(bookmark);
        }

        private void InternalAdd(IBookmark bookmark)
        {
            _bookmarks.Add(bookmark);
            // The event fires after the list is updated, so handlers already see the new state.
            BookmarkAdded?.Invoke(this, new BookmarkArgs(bookmark));
        }

        private void InternalRemove(IBookmark bookmark)
        {
            _bookmarks.Remove(bookmark);
            BookmarkRemoved?.Invoke(this, new BookmarkArgs(bookmark));
        }
    }
}
