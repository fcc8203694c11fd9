/*
 * Menu command for a help item whose Execute does nothing and returns an already completed task.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;

namespace BraneRix.Viewer
{
    public class HelpCommand : MenuCommand
    {
        public HelpCommand (ToolStripMenuItem item) : base (item)
        {
        }

        protected override System.Threading.Tasks.Task Execute (IWorkspace workspace)
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
