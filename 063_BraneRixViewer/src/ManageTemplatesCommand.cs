using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Manage the list of sheet templates.
	/// </summary>
	public class ManageTemplatesCommand : MenuCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		public ManageTemplatesCommand(System.Windows.Forms.ToolStripMenuItem menuItem)
			: base(menuItem)
		{
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			// The command is always available, even with no recording loaded.
			Visible = true;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			using (SheetTemplatesDialog dlg = new SheetTemplatesDialog(workspace))
			{
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					try
					{
						// Templates are replaced only when the dialog is confirmed; any failure
						// while assigning or saving is swallowed with no message.
						workspace.Application.Templates.SheetTemplates =
							dlg.SheetTemplates;
						workspace.Application.Templates.Save
							(workspace.Application.Data);
					}
					catch
					{
					}
				}
			}
		}
	}
}
