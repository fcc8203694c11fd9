/*
 * Ties commands to WinForms menu items. The base class forwards the item's clicks to Invoke and
 * refreshes the command's state through UpdateUI each time the parent menu drops down. If the item
 * has no parent menu yet, hooking the drop-down waits for OwnerChanged. Close detaches what the
 * constructor attached, and Checked, Enabled, Visible and Text read and write the menu item
 * directly. AddToLibraryCommand builds on this to index a folder of recordings, either chosen in a
 * folder dialog or passed in.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Viewer;

namespace BraneRix.Viewer
{
	public abstract class MenuCommand : Command
	{
		protected ToolStripMenuItem _menuItem;

      /// <summary>
      /// A null item is accepted for commands that run without a menu. In that case nothing is
      /// hooked and only the Enabled setter is guarded, so the other properties still need an item.
      /// </summary>
      public MenuCommand(ToolStripMenuItem menuItem)
		{
         if (menuItem != null)
         {
            _menuItem = menuItem;
            _menuItem.Click += new EventHandler(this._menuItem_Activate);

            // The parent must be a ToolStripMenuItem, because the cast throws for any other owner
            // type.
            if (_menuItem.OwnerItem == null)
               _menuItem.OwnerChanged += new EventHandler(OnMenuItemOwnerChanged);
            else
               ( ( ToolStripMenuItem )( object )_menuItem.OwnerItem ).DropDownOpening += new EventHandler( DropDownOpening );
         }
		}

      void OnMenuItemOwnerChanged(object sender, EventArgs e)
      {
         _menuItem.OwnerChanged += new EventHandler(OnMenuItemOwnerChanged);
         if (_menuItem.OwnerItem != null)
            ((ToolStripMenuItem)(object)_menuItem.OwnerItem).DropDownOpening += new EventHandler(DropDownOpening);
      }

      /// <summary>
      /// State is refreshed lazily, just before the menu shows, using the manager's current
      /// workspace.
      /// </summary>
      void DropDownOpening(object sender, EventArgs e)
      {
         UpdateUI( base.Manager.Workspace );
      }

		public override void Close()
		{
         if (_menuItem != null)
         {
            _menuItem.Click -= new EventHandler(this._menuItem_Activate);
            // Removes whichever of the two hookups matches the item's current owner state.
            if (_menuItem.OwnerItem != null)
               ((ToolStripMenuItem)(object)_menuItem.OwnerItem).DropDownOpening -= new EventHandler(DropDownOpening);
            else
               _menuItem.OwnerChanged -= new EventHandler(OnMenuItemOwnerChanged);
         }
		}

		private void _menuItem_Activate(object sender, EventArgs e)
		{
			Invoke();
		}

		public override bool Checked
		{
			get
			{
				return _menuItem.Checked;
			}
			set
			{
            _menuItem.Checked = value;
			}
		}

		public override bool Enabled
		{
			get
			{
				return _menuItem.Enabled;
			}
			set
			{
            if (_menuItem != null)
               _menuItem.Enabled = value;
			}
		}

		public override bool Visible
		{
			get
			{
				return _menuItem.Visible;
			}
			set
			{
            _menuItem.Visible = value;
			}
		}

		public override string Text
		{
			get
			{
				return _menuItem.Text;
			}
			set
			{
            _menuItem.Text = value;
			}
		}
	}

	public class AddToLibraryCommand : MenuCommand
	{
		string _recordingPath;

		public AddToLibraryCommand(ToolStripMenuItem item) : base(item)
		{
		}

        /// <summary>
        /// Menu-less form for a fixed path. Run calls Execute directly, and the dialog is skipped
        /// because the path is already set.
        /// </summary>
        public AddToLibraryCommand(string recordingPath)
            : base(null)
        {
            _recordingPath = recordingPath;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            this.Enabled = true;
            // The item is shown only while no recording is loaded.
            this.Visible = !workspace.IsLoaded;
        }

		public void Run(IWorkspace workspace)
		{
			this.Execute(workspace);
		}

		protected override void Execute(IWorkspace workspace)
		{
			IRecordingIndexer indexer = workspace.Application.RecordingIndexer;
			string recordingPath = _recordingPath;

            // Without a preset path, a folder dialog asks for one, and cancelling returns without
            // indexing anything.
            if (recordingPath == null)
				using (FolderBrowserDialog browser = new FolderBrowserDialog())
				{
					browser.Description = BraneRix.Viewer.Resources.Strings.LocateAFolderContainingStudies;
					browser.ShowNewFolderButton = false;

					if (browser.ShowDialog(null) == DialogResult.OK)
						recordingPath = browser.SelectedPath;
					else
						return;
				}

            // The chosen path is used for this run only, so later runs ask again.
            workspace.Application.RecordingIndexer.AddReferenceToRecordingsFromLocations(new string[] { recordingPath },
					workspace.Application.RecordingIndexer.MainGroup, true);
		}
	}
}
