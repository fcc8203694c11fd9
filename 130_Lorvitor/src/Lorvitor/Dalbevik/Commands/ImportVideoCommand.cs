/*
 * Menu command that runs the video import wizard and, when it ends with OK, shows a progress
 * dialog built on the same bridge.
 */
using Mode = Lorvitor.ComponentModel.Mode;
using Constants = Lorvitor.ComponentModel.Constants;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls.VideoImport;

namespace Lorvitor.Dalbevik.Commands
{
    public class ImportVideoCommand : MenuCommand
    {
        public ImportVideoCommand(ToolStripMenuItem item) : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Same enabling rule as recording import: a loaded workspace, an active sheet and
            // CloudMode None.
            if (!workspace.IsLoaded || workspace.ActiveSheet == null || Constants.Settings.CloudMode != Mode.CloudMode.None)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            var w32Window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            // One VideoImportBridge is passed to both dialogs, so the progress dialog gets the
            // same object the wizard used.
            var bridge = new VideoImportBridge(workspace);

            using (var dialog = new VideoImportWizardDialog(bridge))
            {
                if (dialog.ShowDialog(w32Window) == DialogResult.OK)
                {

                    // Opens only after the wizard returns OK, while the wizard is not yet
                    // disposed.
                    using (var d = new ImportVideoProgressDialog(bridge))
                    {
                        d.ShowDialog(w32Window);
                    }
                }
            }

            return Task.CompletedTask;
        }
    }
}
