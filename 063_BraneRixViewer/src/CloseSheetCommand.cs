using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Close a workspace sheet.
	/// </summary>
	public class CloseSheetCommand : MenuCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		public CloseSheetCommand(System.Windows.Forms.ToolStripMenuItem menuItem)
			: base(menuItem)
		{
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="workspace"></param>
		protected override void Execute(IWorkspace workspace)
		{
			workspace.Sheets.Close(workspace.ActiveSheet);
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		/// <param name="workspace"></param>
		protected override void UpdateUI(IWorkspace workspace)
		{
			// Hidden-category sheets cannot be closed from this command; other sheets can only
			// when the workspace is loaded.
			if (workspace.ActiveSheet != null && workspace.ActiveSheet.Plugin.Category != SheetCategory.Hidden)
			{
				Enabled = workspace.IsLoaded;
			}
			else
			{
				Enabled = false;
			}
		}
	}
}
