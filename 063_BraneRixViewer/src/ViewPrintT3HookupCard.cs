/*
 * Always-enabled menu command that opens the hookup document through
 * AppUtilities.LaunchHookupDocument, ignoring the workspace it is given.
 */
using BraneRix.ComponentModel;
using System;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
	public class ViewPrintT3HookupCard : MenuCommand
	{
		public ViewPrintT3HookupCard(ToolStripMenuItem item) : base(item) 
		{
		}
        public ViewPrintT3HookupCard(String recordingPath)
            : base(null)
        {

        }

		protected override void UpdateUI(IWorkspace workspace)
		{
			this.Enabled = true;
		}

		protected override void Execute(IWorkspace workspace)
		{
            AppUtilities.LaunchHookupDocument();
		}
	}
}
