using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Remove all channels.
	/// </summary>
	public class RemoveSignalsCommand : MenuCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		public RemoveSignalsCommand(System.Windows.Forms.ToolStripMenuItem menuItem)
			: base(menuItem)
		{
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			// Removes the active signal if there is one, otherwise the whole focused view.
			if (Manager.Workspace.ActiveSignalSheet.ActiveSignal != null)
				Manager.Workspace.ActiveSignalSheet.Remove(
					Manager.Workspace.ActiveSignalSheet.ActiveSignal);
			else
				Manager.Workspace.ActiveSignalSheet.SignalCanvas.RemoveView(
					Manager.Workspace.ActiveSignalSheet.SignalCanvas.FocusView);
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			// A sheet without a canvas is enabled only when it has an active signal, which Execute
			// removes without using the canvas.
			if (sheet == null || (sheet.SignalCanvas != null && sheet.SignalCanvas.FocusView == null)
				|| (sheet.SignalCanvas == null && sheet.ActiveSignal == null))
			{
				this.Enabled = false;
				return;
			}
			Enabled = true;
		}
	}
}
