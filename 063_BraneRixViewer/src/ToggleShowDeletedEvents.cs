using BraneRix.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Toggle the display of deleted events in the signal sheet.
	/// </summary>
	public class ToggleShowDeletedEvents : SignalSheetPropertiesCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		public ToggleShowDeletedEvents(IWorkspace workspace, System.Windows.Forms.ToolStripMenuItem menuItem)
			: base(menuItem)
		{
		}

		/// <summary>
		/// Execute the command
		/// </summary>
		/// <param name="workspace">Workspace to execute the command within.</param>
		protected override void Execute(IWorkspace workspace)
		{
			// Flips the flag, then repaints so deleted markers appear or vanish immediately, then
			// syncs the check mark.
			Manager.Workspace.ActiveSignalSheet.ShowDeletedMarkers =
				!Manager.Workspace.ActiveSignalSheet.ShowDeletedMarkers;

			Manager.Workspace.ActiveSignalSheet.Control.Refresh();

			Checked = Manager.Workspace.ActiveSignalSheet.ShowDeletedMarkers;
		}
		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			// No signal sheet means nothing to toggle; Checked then keeps its previous state.
			if (sheet == null)
			{
				Enabled = false;
				return;
			}

			Enabled = true;
			Checked = workspace.ActiveSignalSheet.ShowDeletedMarkers;
		}
	}
}
