/*
 * Closes the current recording and creates a new one once the app service's close-and-save prompt
 * returns true, then forces a full garbage collection; enabled only while a workspace is loaded.
 */
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using System;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
	public class CloseWithoutSavingCommand : MenuCommand
	{
		public CloseWithoutSavingCommand(ToolStripMenuItem menuItem) : base(menuItem)
		{
		}

		protected override void Execute(IWorkspace workspace)
		{
			IAppService appService = (IAppService)workspace.GetService(typeof(IAppService));
			if(appService.AskUserIfHeWantsToCloseAndSaveWorkspace())
			{
				appService.CloseRecordingAndCreateNew();
				// Collect, wait for finalizers, collect again: objects released by finalizers run
				// in the first pass are reclaimed in the second.
				GC.Collect();
				GC.WaitForPendingFinalizers();			
				GC.Collect();
			}
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			if(workspace.IsLoaded)
				this.Enabled = true;
			else
				this.Enabled = false; 
		}
	}
}
