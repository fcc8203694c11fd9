/*
 * Drives a toolbar toggle button for swipe playback on the active playback sheet while the current
 * device is recording. A button click flips the checked state itself and sets the sheet's own
 * playback mode from it. Execute instead chooses the mode from the checked state and routes
 * time-synched sheets through the workspace-wide mode. UpdateUI recomputes checked, enabled and
 * visible; it runs after Execute and on playback-mode changes of the active sheet, and a workspace
 * recording-status change posts a refresh through a hidden helper control.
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
    public class PlayWithSwipeCommand : BraneRix.UI.Core.Command
    {
        #region Init

        private readonly ToolStripButton _button;
        private readonly mControl _control;

        public PlayWithSwipeCommand(IWorkspace workspace, ToolStripButton button)
        {
            _button = button;
            _button.Click += OnButtonClick;
            workspace.RecordingStatusChanged += OnWorkspaceRecordingStatus;
            // The helper's constructor creates its window handle, so later BeginInvoke calls can
            // post to the thread running this constructor.
            _control = new mControl(this);
        }

        private void OnWorkspaceRecordingStatus(object sender, EventArgs e)
        {
            _control.UpdateUI();
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            var sheet = Manager.Workspace.ActiveSheet as IPlaybackSheet;
            // The checked state is flipped first and then read, so a click on an unchecked button
            // starts swipe playback and a click on a checked one stops it; the mode is set on the
            // sheet itself, not on the shared synched mode.
            Checked = !Checked;
            sheet.PlayBackMode = Checked ? PlayBackMode.PlayWithSwipe : PlayBackMode.Stopped;
        }

        public override void Close()
        {
            Manager.Workspace.RecordingStatusChanged -= OnWorkspaceRecordingStatus;
            _button.Click -= OnButtonClick;
        }

        #endregion

        #region Overrides

        protected override Task Execute(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IPlaybackSheet;
            if (sheet.IsTimeSynched)
            {
                // Here checked means swipe playback is already running, so it is stopped;
                // otherwise it starts.
                sheet.Workspace.SynchedPlaybackMode = Checked ? PlayBackMode.Stopped : PlayBackMode.PlayWithSwipe;
            }
            else
            {
                sheet.PlayBackMode = Checked ? PlayBackMode.Stopped : PlayBackMode.PlayWithSwipe;
            }
            UpdateUI(Manager.Workspace);
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IPlaybackSheet;
            // Usable only with an active playback sheet that allows playback while the current
            // device records; otherwise the button is unchecked and disabled.
            if (sheet != null && sheet.PlaybackEnabled && workspace.CurrentDevice.IsRecording())
            {
                Enabled = true;
                if (sheet.PlayBackMode == PlayBackMode.PlayWithSwipe)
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
            // Visibility follows recording alone, independent of the sheet checks above.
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

        private void OnPlaybackModeChanged(object sender, EventArgs e)
        {
            UpdateUI(Manager.Workspace);
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            var oldSheet = oldDocument as IPlaybackSheet;
            var sheet = newDocument as IPlaybackSheet;
            // Subscribing the new sheet and dropping the old one keeps refreshes tied to the
            // currently active sheet.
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

        #endregion

        #region Overrides

        public override string Text
        {
            get => _button.Text;
            set => _button.Text = value;
        }

        #endregion

        private class mControl : Control
        {
            private readonly PlayWithSwipeCommand _m;

            public mControl(PlayWithSwipeCommand c)
            {
                CreateHandle();
                _m = c;
            }

            public void UpdateUI()
            {
                // Queues the refresh on the thread that created this control's handle instead of
                // running it on the caller's thread.
                BeginInvoke(new Action(OnUpdateUI));
            }

            private void OnUpdateUI()
            {
                _m.UpdateUI();
            }
        }
    }
}
