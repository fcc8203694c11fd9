/*
 * Menu command that creates a new workspace through the application and is enabled only when no
 * cloud mode is active.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;

namespace Lorvitor.Dalbevik.Commands
{
    public class NewWorkspaceCommand : MenuCommand
    {
        public NewWorkspaceCommand(ToolStripMenuItem item)
            : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Any cloud mode other than None disables the item; the check reruns each time the
            // parent menu opens.
            Enabled = Constants.Settings.CloudMode == Lorvitor.ComponentModel.Mode.CloudMode.None;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            workspace.Application.NewWorkspace(false);
#pragma warning disable VSTHRD103 // Call async methods when in an async method
            return Task.CompletedTask;
#pragma warning restore VSTHRD103 // Call async methods when in an async method
        }
    }
}
