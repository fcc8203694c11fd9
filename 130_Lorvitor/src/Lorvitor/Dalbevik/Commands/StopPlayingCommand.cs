/*
 * Provides a menu item that sets the active sheet's playback mode to Stopped and stays checked
 * while the active signal sheet is stopped. ActiveDocumentChanged moves the PlayBackModeChanged
 * subscription from the old sheet to the new one. That way the check mark follows mode changes
 * made elsewhere.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
    public class StopPlayingCommand : MenuCommand
    {
        public StopPlayingCommand(IWorkspace workspace, ToolStripMenuItem item) : base(item)
        {
        }

        protected override Task Execute(IWorkspace workspace)
        {
            var document = workspace.ActiveSheet as IPlaybackSheet;
            document.PlayBackMode = PlayBackMode.Stopped;
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var signalSheet = workspace.ActiveSignalSheet;
            // Without an active signal sheet the item is unchecked and disabled.
            if (signalSheet != null)
            {
                Enabled = true;
                if (signalSheet.PlayBackMode == PlayBackMode.Stopped)
                {
                    Checked = true;
                }
                else
                {
                    Checked = false;
                }
            }
            else
            {
                Checked = false;
                Enabled = false;
            }
        }

        /// <summary>
        /// A playback-mode change on the subscribed sheet re-runs UpdateUI against the manager's
        /// workspace.
        /// </summary>
        private void OnPlayBackModeChanged(object sender, EventArgs e)
        {
            UpdateUI(Manager.Workspace);
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            var oldsheet = oldDocument as IPlaybackSheet;
            var newsheet = newDocument as IPlaybackSheet;
            if (newsheet != null)
            {
                newsheet.PlayBackModeChanged += OnPlayBackModeChanged;
            }

            if (oldsheet != null)
            {
                oldsheet.PlayBackModeChanged -= OnPlayBackModeChanged;
            }

            // The UI is refreshed after the subscriptions are swapped, so the state matches the
            // newly active sheet.
            UpdateUI();
        }
    }
}
