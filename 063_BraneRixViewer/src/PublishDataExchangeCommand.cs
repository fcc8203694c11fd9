/*
 * Hands the workspace to the application's data-exchange service to publish results; enabled only
 * while a workspace is loaded, and a no-op when the service is null.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	public class PublishDataExchangeCommand : MenuCommand
	{
		public PublishDataExchangeCommand(ToolStripMenuItem item) : base(item) 
		{
		}

		protected override void UpdateUI(IWorkspace app)
		{
			this.Enabled = app.IsLoaded;
		}

		protected override void Execute(IWorkspace workspace)
		{
			if(workspace.Application.DataExchange != null)
				workspace.Application.DataExchange.PublishResults(workspace);
		}
	}
}
