/*
 * Menu command that lets the user pick a recording and opens it, showing a warning box if the
 * recording is in use elsewhere or if any exception is thrown.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;

namespace Lorvitor.Dalbevik.Commands
{
    public class OpenRecordingCommand : MenuCommand
    {
        public OpenRecordingCommand(ToolStripMenuItem item)
            : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Visible = true;
            // Always visible; enabled only when no cloud mode is active.
            Enabled = Constants.Settings.CloudMode == Lorvitor.ComponentModel.Mode.CloudMode.None;
        }

        protected override async Task Execute(IWorkspace workspace)
        {
            try
            {
                var browser = (IRecordingBrowser) workspace.GetService(typeof(IRecordingBrowser));
                var scanResult = browser.BrowseForRecording();
                if (scanResult != null)
                {
                    // A loaded workspace passes the result to the application's Open. An unloaded
                    // one opens it itself, and that call is awaited.
                    if (workspace.IsLoaded)
                    {
                        workspace.Application.Open(scanResult);
                    }
                    else
                    {
                        await workspace.Open(scanResult);
                    }
                }

                // Checked after any open attempt, including when browsing returned null, so it
                // reports the workspace's status at that point.
                if (workspace.OpenStatus == OpenStatus.InUse)
                {
                    MessageBoxEx.Show(Strings.CantOpenRecordingBecauseInUseElseWhere, Strings.CantOpenRecording, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            catch (Exception e)
            {
                // Exceptions from browsing or opening are shown rather than rethrown.
                MessageBoxEx.Show(null, e, Resources.Strings.CouldNotOpenRecording, Resources.Strings.WarningCaption, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }
    }
}
