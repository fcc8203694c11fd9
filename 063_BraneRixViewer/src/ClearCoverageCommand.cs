/*
 * Menu command that resets the workspace's covered intervals and refreshes the active sheet's
 * control. It is enabled only while a recording is loaded and a signal sheet is active.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.Viewer;

namespace BraneRix.Viewer
{
	public class ClearCoverageCommand : MenuCommand
	{
      public ClearCoverageCommand(ToolStripMenuItem menuItem) : base(menuItem)
		{
		}

        protected override void UpdateUI(IWorkspace workspace)
		{
			this.Enabled = (workspace.IsLoaded) && workspace.ActiveSignalSheet != null;
		}

		protected override void Execute(IWorkspace workspace)
		{
			workspace.CoveredIntervals.Reset();
			workspace.ActiveSheet.Control.Refresh();
		}
	}
}
