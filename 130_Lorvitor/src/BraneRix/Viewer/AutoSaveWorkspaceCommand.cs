using System;

using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Core;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Defines a command that saves the workspace.
	/// </summary>
	public class AutoSaveWorkspaceCommand : MenuCommand
	{
		private ToolStripButton _button;

		public AutoSaveWorkspaceCommand(ToolStripMenuItem menuItem) : this(menuItem, null) { }

		/// <summary>
		/// Initializes a new instance of the command class.
		/// </summary>
		/// <param name="menuItem"></param>
		/// <param name="button"></param>
		public AutoSaveWorkspaceCommand(ToolStripMenuItem menuItem, ToolStripButton button) :
			base(menuItem)
		{
			// The button is only stored. This class never enables it or attaches handlers to it.
			_button = button;
		}

		/// <summary>
		/// Invokes the command.
		/// </summary>
		protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
		{
            return workspace.Save();
		}

		/// <summary>
		/// Updates the command UI.
		/// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            // Saving is possible only once a recording is loaded.
            if (workspace.IsLoaded)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
            // The base update runs after Enabled has been set.
            base.UpdateUI(workspace);
        }

		private void OnDirtyChanged(object sender, EventArgs args)
		{
			UpdateUI();
		}
	}
}
