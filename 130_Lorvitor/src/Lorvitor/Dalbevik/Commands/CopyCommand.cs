/*
 * Copies the view of the active signal or, when no signal is selected, the whole active signal
 * sheet.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
	public class CopyCommand : MenuCommand
	{
		public CopyCommand(ToolStripMenuItem menuItem)
          : base(menuItem)
		{
		}

		protected override Task Execute(IWorkspace workspace)
		{
			// Expects an active signal sheet; UpdateUI keeps the command disabled whenever there
			// is none.
			var signal = workspace.ActiveSignalSheet.ActiveSignal;
			if (signal != null)
				workspace.ActiveSignalSheet.SignalCanvas.GetView(signal).Copy();
			else
				workspace.ActiveSignalSheet.Copy();
			return Task.FromResult(0);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			if (workspace.ActiveSignalSheet == null)
			{
				Enabled = false; 
				return;
			}
				
			Enabled = true;
		}
	}
}
