using System;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Redo the previous undone changes to the workspace.
	/// </summary>
	public class RedoCommand : MenuCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		/// <param name="workspace">The workspace component which will invoke the command.</param>
		public RedoCommand(System.Windows.Forms.ToolStripMenuItem menuItem, IWorkspace workspace)
			: base(menuItem)
		{
			// Subscribes for the command's lifetime so the text and enabled state follow every
			// change in the action list; the handler is never removed.
			workspace.ActionManager.ActionListChanged += new EventHandler(OnActionListChanged);
		}

		/// <summary>
		/// Called when the actions performed on the workspace have changed in any way
		/// We need to re-enable our Undo and Redo menu items
		/// </summary>

		private void OnActionListChanged(object sender, EventArgs e)
		{
			base.UpdateUI();
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			workspace.ActionManager.Redo();
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		/// <param name="workspace"></param>
		protected override void UpdateUI(IWorkspace workspace)
		{
			// The menu text names the action that would be redone, e.g. "Redo" plus its
			// description, or just "Redo" when none is available.
			if (workspace.ActionManager.RedoAvailable)
			{
				base.Text = Strings.Redo + " " + workspace.ActionManager.RedoDescription;
			}
			else
			{
				base.Text = Strings.Redo;
			}

			if (workspace.ActionManager.RedoAvailable)
				base.Enabled = true;
			else
				base.Enabled = false;
		}
	}
}
