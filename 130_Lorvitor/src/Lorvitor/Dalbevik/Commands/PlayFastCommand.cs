/*
 * Drives a toolbar toggle that switches the active playback sheet between fast play and stopped.
 * UpdateUI recomputes the button from the active signal sheet, the workspace load state and
 * whether the current device is recording. Refreshes come from clicks, from recording-status
 * events passed through a hidden control, and from PlayBackModeChanged on whichever playback sheet
 * is active.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class PlayFastCommand : Command
    {
        private ToolStripButton _button;
        private mControl _control;

        public PlayFastCommand(IWorkspace workspace, ToolStripButton button)
        {
            _button = button;
            _button.Click += OnButtonClick;
            workspace.RecordingStatusChanged += OnWorkspaceRecordingStatusChanged;
            // The helper control creates its window handle here, on the constructing thread, so
            // later refreshes can be posted to that thread.
            _control = new mControl(this);
        }

        private void OnWorkspaceRecordingStatusChanged(object sender, OnlineStatusChangeEventArgs e)
        {
            // Status events go through the control's BeginInvoke, so the refresh runs
            // asynchronously on the control's thread.
            _control.UpdateUI();
        }

        private async void OnButtonClick(object sender, System.EventArgs e)
        {
            await Invoke();
        }

        public override void Close()
        {
            Manager.Workspace.RecordingStatusChanged -= OnWorkspaceRecordingStatusChanged;
            _button.Click -= OnButtonClick;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            if (workspace.ActiveSheet is IPlaybackSheet playbackSheet)
            {
                if (playbackSheet.IsTimeSynched)
                {
                    // A checked button means fast play is on, so a click stops playback; otherwise
                    // it starts fast play. Time-synched sheets set the workspace's
                    // SynchedPlaybackMode instead of their own mode.
                    playbackSheet.Workspace.SynchedPlaybackMode = Checked ? PlayBackMode.Stopped : PlayBackMode.PlayFast;
                }
                else
                {
                    playbackSheet.PlayBackMode = Checked ? PlayBackMode.Stopped : PlayBackMode.PlayFast;
                }
            }

            UpdateUI(Manager.Workspace);
#pragma warning disable VSTHRD103 // Call async methods when in an async method
            return Task.CompletedTask;
#pragma warning restore VSTHRD103 // Call async methods when in an async method
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var signalSheet = workspace.ActiveSignalSheet;
            _button.Visible = signalSheet != null && !workspace.IsLoaded ||
                              !workspace.CurrentDevice.IsRecording();

            // Only a loaded, non-overview signal sheet can enable the button. While the device
            // records or the workspace isn't loaded, it stays disabled but still shows whether
            // that sheet is in PlayFast.
            if (signalSheet != null && !signalSheet.IsOverviewSheet && signalSheet.IsLoaded)
            {
                var mode = ((IPlaybackSheet) signalSheet).PlayBackMode;
                if (workspace.CurrentDevice.IsRecording() || !workspace.IsLoaded)
                {
                    Enabled = false;
                }
                else
                {
                    Enabled = true;
                }

                if (mode == PlayBackMode.PlayFast)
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
                // Without such a sheet the button is unchecked and disabled.
                Checked = false;
                Enabled = false;
            }
        }

        public override bool Checked
        {
            get { return _button.Checked; }
            set { _button.Checked = value; }
        }

        public override bool Visible
        {
            get { return _button.Visible; }
            set { _button.Visible = value; }
        }

        public override bool Enabled
        {
            get { return _button.Enabled; }
            set { _button.Enabled = value; }
        }

        private void OnPlaymodeChanged(object sender, EventArgs e)
        {
            UpdateUI(Manager.Workspace);
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            IPlaybackSheet oldPlaybackDoc = oldDocument as IPlaybackSheet;
            IPlaybackSheet newPlaybackDoc = newDocument as IPlaybackSheet;
            // The new sheet is subscribed before the old one is unsubscribed; if both are the same
            // sheet, its single handler survives the pair of calls.
            if (newPlaybackDoc != null)
            {
                newPlaybackDoc.PlayBackModeChanged += OnPlaybackModeChanged;
            }

            if (oldPlaybackDoc != null)
            {
                oldPlaybackDoc.PlayBackModeChanged -= OnPlaybackModeChanged;
            }

            base.UpdateUI();
        }

        private void OnPlaybackModeChanged(object sender, EventArgs e)
        {
            UpdateUI(Manager.Workspace);
        }

        public override string Text
        {
            get { return _button.Text; }
            set { _button.Text = value; }
        }

        /// <summary>
        /// Hidden control whose only job is to run the command's parameterless UpdateUI on the
        /// thread that created its handle.
        /// </summary>
        private class mControl : Control
        {
            private PlayFastCommand _m;

            public mControl(PlayFastCommand c)
            {
                CreateHandle();
                _m = c;
            }

            public void UpdateUI()
            {
                BeginInvoke((Action) OnUpdateUI);
            }

            private void OnUpdateUI()
            {
                _m.UpdateUI();
            }
        }
    }
}
