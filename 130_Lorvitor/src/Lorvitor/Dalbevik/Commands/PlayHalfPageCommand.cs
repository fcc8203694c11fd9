/*
 * Drives a toolbar toggle button that switches the active playback sheet between half-page
 * playback and stopped. A click runs Execute, which reads the button's checked state to pick the
 * new mode and then refreshes the button. UpdateUI recomputes checked, enabled and visible from
 * the active sheet and the current device's recording state. It runs after Execute and whenever
 * the active sheet's playback mode changes, and a workspace recording-status change posts a
 * refresh through a hidden helper control. ActiveDocumentChanged moves the mode-change
 * subscription to the newly active sheet.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.UI;

namespace Lorvitor.Dalbevik.Commands
{
    public class PlayHalfPageCommand : BraneRix.UI.Core.Command
    {
        #region init

        private readonly ToolStripButton _button;
        /// <summary>
        /// Hidden helper used only to post refreshes for recording-status events onto the thread
        /// that created its handle.
        /// </summary>
        private readonly mControl _control;

        public PlayHalfPageCommand(IWorkspace workspace, ToolStripButton button)
        {
            _button = button;
            _button.Click += OnButtonClick;
            workspace.RecordingStatusChanged += OnWorkspaceRecordingStatus;
            _control = new mControl(this);
        }

        private void OnWorkspaceRecordingStatus(object sender, EventArgs e)
        {
            // Posted through BeginInvoke rather than refreshed directly, so the refresh runs on
            // the helper control's thread whichever thread raised the event.
            _control.UpdateUI();
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            Execute(Manager.Workspace);
        }

        public override void Close()
        {
            Manager.Workspace.RecordingStatusChanged -= OnWorkspaceRecordingStatus;
            _button.Click -= OnButtonClick;
        }

        #endregion

        #region overrides

        protected override Task Execute(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IPlaybackSheet;
            // Time-synched sheets share one workspace-wide mode, so the mode is set there and not
            // on the single sheet.
            if (sheet.IsTimeSynched)
            {
                // Checked means half-page playback is running, so a click while checked stops it
                // and otherwise starts it.
                if (Checked)
                {
                    sheet.Workspace.SynchedPlaybackMode = PlayBackMode.Stopped;
                }
                else
                {
                    sheet.Workspace.SynchedPlaybackMode = PlayBackMode.PlayHalfPage;
                }
            }
            else
            {
                if (Checked)
                {
                    sheet.PlayBackMode = PlayBackMode.Stopped;
                }
                else
                {
                    sheet.PlayBackMode = PlayBackMode.PlayHalfPage;
                }
            }
            UpdateUI(Manager.Workspace);
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IPlaybackSheet;
            // All three must hold for the button to be usable: a playback sheet is active, it
            // allows playback, and the current device is recording.
            if (sheet != null && sheet.PlaybackEnabled && workspace.CurrentDevice.IsRecording())
            {
                Enabled = true;
                if (sheet.PlayBackMode == PlayBackMode.PlayHalfPage)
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
            // Visibility depends only on recording, so while recording the button shows even when
            // it is disabled for lack of a playback sheet.
            if (workspace.CurrentDevice.IsRecording())
            {
                Visible = true;
            }
            else
            {
                Visible = false;
            }
        }

        public override bool Checked
        {
            get => _button.Checked;
            set => _button.Checked = value;
        }

        public override bool Enabled
        {
            get => _button.Enabled;
            set => _button.Enabled = value;
        }

        public override bool Visible
        {
            get => _button.Visible;
            set => _button.Visible = value;
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            var oldSheet = oldDocument as IPlaybackSheet;
            var sheet = newDocument as IPlaybackSheet;
            // Only the active sheet keeps a handler, so mode changes on inactive sheets do not
            // touch this button.
            if (sheet != null)
            {
                sheet.PlayBackModeChanged += OnPlaybackModeChanged;
            }
            if (oldSheet != null)
            {
                oldSheet.PlayBackModeChanged -= OnPlaybackModeChanged;
            }
            UpdateUI();
        }

        private void OnPlaybackModeChanged(object sender, EventArgs e)
        {
            UpdateUI(Manager.Workspace);
        }

        #endregion

        #region overrides

        public override string Text
        {
            get => _button.Text;
            set => _button.Text = value;
        }

        #endregion

        private class mControl : Control
        {
            private readonly PlayHalfPageCommand _m;

            public mControl(PlayHalfPageCommand c)
            {
                // Forces the window handle to exist now; BeginInvoke needs a handle and marshals
                // to the thread that created it.
                CreateHandle();
                _m = c;
            }

            public void UpdateUI()
            {
                BeginInvoke(new Action(OnUpdateUI));
            }

            private void OnUpdateUI()
            {
                _m.UpdateUI();
            }
        }
    }
}
