/*
 * Ties a menu item and a toolbar button to one action: opening a new sheet from the sheet plugin
 * registered as "BraneRix.TXNotesEditorSheet". Button clicks go through the base Invoke. Checked
 * and Text live only on the button, while Enabled and Visible are written to both the button and
 * the base. UpdateUI hides the command on every refresh and enables it only for a loaded workspace
 * whose device is not recording. Close detaches the button's click handler.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using System.Resources;
using BraneRix.Viewer.Properties;
using BraneRix.ApplicationModel;

namespace BraneRix.Viewer
{
	public class EdiattachmentsCommand : MenuCommand
	{
		/// <summary>
		/// Button that mirrors this command; it is subscribed in the constructor and released in
		/// Close.
		/// </summary>
		private ToolStripButton _button;

        public EdiattachmentsCommand(IWorkspace workspace, ToolStripMenuItem menuItem, ToolStripButton button)
            : base(menuItem)
        {
            _button = button;
            _button.Click += OnButtonClick;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            Invoke();
        }

        public override void Close()
        {
			base.Close();
			// Detaches the click handler so the button no longer invokes a closed command.
			_button.Click -= OnButtonClick;
		}

		protected override void Execute(IWorkspace workspace)
		{
			// The plugin is found by its registered name; if none is found no sheet opens, but the
			// UI is still refreshed.
			ISheetPlugin plugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.TXNotesEditorSheet");
			if (plugin != null)
				workspace.AddNewSheet(plugin, true);
			UpdateUI(Manager.Workspace);
		}

		private void OnToolDockStatusChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

		protected override void UpdateUI(IWorkspace workspace)
		{
			// Every refresh hides the command whatever the workspace state; only the enabled state
			// is computed below.
			this.Visible = false;
            // A loaded, idle workspace gives true; a loaded workspace whose device is recording,
            // or an unloaded one, gives false.
            if (workspace.IsLoaded && workspace.DeviceStatus != DeviceStatus.Recording)
			{
				Enabled = true;
			}
			else
			{
				Enabled = false;
			}
			_button.Enabled = Enabled;
		}
		public override bool Checked
		{
			get
			{
				return _button.Checked;
			}
			set
			{
				_button.Checked = value;
			}
		}
		public override bool Enabled
		{
			get
			{
				return _button.Enabled;
			}
			set
			{
				_button.Enabled = value;
				// The base gets the same value, so base and button report the same enabled state.
				base.Enabled = value;
			}
		}
		public override bool Visible
		{
			get
			{
				// Reads the base rather than the button, although the setter writes both.
				return base.Visible;
			}
			set
			{
				_button.Visible = value;
				base.Visible = value;
			}
		}
		public override string Text
		{
			get
			{
				return _button.Text;
			}
			set
			{
				_button.Text = value;
			}
		}


    }
}
