/*
 * Menu command for a help item whose Execute is empty, so invoking it does nothing here.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class HelpCommand : MenuCommand
    {
        public HelpCommand(ToolStripMenuItem item)
            : base(item)
        {

        }

        protected override void Execute(IWorkspace workspace)
        {
        }
    }
}
