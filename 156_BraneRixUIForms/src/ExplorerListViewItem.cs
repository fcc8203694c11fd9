/*
 * Wraps a shell folder item as a list view row, filling the name, type and modified-date cells and
 * classifying it once, at construction, as a special folder, a file-system folder or a file. The
 * three subclasses add only typed access to the wrapped item: a DirectoryInfo or FileInfo built
 * from its path, or the raw path and name for special folders. The list view reads ShellItemType
 * to pick file rows out of a selection, and reads ShellFolderItem to navigate into folders.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    // Abstract base class for FileListViewItem and FolderListViewItem
    public abstract class ExplorerListViewItem : BaseExplorerListViewItem
    {
        /// <summary>
        /// Set only in the constructor; the list view compares it with ShellItemType.File to decide
        /// which selected rows count as files.
        /// </summary>
        private ShellItemType _itemType;
        private Shell32.FolderItem _folderItem;

        protected internal ExplorerListViewItem(Shell32.FolderItem folderItem)
            : base(folderItem.Name, folderItem.Type)
        {
            _folderItem = folderItem;
            this.SubItemName = folderItem.Name;
            this.SubItemTypeName = folderItem.Type;
            this.SubItemModifiedDate = string.Empty;

            // Folders outside the file system never get a modified date, so their date cell stays
            // empty.
            if (folderItem.IsFolder && !folderItem.IsFileSystem)
            {
                _itemType = ShellItemType.SpecialFolder;
            }
            else if (folderItem.IsFolder && folderItem.IsFileSystem)
            {
                try
                {
                    // Reading ModifyDate can throw for some items, so failures are swallowed and
                    // the cell stays empty; for folders, a date with a year of 1950 or earlier is
                    // also left blank.
                    if (folderItem.ModifyDate.Year > 1950)
                        SubItemModifiedDate = folderItem.ModifyDate.ToShortDateString() + " " + folderItem.ModifyDate.ToLongTimeString();
                }
                catch { }
                _itemType = ShellItemType.FileSystemFolder;
            }
            else
            {
                try
                {
                    // For files only a year of exactly 1899 is suppressed, so a date in 1900 would
                    // still be shown.
                    if (folderItem.ModifyDate.Year != 1899)
                        SubItemModifiedDate = folderItem.ModifyDate.ToShortDateString() + " " + folderItem.ModifyDate.ToLongTimeString();
                }
                catch { }
                _itemType = ShellItemType.File;
            }
        }

        public ShellItemType ShellItemType
        {
            get { return _itemType; }
        }

        protected internal Shell32.FolderItem ShellFolderItem
        {
            get { return _folderItem; }
        }
    }

    // Represents a directory
    public class FolderListViewItem : ExplorerListViewItem
    {
        protected internal FolderListViewItem(Shell32.FolderItem folderItem)
            : base(folderItem)
        {
        }

        public DirectoryInfo DirectoryInfo
        {
            // A new DirectoryInfo is built on each read from the shell item's current path.
            get { return new DirectoryInfo(ShellFolderItem.Path); }
        }
    }

    public class SpecialFolderListViewItem : ExplorerListViewItem
    {
        protected internal SpecialFolderListViewItem(Shell32.FolderItem folderItem)
            : base(folderItem)
        {
        }

        public string InternalPath
        {
            get { return ShellFolderItem.Path; }
        }

        public string InternalName
        {
            get { return ShellFolderItem.Name; }
        }
    }

    // Represents a file
    public class FileListViewItem : ExplorerListViewItem
    {
        protected internal FileListViewItem(Shell32.FolderItem folderItem)
            : base(folderItem)
        {
        }

        public FileInfo FileInfo
        {
            get { return new FileInfo(ShellFolderItem.Path); }
        }
    }
}
