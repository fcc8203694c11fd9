// Written from its caller: BookmarksConsolePlugin's task window. It lists the workspace's
// bookmarks (time and notes), follows their adding and removing, and a double click moves the workspace to a bookmark's time.
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Controls
{
    public class BookmarkSelectionControl : UserControl
    {
        private readonly IWorkspace _workspace;
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public BookmarkSelectionControl(IWorkspace workspace)
        {
            _workspace = workspace;
            _list.Columns.Add("Time", 140);
            _list.Columns.Add("Notes", 300);
            _list.DoubleClick += OnDoubleClick;
            Controls.Add(_list);
            // the recording's bookmarks (the workspace drops them when it closes)
            var bookmarks = _workspace.Bookmarks;
            if (bookmarks != null)
            {
                bookmarks.BookmarkAdded += OnBookmarksChanged;
                bookmarks.BookmarkRemoved += OnBookmarksChanged;
                Disposed += (s, e) =>
                {
                    bookmarks.BookmarkAdded -= OnBookmarksChanged;
                    bookmarks.BookmarkRemoved -= OnBookmarksChanged;
                };
            }
            Fill();
        }

        private void OnBookmarksChanged(object sender, BookmarkArgs e)
        {
            // the list is filled on the thread of the window that holds it, the workspace's dispatcher (its handle exists while
            // this one's may not: a bookmark streamed in while the control is made)
            if (_workspace.GetService(typeof(IDispatcher)) is IDispatcher dispatcher)
                dispatcher.BeginInvoke(new Action(Fill));
            else
                Fill();
        }

        private void Fill()
        {
            _list.Items.Clear();
            foreach (IBookmark bookmark in (_workspace.Bookmarks?.Bookmarks ?? Enumerable.Empty<IBookmark>()).OrderBy(b => b.Time))
                _list.Items.Add(new ListViewItem(new[] { bookmark.Time.ToString("G"), bookmark.Notes }) { Tag = bookmark });
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (_list.SelectedItems.Count == 1)
                _workspace.SetSyncTime(null, ((IBookmark)_list.SelectedItems[0].Tag).Time);
        }
    }
}
