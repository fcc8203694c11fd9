// Written from its callers: the bases of the Explorer-style file list (FileSystemListView, ExplorerListViewItem) and its
// system image list came with no part. From their callers: a details list view with Name, Type and Date modified columns,
// an item that fills those three sub items, and the shell's system image list (icon index of a path through shell32's
// SHGetFileInfo, handed to the list view with LVM_SETIMAGELIST). shell32/user32 are Windows libraries: under Mono these
// calls fail (no checks added).
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BraneRix.UI.Forms.Interop;

namespace BraneRix.UI.Forms
{
    public class BaseExplorerListView : ListView
    {
        public BaseExplorerListView()
        {
            View = View.Details;
            FullRowSelect = true;
            Columns.Add("Name", 200);
            Columns.Add("Type", 120);
            Columns.Add("Date modified", 140);
        }

        private bool _autoSizeLastColumn;

        public bool DisplayNameColumn { get => Columns[0].Width > 0; set => Columns[0].Width = value ? 200 : 0; }
        public bool DisplayTypeColumn { get => Columns[1].Width > 0; set => Columns[1].Width = value ? 120 : 0; }
        public bool DisplayDateColumn { get => Columns[2].Width > 0; set => Columns[2].Width = value ? 140 : 0; }

        /// <summary>When set, the last shown column takes the width the others leave.</summary>
        public bool AutoSizeLastColumn { get => _autoSizeLastColumn; set { _autoSizeLastColumn = value; SizeLastColumn(); } }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SizeLastColumn();
        }

        private void SizeLastColumn()
        {
            if (!_autoSizeLastColumn) return;
            ColumnHeader last = null;
            int others = 0;
            foreach (ColumnHeader column in Columns)
                if (column.Width > 0) { if (last != null) others += last.Width; last = column; }
            if (last != null) last.Width = Math.Max(60, ClientSize.Width - others);
        }
    }

    public class BaseExplorerListViewItem : ListViewItem
    {
        public BaseExplorerListViewItem(string name, string typeName) : base(new[] { name, typeName, string.Empty })
        {
        }

        public string SubItemName { get => SubItems[0].Text; set => SubItems[0].Text = value; }
        public string SubItemTypeName { get => SubItems[1].Text; set => SubItems[1].Text = value; }
        public string SubItemModifiedDate { get => SubItems[2].Text; set => SubItems[2].Text = value; }
    }

    /// <summary>The shell's image list of file icons (small or large), found through SHGetFileInfo.</summary>
    public class SystemImageList
    {
        public SystemImageList(SystemImageListSize size)
        {
            Size = size;
            var info = new Win32API.SHFILEINFO();
            Handle = Win32API.SHGetFileInfo(".txt", Win32API.FILE_ATTRIBUTE_NORMAL, out info, Marshal.SizeOf(info), Flags);
        }

        public SystemImageListSize Size { get; }

        /// <summary>The shell's image list handle.</summary>
        public IntPtr Handle { get; }

        private int Flags => Win32API.SHGFI_SYSICONINDEX | Win32API.SHGFI_USEFILEATTRIBUTES
                             | (Size == SystemImageListSize.SmallIcons ? Win32API.SHGFI_SMALLICON : Win32API.SHGFI_LARGEICON);

        /// <summary>The index of the path's icon in the list; forceLoadFromDisk reads the file itself, else its name and kind decide.</summary>
        public int IconIndex(string path, bool forceLoadFromDisk)
        {
            var info = new Win32API.SHFILEINFO();
            int attributes = System.IO.Directory.Exists(path) ? Win32API.FILE_ATTRIBUTE_DIRECTORY : Win32API.FILE_ATTRIBUTE_NORMAL;
            Win32API.SHGetFileInfo(path, attributes, out info, Marshal.SizeOf(info), forceLoadFromDisk ? Flags & ~Win32API.SHGFI_USEFILEATTRIBUTES : Flags);
            return info.iIcon;
        }

        /// <summary>The index of the path's icon, found by its name and kind.</summary>
        public int IconIndex(string path) => IconIndex(path, false);

        /// <summary>The icon at the index of the list.</summary>
        public System.Drawing.Icon Icon(int index) => System.Drawing.Icon.FromHandle(ImageList_GetIcon(Handle, index, 0));

        [DllImport("comctl32.dll")]
        private static extern IntPtr ImageList_GetIcon(IntPtr himl, int i, int flags);
    }

    public static class SystemImageListHelper
    {
        private const int LVM_SETIMAGELIST = 0x1000 + 3;
        private const int LVSIL_NORMAL = 0, LVSIL_SMALL = 1, LVSIL_STATE = 2;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>Hands the shell's image list to the list view (as its state images when forStateImages).</summary>
        public static void SetListViewImageList(ListView listView, SystemImageList list, bool forStateImages)
        {
            int which = forStateImages ? LVSIL_STATE : list.Size == SystemImageListSize.SmallIcons ? LVSIL_SMALL : LVSIL_NORMAL;
            SendMessage(listView.Handle, LVM_SETIMAGELIST, (IntPtr)which, list.Handle);
        }
    }
}
