/*
 * Shows the contents of one shell namespace folder at a time and moves between folders by
 * double-click, going up, going back, or jumping to the desktop, network places, the computer view
 * or a given path. Each navigation sets _parentListViewItem to the folder being shown and then
 * calls SetListViewItems, which pushes the previous location onto a history stack, refills the
 * rows through AddItem and raises CurrentPathChanged. GoBack pops that stack without pushing
 * again. Initialize must run before any navigation, because AddItem looks up icons in the small
 * system image list that Initialize creates.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Interop;

using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    // Simple but effective, multi purpose streamlined Windows Explorer style item collection
    [ToolboxItem(true)]
    public class FileSystemListView : BaseExplorerListView
    {
        private IContainer components;
        /// <summary>
        /// Holds the folder currently displayed, not its parent. A navigation must set it before
        /// GoUpAFolder or RefreshView is called, since both dereference it; CurrentPath returns an
        /// empty string while it is null.
        /// </summary>
        protected ExplorerListViewItem _parentListViewItem = null;
        private SystemImageList _smallImageList;
        private SystemImageList _largeImageList;
        private Lorvitor.ApplicationModel.IWorkspace _workspace;
        private ImageList _recordingsImageList;

        /// <summary>
        /// Path of the folder on screen, taken from the shell folder's Self item; it is empty until
        /// the first navigation, so that navigation pushes nothing onto the history.
        /// </summary>
        private string _currentFolderLocation = string.Empty;
        /// <summary>
        /// Earlier locations as strings, most recent on top; GoBack replays them through
        /// GoToFolder.
        /// </summary>
        private System.Collections.Generic.Stack<string> _historyStack = new System.Collections.Generic.Stack<string>();

        public event EventHandler CurrentPathChanged;

        public FileSystemListView()
        {
            InitializeComponent();

            DoubleClick += new EventHandler(FileSystemListView_DoubleClick);

            this.SetStyle(ControlStyles.ResizeRedraw, false);

            this.OwnerDraw = false;
        }

        public Lorvitor.ApplicationModel.IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void FileSystemListView_DoubleClick(object sender, EventArgs e)
        {
            // Only the first selected row is acted on, and rows that are not folders are ignored.
            Shell32.FolderItem folderItem = ((BraneRix.UI.Forms.ExplorerListViewItem)SelectedItems[0]).ShellFolderItem;
            if (folderItem.IsFolder)
            {
                Cursor.Current = Cursors.WaitCursor;
                // The clicked folder becomes the displayed folder before its contents load, so
                // CurrentPath already reflects it when CurrentPathChanged fires.
                _parentListViewItem = (ExplorerListViewItem)SelectedItems[0];
                Shell32.Folder wFolder = (Shell32.Folder)folderItem.GetFolder;
                SetListViewItems(folderItem, wFolder, true);
                Cursor.Current = Cursors.Default;
            }
        }

        public void GoUpAFolder()
        {
            Shell32.FolderItem folderItem = _parentListViewItem.ShellFolderItem;

            // At a bare server path such as \\server there is no backslash from index 3 on, so the
            // call returns and the view does not change.
            if (IsNetworkRoot(folderItem.Path)) return;

            if (folderItem.IsFolder || folderItem.IsFileSystem)
            {
                Cursor.Current = Cursors.WaitCursor;


                // When Parent is not a Folder2 the cast yields null, the cursor is restored and
                // the view stays where it is.
                Shell32.Folder2 parent = folderItem.Parent as Shell32.Folder2;
                if (parent == null)
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }
                Shell32.FolderItem parentItem = parent.Self;
                _parentListViewItem = new FolderListViewItem(parentItem);
                string path = parentItem.Name;
                string fullPath = parentItem.Path;

                // Going up is recorded in the history like any other navigation.
                SetListViewItems(parentItem, parent, true);
                Cursor.Current = Cursors.Default;
            }

        }

        public void GoBack()
        {
            if (_historyStack.Count > 0)
            {

                // Passing false keeps the popped location from being pushed straight back, so
                // repeated GoBack calls walk further back instead of alternating between two
                // folders.
                string path = _historyStack.Pop();
                GoToFolder(path, false);
            }
        }

        private void SetListViewItems(Shell32.FolderItem parentFolder, Shell32.Folder folder, bool addToHistory)
        {

            var directories = new System.Collections.Generic.List<Shell32.FolderItem>();
            var files = new System.Collections.Generic.List<Shell32.FolderItem>();

            this.Items.Clear();

            this.BeginUpdate();

            if (folder != null)
            {
                // The location being left is pushed only for navigations that record history;
                // RefreshView and GoBack pass false.
                if (addToHistory && !string.IsNullOrEmpty(_currentFolderLocation))
                {
                    _historyStack.Push(_currentFolderLocation);
                }

                _currentFolderLocation = ((Shell32.Folder2)folder).Self.Path;
            }

            if (folder.Title == "Desktop")
            {
                folder = new Shell32.Shell().NameSpace(Win32API.ShellFolder.Desktop) as Shell32.Folder;
            }

            // Add the subitems
            foreach (Shell32.FolderItem fi in folder.Items())
            {
                // An item passes only if it is a file-system object or a folder, is not browsable,
                // and is not named Control Panel; passing items are then split into folders and
                // files.
                if ((fi.IsFileSystem || fi.IsFolder) && !fi.IsBrowsable && fi.Name != "Control Panel")
                {
                    if (fi.IsFolder)
                        directories.Add(fi);
                    else
                        files.Add(fi);
                }
            }

            // Rows are created between BeginUpdate and EndUpdate, so the control repaints once
            // after the loop rather than for each row.
            foreach (Shell32.FolderItem folderItem in directories)
            {
                this.AddItem(folderItem);
            }

            this.EndUpdate();

            // Raised after EndUpdate, so handlers see both the new rows and the new
            // _currentFolderLocation.
            if (CurrentPathChanged != null)
            {
                CurrentPathChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Looks for a row for the folder's parent by scanning the grandparent's items for a name
        /// equal to the parent's title. When there is no grandparent, it falls back to the item in
        /// the desktop directory's parent whose name matches that directory's title. Returns null
        /// for Desktop, for a folder with no parent, or when no name matches.
        /// </summary>
        private ExplorerListViewItem CreateHistoryItem(Shell32.Folder folder)
        {
            if (folder.Title != "Desktop" && folder.ParentFolder != null)
            {
                // Best folder as would be expected
                if (folder.ParentFolder.ParentFolder != null)
                {
                    foreach (Shell32.FolderItem folderItem in folder.ParentFolder.ParentFolder.Items())
                    {
                        if (folderItem.Name == folder.ParentFolder.Title)
                            return this.CreateItem(folderItem);
                    }
                }
                else
                {
                    // Get parent directory for best match
                    Shell32.Folder desktopFolder = new Shell32.Shell().NameSpace(Win32API.ShellFolder.DesktopDirectory) as Shell32.Folder;
                    foreach (Shell32.FolderItem folderItem in desktopFolder.ParentFolder.Items())
                    {
                        if (folderItem.Name == desktopFolder.Title)
                            return this.CreateItem(folderItem);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Maps an item to a row type the same way AddItem does, but returns null for anything that
        /// is not a folder.
        /// </summary>
        private ExplorerListViewItem CreateItem(Shell32.FolderItem folderItem)
        {
            if (folderItem.IsFolder && !folderItem.IsFileSystem)
                return new SpecialFolderListViewItem(folderItem);
            else if (folderItem.IsFolder)
                return new FolderListViewItem(folderItem);
            return null;
        }

        private void AddItem(Shell32.FolderItem folderItem)
        {
            if (folderItem.IsFolder && !folderItem.IsFileSystem)
            {
                this.Items.Add(new SpecialFolderListViewItem(folderItem));
            }
            else if (folderItem.IsFolder)
            {
                this.Items.Add(new FolderListViewItem(folderItem));
            }
            else
            {
                this.Items.Add(new FileListViewItem(folderItem));
            }

            // The new row is always the last one in Items, so its icon index is set by position;
            // this reads _smallImageList, which Initialize creates.
            this.Items[this.Items.Count - 1].ImageIndex = _smallImageList.IconIndex(folderItem.Path, true);
        }

        public ExplorerListViewItem ParentItem
        {
            get { return _parentListViewItem; }
        }

        #region Overridden properties for hiding from designer form

        /// <summary>
        /// Hidden from the designer and from IntelliSense; Initialize attaches the real image lists
        /// through SystemImageListHelper.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Windows.Forms.ImageList SmallImageList
        {
            get { return base.SmallImageList; }
            set { base.SmallImageList = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Windows.Forms.ImageList LargeImageList
        {
            get { return base.LargeImageList; }
            set { base.LargeImageList = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Windows.Forms.ImageList StateImageList
        {
            get { return base.StateImageList; }
            set { base.StateImageList = value; }
        }

        #endregion

        #region Useful functionality

        [Browsable(false)]
        public int SelectedFileCount
        {
            get
            {
                // Builds the full file array on each read and returns only its length.
                return SelectedFileItems.Length;
            }
        }

        [Browsable(false)]
        public FileListViewItem[] SelectedFileItems
        {
            get
            {
                if (this.SelectedItems.Count == 0)
                {
                    return new FileListViewItem[0];
                }
                else
                {
                    // Two passes: the first counts file rows so the array can be sized exactly,
                    // and the second fills it in selection order. Every selected row is cast to
                    // ExplorerListViewItem, so the control must hold only such rows.
                    int fileItemCount = 0;

                    foreach (var selectedItem in SelectedItems)
                    {
                        if (((ExplorerListViewItem)selectedItem).ShellItemType == ShellItemType.File)
                            fileItemCount++;
                    }

                    FileListViewItem[] aSelectedFileItems = new FileListViewItem[fileItemCount];

                    int index = 0;

                    foreach (ExplorerListViewItem selectedItem in this.SelectedItems)
                    {
                        if (selectedItem.ShellItemType == ShellItemType.File)
                        {
                            aSelectedFileItems[index] = (FileListViewItem)selectedItem;
                            index++;
                        }
                    }
                    return aSelectedFileItems;
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates the small and large system image lists and attaches both to the control. It must
        /// run before navigation, since AddItem reads icon indexes from the small list.
        /// </summary>
        public void Initialize()
        {
            _smallImageList = new SystemImageList(SystemImageListSize.SmallIcons);
            _largeImageList = new SystemImageList(SystemImageListSize.LargeIcons);
            SystemImageListHelper.SetListViewImageList(this, _smallImageList, false);
            SystemImageListHelper.SetListViewImageList(this, _largeImageList, false);
        }

        public void GoToDesktop()
        {
            var shell = new Shell32.Shell();
            Shell32.Folder folder = shell.NameSpace(Win32API.ShellFolder.Desktop) as Shell32.Folder;
            Shell32.Folder desktopFolder = shell.NameSpace(Win32API.ShellFolder.DesktopDirectory) as Shell32.Folder;
            // While the Desktop namespace is listed, the displayed-folder item is the entry in the
            // desktop directory's parent whose name equals that directory's title. If none
            // matches, _parentListViewItem keeps its earlier value.
            foreach (Shell32.FolderItem item in desktopFolder.ParentFolder.Items())
            {
                if (item.Name == desktopFolder.Title)
                {
                    _parentListViewItem = new FolderListViewItem(item);
                    break;
                }
            }

            SetListViewItems(null, folder, true);
        }

        public void GoToMyNetworkPlaces()
        {
            var shell = new Shell32.Shell();
            Shell32.Folder2 folder = shell.NameSpace(Win32API.ShellFolder.MyNetworkPlaces) as Shell32.Folder2;
            _parentListViewItem = new FolderListViewItem(folder.Self);
            SetListViewItems(null, folder, true);
        }

        public void GotoComputer()
        {
            // A path starting with :: skips the Directory.Exists check in GoToFolder and goes
            // straight to the shell.
            GoToFolder("::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");
        }

        public void GoToFolder(string path)
        {
            GoToFolder(path, true);
        }

        private void GoToFolder(string path, bool addToHistory)
        {
            // A path that is not a UNC path and is empty, or is neither a :: shell path nor an
            // existing directory, falls back to the computer view, which records history itself.
            // For example, a missing C:\nowhere lands there, while \\server\share goes on to the
            // shell even if it cannot be reached.
            if (!IsNetworkPath(path) && (string.IsNullOrEmpty(path) || (!path.StartsWith("::") && !Directory.Exists(path))))
            {
                GotoComputer();
                return;
            }

            Shell32.Shell shell = new Shell32.Shell();
            // Forward slashes become backslashes before the path is handed to the shell namespace.
            path = path.Replace('/', '\\');
            Shell32.Folder2 folder = shell.NameSpace(path) as Shell32.Folder2;

            // If the shell cannot resolve the path, nothing changes: there is no history entry and
            // the rows are not cleared.
            if (folder != null)
            {
                _parentListViewItem = new FolderListViewItem(folder.Self);
                SetListViewItems(folder.Self, folder, addToHistory);
            }
        }

        private bool IsNetworkPath(string path)
        {
            return !string.IsNullOrEmpty(path) && path.StartsWith(@"\\");
        }

        // \\computer - no good
        // \\203.0.113.10\d$ - good
        private bool IsNetworkRoot(string path)
        {
            // Example: \\server has no backslash at index 3 or later, so it counts as a root;
            // \\server\share has one after the server name, so it does not.
            return IsNetworkPath(path) && path.IndexOf("\\", 3) < 0;
        }

        public string CurrentPath
        {
            get
            {
                if (_parentListViewItem != null)
                {
                    // File-system folders report their full path, while other shell folders report
                    // their display name instead.
                    if (_parentListViewItem.ShellFolderItem.IsFileSystem && _parentListViewItem.ShellFolderItem.IsFolder)
                    {
                        return _parentListViewItem.ShellFolderItem.Path;
                    }
                    else
                    {
                        return _parentListViewItem.ShellFolderItem.Name;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public void RefreshView()
        {
            Shell32.FolderItem parentFolder = _parentListViewItem.ShellFolderItem;
            Shell32.Folder folder = parentFolder.GetFolder as Shell32.Folder;
            // Passing false keeps a refresh out of the history.
            SetListViewItems(parentFolder, folder, false);
        }

        #region Designer code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneRix.UI.Forms.FileSystemListView));
            this._recordingsImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // _recordingsImageList
            // 
            this._recordingsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_recordingsImageList.ImageStream")));
            this._recordingsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this._recordingsImageList.Images.SetKeyName(0, "Signals.png");
            // 
            // FileSystemListView
            // 
            this.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.OnDrawColumnHeader);
            this.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.OnDrawItem);
            this.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.OnDrawSubItem);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// With OwnerDraw set to false in the constructor these draw handlers are not raised. If it
        /// is turned on, each one hands drawing back to the default renderer whatever the row's Tag
        /// holds.
        /// </summary>
        private void OnDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void OnDrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.Item.Tag is IScanResult)
            {
                e.DrawDefault = true;
                return;
            }

            e.DrawDefault = true;
        }

        private void OnDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.Item.Tag is IScanResult)
            {
                e.DrawDefault = true;
                return;
            }

            e.DrawDefault = true;
        }

        #endregion
    }
}
