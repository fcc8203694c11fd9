/*
 * Asynchronous bookmark store that raises events when a bookmark is added or removed; Initialize,
 * Save, AddBookmark and RemoveBookmark return tasks for callers to await, and Bookmarks exposes
 * the current set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
    public delegate void BookmarkEventHandler(object sender, BookmarkArgs e);
    
    public interface IBookmarks
    {
        event BookmarkEventHandler BookmarkAdded;

        event BookmarkEventHandler BookmarkRemoved;

        Task Initialize();

        Task Save();

        IEnumerable<IBookmark> Bookmarks { get; }

        Task AddBookmark(IBookmark bookmark);

        Task RemoveBookmark(IBookmark bookmark);
    }
}
