/*
 * Calls CloseRecordingAndCreateNew on the workspace's application service and then forces a full
 * garbage collection. The command is enabled only while a recording is loaded.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.ApplicationModel;
using BraneRix.Viewer;

namespace BraneRix.Viewer
{
	public class CloseRecordingCommand : MenuCommand
	{
		public CloseRecordingCommand(ToolStripMenuItem menuItem) : base(menuItem)
		{
		}

        protected override void Execute(IWorkspace workspace)
		{
            var appservice = (IAppService)workspace.GetService(typeof(IAppService));
            appservice.CloseRecordingAndCreateNew();
            
            System.GC.Collect();
            // The second collection reclaims objects that stayed alive only until their finalizers
            // ran.
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
		}

        protected override void UpdateUI(IWorkspace workspace)
		{
            if (workspace.IsLoaded)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
        }
	}
}
