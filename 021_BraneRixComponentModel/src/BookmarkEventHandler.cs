/*
 * Standard sender-and-arguments event signature whose arguments carry the affected IBookmark.
 */
namespace BraneRix.ComponentModel
{
    public delegate void BookmarkEventHandler(object sender, BookmarkArgs e);
}
