/*
 * Bookmark persistence: saving one bookmark and reading all are asynchronous, while batch saving
 * and removal run synchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public interface IBookmarksDataWrapper
    {
        Task SaveBookmark(IBookmark bookmark);
		void SaveBookmarks(IEnumerable<IBookmark> bookmarks);
		Task<IEnumerable<IBookmark>> GetBookmarks();
		void RemoveBookmark(IBookmark bookmark);
	}
}
