/*
 * Fits all signals of the active signal sheet and then auto-scales them, both inside one
 * action-manager transaction so the pair counts as a single action; UpdateUI enables it only when
 * the sheet has signals and an active signal.
 */
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Commands
{
	public class FitAllScaleAllCommand : BraneRix.Viewer.MenuCommand
    {
        public FitAllScaleAllCommand(ToolStripMenuItem findMenuItem) : base(findMenuItem)
		{
		}

		protected override void Execute(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			if(sheet != null)
			{
				// Fitting runs before scaling, and both must sit between BeginTransaction and
				// EndTransaction to be grouped.
				sheet.Workspace.ActionManager.BeginTransaction(BraneRix.Viewer.Resources.Strings.AutoScaleSignals, "");
				sheet.SignalCanvas.FitAllSignals();
				sheet.SignalCanvas.ScaleSignals();
				sheet.Workspace.ActionManager.EndTransaction();
			}
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			if(sheet == null || sheet.Signals.Length == 0 || sheet.ActiveSignal == null)
				this.Enabled = false;
			else
				this.Enabled = true;
		}
	}
}
