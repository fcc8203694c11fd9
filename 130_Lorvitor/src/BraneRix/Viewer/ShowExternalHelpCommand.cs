/*
 * Lists the files of the external help folder in a menu item's drop-down, each with its small
 * shell icon. The list ends with a separator and an item that opens the folder. The constructor
 * reads the file list once. Each opening of the drop-down rebuilds the items from that list,
 * showing a "no items" entry when it is empty. A click opens whatever path is stored in the
 * clicked item's tag.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
	public class ShowExternalHelpCommand : MenuCommand
	{
		private ToolStripMenuItem _noItemsMenuItem;
		private List<ToolStripMenuItem> _subItems = new List<ToolStripMenuItem>();
		private ToolStripSeparator _seperator = new ToolStripSeparator();
		private ToolStripMenuItem _openFolderItem;

		public ShowExternalHelpCommand(IWorkspace workspace, ToolStripMenuItem item):base(item)
		{
			Enabled = true;	
			
			_noItemsMenuItem = new ToolStripMenuItem(CommonStrings.Strings.NoItems);			

			_openFolderItem = new ToolStripMenuItem(CommonStrings.Strings.OpenDocumentsFolder);
			// The folder item's tag is the help folder path itself, so the click handler opens the
			// folder like any file.
			_openFolderItem.Tag = PathInfo.ExternalHelpPath;
			_openFolderItem.Image = BraneRix.Viewer.Properties.Resources.File_and_Folder_2_16_n_p;

			item.DropDownItems.Add(_noItemsMenuItem);

			item.DoubleClickEnabled = false;
			item.DropDownOpening += new EventHandler(item_DropDownOpening);
			item.DropDownItemClicked += new ToolStripItemClickedEventHandler(item_DropDownItemClicked);

		    SystemImageList imageList = new SystemImageList(SystemImageListSize.SmallIcons);
				
		    // Directory.GetFiles returns only the files directly in the folder, not those in
		    // subfolders.
		    string[] items = Directory.GetFiles(PathInfo.ExternalHelpPath);
			foreach (string maybedoc in items)
			{
				// A file whose icon lookup or bitmap conversion throws is skipped and never
				// appears in the menu.
				try
				{
					int index = imageList.IconIndex(maybedoc);
					Icon icon = imageList.Icon(index);

					lock (_subItems)
					{
						_subItems.Add(new ToolStripMenuItem(Path.GetFileName(maybedoc), icon.ToBitmap()) { Tag = maybedoc });
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Items without a string tag, such as "no items" and the separator, do nothing when
		/// clicked.
		/// </summary>
		void item_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			string filename = e.ClickedItem.Tag as string;
			if(!string.IsNullOrEmpty(filename))
			{
				Lorvitor.SystemUtilities.FileSystemUtils.OpenFile(filename);
			}
		}

		void item_DropDownOpening(object sender, EventArgs e)
		{
			// Clearing first lets the same item objects be added again on every opening.
			_menuItem.DropDownItems.Clear();
			
			lock (_subItems)
			{
				if (_subItems.Count > 0)
				{
                    _menuItem.DropDownItems.AddRange(_subItems.OfType<ToolStripItem>().ToArray());
				}
				else
				{
					_menuItem.DropDownItems.Add(_noItemsMenuItem);
				}
			}
			_menuItem.DropDownItems.Add(_seperator);
			_menuItem.DropDownItems.Add(_openFolderItem);
		}

		/// <summary>
		/// All work happens in the drop-down events, so Execute only returns a completed task.
		/// </summary>
		protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
		{
			return System.Threading.Tasks.Task.CompletedTask;
		}
	}
}
