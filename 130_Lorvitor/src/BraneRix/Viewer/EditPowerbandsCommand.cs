/*
 * Menu command that opens the powerbands dialog. It is always enabled, whether or not a workspace
 * is loaded, and returns an already finished task.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
    public class EditPowerbandsCommand : MenuCommand
    {
        public EditPowerbandsCommand(ToolStripMenuItem item) : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            workspace.Dialogs.Show(DialogID.Powerbands);
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
