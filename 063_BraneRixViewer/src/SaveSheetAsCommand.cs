/*
 * Menu command that calls SaveAs on the active sheet when that sheet supports saving. It is
 * enabled only when a sheet is active and its plugin's category is SessionViewer.
 */
using BraneRix.ComponentModel;
using Strings = BraneRix.Viewer.Resources.Strings;

namespace BraneRix.Viewer
{
	public class SaveSheetAsCommand : MenuCommand
	{
		public SaveSheetAsCommand(System.Windows.Forms.ToolStripMenuItem menuItem) : base(menuItem)	{}

		protected override void Execute(IWorkspace workspace)
		{
			ISavableSheet savableSheet = workspace.ActiveSheet as ISavableSheet;
			if (savableSheet != null)
				savableSheet.SaveAs();
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			if (workspace.ActiveSheet != null && workspace.ActiveSheet.Plugin.Category == SheetCategory.SessionViewer)
				Enabled = true;
			else
				Enabled = false;
			
			base.UpdateUI (workspace);
		}
	}
}
