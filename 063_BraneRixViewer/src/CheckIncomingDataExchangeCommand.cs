/*
 * Menu command, always enabled, that asks the application's data-exchange service to check for
 * incoming data; it does nothing when the workspace or that service is null.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.Viewer
{
	public class CheckIncomingDataExchangeCommand : MenuCommand
	{
		public CheckIncomingDataExchangeCommand(ToolStripMenuItem item) : base(item) 
		{
			// The caption is set from shared resource strings at construction.
			item.Text = BraneRix.CommonStrings.Strings.CheckIncomingData;
		}

		protected override void UpdateUI(IWorkspace app)
		{
			this.Enabled = true;
		}

		protected override void Execute(IWorkspace workspace)
		{
			if(workspace != null && workspace.Application.DataExchange != null)
				workspace.Application.DataExchange.CheckIncoming(workspace.Application, null);
		}
	}
}
