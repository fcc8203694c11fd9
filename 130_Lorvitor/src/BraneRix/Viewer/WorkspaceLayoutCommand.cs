/*
 * Builds the workspace-layout section of a tab panel's new-tab button drop-down each time that
 * menu opens, and takes it away again when the menu closes. The constructor creates five reusable
 * command items and subscribes to the drop-down's opening and closed events. Opening fills
 * _workspacelayoutItems with one entry per perspective plus the commands and appends them to the
 * drop-down; closing removes exactly those entries. Clicks go to handlers that change the
 * perspective store and call SetWorkspacePerspective on the current workspace. UpdateUI records in
 * _enabled whether a workspace is loaded, and the opening handler applies that flag to every
 * drop-down item.
 */
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.Viewer.Docking;
using BraneRix.Viewer.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
	public class WorkspaceLayoutCommand : Command
	{
		public WorkspaceLayoutCommand(TabPanel panel)
		{
			_panel = panel;
			// The two handlers are a pair: whatever the opening handler appends is removed by the
			// closing handler, so the layout entries exist only while the menu is shown.
			_panel.NewTabButton.HitMenuItem.DropDownOpening += OnMenuDropDownOpening;
			_panel.NewTabButton.HitMenuItem.DropDownClosed += OnMenuDropDownClosing;

			// These command items are built once and reused on every opening; each time they are
			// re-added under whichever perspective entry is active.
			_renameActivePerspectiveCommand = new ToolStripMenuItem(Strings.RenameWorkspaceLayout);
			_renameActivePerspectiveCommand.Click += OnRenameActivePerspectiveClick;

			_newPerspectiveCommand = new ToolStripMenuItem(Strings.NewWorkspaceLayout);
			_newPerspectiveCommand.Click += OnNewPerspective;

			_savePerspectiveCommand = new ToolStripMenuItem(Strings.SaveCurrentLayout);
			_savePerspectiveCommand.Click += OnSaveActivePerspective;

			_resetActivePerspectiveCommand = new ToolStripMenuItem(Strings.ResetWorkspaceLayout);
			_resetActivePerspectiveCommand.Click += OnResetActivePerspectiveClick;

			_deleteActivePerspectiveCommand = new ToolStripMenuItem(Strings.DeleteCurrentLayout);
			_deleteActivePerspectiveCommand.Click += OnDeleteActivePerspective;

			_workspacelayoutItems = new List<ToolStripItem>();
		}

		void OnMenuDropDownOpening(object sender, EventArgs e)
		{
			_newPerspectiveCommand.Text = Strings.NewWorkspaceLayout;
			_newPerspectiveCommand.Image = Resources.workspacelayout;
			
			_workspacelayoutItems.Add(_newPerspectiveCommand);
			_workspacelayoutItems.Add(new ToolStripSeparator());
			
			_renameActivePerspectiveCommand.Enabled = true;
			_deleteActivePerspectiveCommand.Enabled = true;
			_resetActivePerspectiveCommand.Enabled = true;
			_savePerspectiveCommand.Enabled = true;

			WorkspacePerspective[] allPerspectives = Manager.Workspace.Application.WorkspacePerspectives.AllPerspectives;
			// OrderBy on a bool puts unlocked (false) before locked, keeping the original order
			// within each group, and the loop below walks the result in reverse, so locked entries
			// come first. For example, [A locked, B, C locked] orders to [B, A, C] and is listed
			// as C, A, B.
			allPerspectives = allPerspectives.OrderBy(x => x.IsLocked).ToArray();
			ToolStripMenuItem asLoadedMenuItem = null;
			
			WorkspacePerspective loaded = Manager.Workspace.LoadedPerspective;
			_renameActivePerspectiveCommand.Enabled = true;
			_deleteActivePerspectiveCommand.Enabled = true;
			_savePerspectiveCommand.Enabled = true;
			bool workspacePerpective = false;
			ToolStripMenuItem perspectiveItem = null;
			// The "as loaded" entry is only prepared when there is no loaded perspective or no
			// stored perspectives. Its Tag holds loaded, and when that is null
			// OnPerspectiveItemClick ignores a click on it.
			if (loaded == null || allPerspectives.Length == 0)
			{
				asLoadedMenuItem =  new ToolStripMenuItem(Strings.AsLoaded);
				asLoadedMenuItem.Tag = loaded;
				asLoadedMenuItem.Click += OnPerspectiveItemClick;
			}
			
			foreach (var item in allPerspectives.Reverse())
			{
				ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Label);
				menuItem.Tag = item;
				menuItem.Click += OnPerspectiveItemClick;
				// Only the entry whose ID equals the workspace's current perspective id is checked
				// and gets the sub-commands. For a locked perspective, rename, delete and save are
				// disabled, but reset stays available.
				if (Manager.Workspace.WorkspacePerspectiveId == item.ID)
				{
					workspacePerpective = true;
					menuItem.Checked = true;
					menuItem.DropDownItems.Add(_renameActivePerspectiveCommand);
					menuItem.DropDownItems.Add(_savePerspectiveCommand);
					menuItem.DropDownItems.Add(_deleteActivePerspectiveCommand);
					menuItem.DropDownItems.Add(_resetActivePerspectiveCommand);
					if (item.IsLocked)
					{
						_renameActivePerspectiveCommand.Enabled = false;
						_deleteActivePerspectiveCommand.Enabled = false;
						_savePerspectiveCommand.Enabled = false;
					}
				}
				_workspacelayoutItems.Add(menuItem);
				// Because locked entries come first, the first unlocked entry seen marks where the
				// unlocked group begins. The separator is inserted before that entry.
				if (!item.IsLocked && perspectiveItem == null)
				{
					perspectiveItem = menuItem;
				}
			}

			if (perspectiveItem != null)
			{
				int index = _workspacelayoutItems.IndexOf(perspectiveItem);
				if (index != 0)
				{
					var sep = new ToolStripSeparator();
					_workspacelayoutItems.Insert(index, sep);
				}
			}
			// The "as loaded" entry is kept and checked only if no listed perspective matched, the
			// entry was created, and the current id is Guid.Empty. In every other case it is
			// dropped; List.Remove simply returns false when the item is absent or null.
			if (!workspacePerpective && asLoadedMenuItem != null&&Manager.Workspace.WorkspacePerspectiveId==Guid.Empty)
			{
				asLoadedMenuItem.Checked = true;
				_renameActivePerspectiveCommand.Enabled = false;
				_deleteActivePerspectiveCommand.Enabled = false;
				_savePerspectiveCommand.Enabled = false;
			}
			else
			{
				_workspacelayoutItems.Remove(asLoadedMenuItem);
				asLoadedMenuItem = null;
			}
			// Reset depends only on whether a loaded perspective exists. This overrides the
			// enabling done above, including for a locked perspective.
			if (loaded == null)
			{
				_resetActivePerspectiveCommand.Enabled = false;
			}
			else
			{
				_resetActivePerspectiveCommand.Enabled = true;
			}
			if (_workspacelayoutItems[0] is ToolStripSeparator)
			{
				_workspacelayoutItems.RemoveAt(0);
			}
			// The "as loaded" entry goes last and gets save, delete and reset, but not rename.
			if (asLoadedMenuItem != null)
			{
				_workspacelayoutItems.Add(asLoadedMenuItem);
				asLoadedMenuItem.DropDownItems.Add(_savePerspectiveCommand);
				asLoadedMenuItem.DropDownItems.Add(_deleteActivePerspectiveCommand);
				asLoadedMenuItem.DropDownItems.Add(_resetActivePerspectiveCommand);
			}

			var items = _panel.NewTabButton.HitMenuItem.DropDownItems;
			foreach (var item in _workspacelayoutItems)
			{
				items.Add(item);
			}
			// The flag is applied to every item in the drop-down, not only the ones this command
			// added.
			foreach (ToolStripItem item in items)
			{
				item.Enabled = _enabled;
			}
		}

		/// <summary>
		/// Removes only the items listed in _workspacelayoutItems, then empties the list so the
		/// next opening starts fresh.
		/// </summary>
		void OnMenuDropDownClosing(object sender, EventArgs e)
		{
			ToolStripItemCollection items = _panel.NewTabButton.HitMenuItem.DropDownItems;
			foreach (var item in _workspacelayoutItems)
			{
				items.Remove(item);
			}
			_workspacelayoutItems.Clear();
		}

		/// <summary>
		/// Deletes the perspective with the current id. If the workspace still reports a loaded
		/// perspective afterwards, it switches to that perspective.
		/// </summary>
		void OnDeleteActivePerspective(object sender, EventArgs e)
		{
			IWorkspace workspace = Manager.Workspace;
			workspace.Application.WorkspacePerspectives.Delete(workspace.WorkspacePerspectiveId);
			if (Manager.Workspace.LoadedPerspective != null)
			{
				workspace.SetWorkspacePerspective(workspace.LoadedPerspective.ID, true);
			}
		}

		/// <summary>
		/// A dialog given null edits a new name rather than an existing perspective. If the user
		/// did not ask to copy the current layout, signal sheets are closed first. The new
		/// perspective is then added, made current and saved, in that order.
		/// </summary>
		void OnNewPerspective(object sender, EventArgs e)
		{
			IWorkspace workspace = Manager.Workspace;
			EditPerspectiveNameForm dlg = new EditPerspectiveNameForm(null);
			var appService = workspace.GetService(typeof(IAppService)) as IAppService;
			if (dlg.ShowDialog(appService.MainForm) == DialogResult.OK)
			{
				WorkspacePerspective perspective = new WorkspacePerspective(Guid.NewGuid());
				perspective.Label = dlg.Label;
				if (!dlg.CopyCurrentLayout)
				{
					ISheet[] sheets = workspace.Sheets.ToArray();
					foreach (var item in sheets)
					{
						if (item is ISignalSheet)
						{
							workspace.Sheets.Close(item);
						}
					}
				
				}
				workspace.Application.WorkspacePerspectives.Add(perspective);
				workspace.SetWorkspacePerspective(perspective.ID, !dlg.CopyCurrentLayout);
				workspace.SaveWorkspaceLayout();
			}
		}

		/// <summary>
		/// Renaming fetches the current perspective, sets its label and passes it back through Add.
		/// It then casts to the concrete Workspace to raise the layout event; the cast throws if
		/// the workspace is of another type.
		/// </summary>
		void OnRenameActivePerspectiveClick(object sender, EventArgs e)
		{
			IWorkspace workspace = Manager.Workspace;
			EditPerspectiveNameForm dlg = new EditPerspectiveNameForm(workspace.Application.WorkspacePerspectives.Get(workspace.WorkspacePerspectiveId));
			dlg.ShowClearCheckBox = false;
			var appService = workspace.GetService(typeof(IAppService)) as IAppService;
			if (dlg.ShowDialog(appService.MainForm) == DialogResult.OK)
			{
				WorkspacePerspective perspective = Manager.Workspace.Application.WorkspacePerspectives.Get(Manager.Workspace.WorkspacePerspectiveId);
				perspective.Label = dlg.Label;
				workspace.Application.WorkspacePerspectives.Add(perspective);
				((BraneRix.UI.Core.Workspace)workspace).RaiseNewLayoutApplied();
			}
		}

		/// <summary>
		/// Sheet-name tracking is switched off while sheets are rebuilt from the stored SheetsBlob.
		/// The same perspective id is then re-applied with false before tracking is turned back on.
		/// </summary>
		void OnResetActivePerspectiveClick(object sender, EventArgs e)
		{
			Manager.Workspace.ListenToSheetNameChanged = false;		
			WorkspacePerspective perspective = Manager.Workspace.Application.WorkspacePerspectives.Get(Manager.Workspace.WorkspacePerspectiveId);
			if (perspective != null)
			{
				var model = new WorkspaceSheetsModel(perspective.SheetsBlob, Manager.Workspace.Application.SheetPlugins.Sheets);
				model.Restore(Manager.Workspace, true);
			}
			else
			{
				WorkspacePerspective perspective2 = Manager.Workspace.Application.WorkspacePerspectives.Get(Manager.Workspace.WorkspacePerspectiveId);
				if (perspective2 != null)
				{
					var model = new WorkspaceSheetsModel(perspective2.SheetsBlob, Manager.Workspace.Application.SheetPlugins.Sheets);
					model.Restore(Manager.Workspace, true);
				}
			}

			Manager.Workspace.SetWorkspacePerspective(Manager.Workspace.WorkspacePerspectiveId, false);
			Manager.Workspace.ListenToSheetNameChanged = true;			
		}
		void CloseSheets()
		{
			var sheets = Manager.Workspace.Sheets.ToArray();
			foreach (var item in sheets)
			{
				if (item.Plugin.Category == SheetCategory.SignalSheet || item.Plugin.Category == SheetCategory.WaveformSheet)
				{
					Manager.Workspace.Sheets.Close(item);
				}
			}
		}

		void OnSaveActivePerspective(object sender, EventArgs e)
		{
			SaveCurrentPerspective();
		}

		void SaveCurrentPerspective()
		{
			Manager.Workspace.SaveWorkspaceLayout();
		}

		/// <summary>
		/// Entries whose Tag is not a WorkspacePerspective, including a null Tag, do nothing when
		/// clicked.
		/// </summary>
		void OnPerspectiveItemClick(object sender, EventArgs e)
		{
			ToolStripItem menuItem = (ToolStripItem)sender;
			WorkspacePerspective perspective = menuItem.Tag as WorkspacePerspective;
			if (perspective != null)
			{
				Manager.Workspace.SetWorkspacePerspective(perspective.ID, true);
			}
		}

		protected override void Execute(IWorkspace workspace)
		{
		}

		/// <summary>
		/// With no workspace loaded, the button text is cleared and _enabled becomes false. The
		/// flag takes effect the next time the drop-down opens.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			if (!workspace.IsLoaded)
			{
				this.Text = string.Empty;
			}
			_enabled = workspace.IsLoaded;
		}

		/// <summary>
		/// Detaches both menu handlers and drops the panel. Text reads and writes through _panel,
		/// so it must not be used after Close.
		/// </summary>
		public override void Close()
		{
			_panel.NewTabButton.HitMenuItem.DropDownOpening -= OnMenuDropDownOpening;
			_panel.NewTabButton.HitMenuItem.DropDownClosed -= OnMenuDropDownClosing;
			_panel = null;
		}

		/// <summary>
		/// Checked always reports false and Visible always reports true; both setters ignore the
		/// value passed in.
		/// </summary>
		public override bool Checked
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public override string Text
		{
			get
			{
				return _panel.NewTabButton.Text;
			}
			set
			{
				_panel.NewTabButton.Text = value;
			}
		}

		public override bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
			}
		}

		public override bool Visible
		{
			get
			{
				return true;
			}
			set
			{

			}
		}

		private TabPanel _panel;
		private ToolStripMenuItem _newPerspectiveCommand;
		private ToolStripMenuItem _savePerspectiveCommand;
		private ToolStripMenuItem _resetActivePerspectiveCommand;
		private ToolStripMenuItem _deleteActivePerspectiveCommand;
		private ToolStripMenuItem _renameActivePerspectiveCommand;
		private List<ToolStripItem>   _workspacelayoutItems;
		private bool _enabled;
	}

}
