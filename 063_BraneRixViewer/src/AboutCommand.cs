/*
 * Binds a menu item to the shared menu-command plumbing; its Execute override has an empty body.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Viewer;

namespace BraneRix.Viewer
{
	public class AboutCommand : MenuCommand
	{
        public AboutCommand(ToolStripMenuItem item) : base(item)
		{
		}

        protected override void Execute(IWorkspace workspace)
		{
		}
	}
}
