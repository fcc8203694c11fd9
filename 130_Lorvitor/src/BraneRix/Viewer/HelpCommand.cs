using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Help menu item; running it does nothing.
    /// </summary>
    public class HelpCommand : MenuCommand
    {
        public HelpCommand (ToolStripMenuItem item) : base (item)
        {
        }

        protected override void Execute (IWorkspace workspace)
        {
        }
    }
}
