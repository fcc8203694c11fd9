/*
 * Something that can add a bookmark with a description, asynchronously.
 */
using System.Threading.Tasks;

namespace Lorvitor.ApplicationModel
{
	public interface IBookmarkable
	{
		Task AddBookmark(string description);
	}
}
