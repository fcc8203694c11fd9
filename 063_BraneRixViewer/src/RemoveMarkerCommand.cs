using BraneRix.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Remove a marker.
	/// </summary>
	public class RemoveMarkerCommand : MenuCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		public RemoveMarkerCommand(System.Windows.Forms.ToolStripMenuItem menuItem)
			: base(menuItem)
		{
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			if (workspace.ActiveSignalSheet != null)
			{
				// Clears any range selection first so only the marker removal is left as the
				// sheet's change.
				workspace.ActiveSignalSheet.Selections.Clear();

				Marker marker = workspace.ActiveSignalSheet.SelectedMarker;
				if (marker != null)
				{
					// Removal goes through the score action wrapper, and the selection is then
					// cleared so the removed marker is not still referenced.
					ScoreActionWrapper.Remove(Manager.Workspace, marker);
					workspace.ActiveSignalSheet.SelectedMarker = null;
				}
			}
		}
		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			// Enabled only while a signal is active on a signal sheet.
			if (sheet == null || sheet.ActiveSignal == null)
			{
				this.Enabled = false;
				return;
			}
			Enabled = true;
		}
	}
}
