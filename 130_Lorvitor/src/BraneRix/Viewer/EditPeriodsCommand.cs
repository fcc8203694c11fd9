/*
 * Opens the periods dialog through the workspace's dialog service and returns an already completed
 * task.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;

namespace BraneRix.Viewer
{
	public class EditPeriodsCommand : MenuCommand
	{
		public EditPeriodsCommand(System.Windows.Forms.ToolStripMenuItem item) : base(item)
		{
		}

		protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
		{
            workspace.Dialogs.Show(DialogID.Periods);
			return System.Threading.Tasks.Task.CompletedTask;
		}
	}
}
