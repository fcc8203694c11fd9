using System.Windows.Forms;

using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Implements a command that shows the signal sheet properties dialog.
	/// </summary>
	public class ShowSheetPropertiesMenuCommand : MenuCommand
	{
		/// <summary>
		/// Initializes a new instance of the command class.
		/// </summary>
		/// <param name="menuItem"></param>
		public ShowSheetPropertiesMenuCommand(ToolStripMenuItem menuItem) :
			base(menuItem) 
		{
		}

		protected override void Execute(IWorkspace workspace)
		{
            // The active signal sheet is passed to the properties dialog. UpdateUI keeps this item
            // disabled when there is none.
            workspace.Dialogs.Show(DialogID.SignalSheetProperties, workspace.ActiveSignalSheet);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			// The item requires both an active signal sheet and a loaded recording.
			if(workspace.ActiveSignalSheet != null)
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
