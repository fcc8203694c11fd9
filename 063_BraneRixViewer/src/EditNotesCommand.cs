/*
 * Adds a notes sheet from the application's sheet plugins, triggered from a menu item or a toolbar
 * button. Button clicks go through Invoke. The Checked, Visible and Text overrides keep their
 * state on the button, and Enabled is also written to the base command so the menu item follows.
 * UpdateUI enables both only while a workspace is loaded; Close detaches the button handler.
 */
using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.Viewer
{
	public class EditNotesCommand : MenuCommand
	{
		/// <summary>
		/// Must not be null: the constructor subscribes to it and every property override reads it.
		/// </summary>
		private ToolStripButton _button;

		public EditNotesCommand(IWorkspace workspace, ToolStripMenuItem menuItem, ToolStripButton button) : base(menuItem)
		{	
			_button = button;
			_button.Click += new EventHandler(OnButtonClick);
		}

		/// <summary>
		/// Routes the button through Invoke so it takes the same path as the menu item.
		/// </summary>
		private void OnButtonClick(object sender, EventArgs e)
		{
			this.Invoke();
		}

		/// <summary>
		/// A fresh delegate over the same method and instance matches the one added in the
		/// constructor, so the handler is removed.
		/// </summary>
		public override void Close()
		{
			base.Close();
			_button.Click -= new EventHandler(OnButtonClick);
		}
        
        protected override void Execute(IWorkspace workspace)
        {
            // The plugin is found by a fixed identifier; when none matches, no sheet is added but
            // the UI is still refreshed.
            ISheetPlugin plugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.NotesSheet");
            if (plugin != null)
            {
                workspace.AddNewSheet(plugin, true);
            }

            this.UpdateUI(Manager.Workspace);

        }

		void OnToolDockStatusChanged(object sender, EventArgs e)
		{
			base.UpdateUI();
		}

        protected override void UpdateUI(IWorkspace workspace)
        {
            if (workspace.IsLoaded)
                this.Enabled = true;
            else
                this.Enabled = false;


            _button.Enabled = this.Enabled;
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

		/// <summary>
		/// Writes go to both button and base; reads return the button's state only.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return _button.Enabled;
			}
			set
			{
				_button.Enabled = value;
				base.Enabled = value;

			}
		}

		private void OnPlaymodeChanged(object sender, EventArgs e)
		{
			this.UpdateUI(Manager.Workspace);
		}

		public override bool Visible
		{
			get
			{
				return _button.Visible;
			}
			set
			{
				_button.Visible = value;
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
