using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;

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

		protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
		{
            // The active signal sheet is passed to the properties dialog. UpdateUI keeps this item
            // disabled when there is none.
            workspace.Dialogs.Show(DialogID.Properties, workspace.ActiveSignalSheet);
			return System.Threading.Tasks.Task.CompletedTask;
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
