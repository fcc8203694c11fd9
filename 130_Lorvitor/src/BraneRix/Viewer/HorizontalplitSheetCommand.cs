/*
 * Menu command whose Execute and UpdateUI are empty, so invoking it changes nothing; the private
 * helper only reads the workspace's active signal sheet.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using System.Resources;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
	public class HorizontalplitSheetCommand : MenuCommand
	{
        public HorizontalplitSheetCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
		{
		}

		protected override void Execute(IWorkspace workspace)
		{
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
		}
		private ISignalSheet GetActiveSheet(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			return sheet;
		}
	}
}
