/*
 * Closes the active sheet through the workspace's sheet collection. The command is enabled only
 * when a loaded workspace has an active sheet that is not a scoring editor.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
	public class CloseSheetCommand : MenuCommand
	{
		public CloseSheetCommand(ToolStripMenuItem menuItem)
          : base(menuItem)
		{
		}

		protected override Task Execute(IWorkspace workspace)
		{
			workspace.Sheets.Close(workspace.ActiveSheet);
			return Task.FromResult(0);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
            if (workspace.ActiveSheet != null && workspace.ActiveSheet.Plugin.Category != SheetCategory.ScoringEditor)
            {
                Enabled = workspace.IsLoaded;
                return;
            }

			Enabled = false;
		}
	}
}
