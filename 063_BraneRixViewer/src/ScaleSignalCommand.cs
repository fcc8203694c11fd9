/*
 * Auto-scales the active signal on the active signal sheet inside one action-manager transaction,
 * but only when the canvas's view for that signal is an ISignalView; other view kinds are left
 * alone. UpdateUI enables it only when the sheet has signals and an active signal.
 */
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
	public class ScaleSignalCommand : MenuCommand
	{
		public ScaleSignalCommand(ToolStripMenuItem item) : base(item)
		{
		}


		protected override void Execute(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			if(sheet != null)
			{
				ISheetView view = sheet.SignalCanvas.GetView(sheet.ActiveSignal);
				// The type test also rejects a null view, since 'is' is false for null.
				if(view is ISignalView)
				{
					sheet.Workspace.ActionManager.BeginTransaction(BraneRix.Viewer.Resources.Strings.AutoScaleSignal, "");
					((ISignalView)view).AutoScale();
					sheet.Workspace.ActionManager.EndTransaction();
				}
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
