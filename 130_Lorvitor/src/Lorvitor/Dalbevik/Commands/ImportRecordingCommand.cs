/*
 * Menu command for importing a recording. The user picks one in OpenRecordingDialog and confirms
 * with a Yes/No box, and ImportRecordingDialog is then shown modally with that scan result.
 */
using System.Threading.Tasks;
using Mode = Lorvitor.ComponentModel.Mode;
using Constants = Lorvitor.ComponentModel.Constants;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;

namespace Lorvitor.Dalbevik.Commands
{
    public class ImportRecordingCommand : MenuCommand
    {
        public ImportRecordingCommand(ToolStripMenuItem item) : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Enabled only for a loaded workspace with an active sheet and CloudMode set to None.
            if (!workspace.IsLoaded || workspace.ActiveSheet == null || Constants.Settings.CloudMode != Mode.CloudMode.None)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }
        protected override Task Execute(IWorkspace workspace)
        {
            // The window from the workspace services owns every dialog and message box shown here;
            // the as cast leaves it null if the service is not an IWin32Window.
            var w32Window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            IScanResult result = null;

            using (var dialog = new OpenRecordingDialog(workspace))
            {
                // If cancel return with no Result
                if (dialog.ShowDialog(w32Window) == DialogResult.OK)
                {
                    result = dialog.Result;
                }
            }
            
            // A picker closed without OK leaves result null and ends the command with no further
            // dialogs.
            if (result == null)
            {
                return Task.CompletedTask;
            }

            // Answering No stops before ImportRecordingDialog opens.
            if (MessageBoxEx.Show(w32Window, "Import?", Strings.ImportRecording, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return Task.CompletedTask;
            }

            using (var dialog = new ImportRecordingDialog(workspace, result))
            {
                dialog.ShowDialog(w32Window);
            }

            return Task.CompletedTask;
        }
    }
}
