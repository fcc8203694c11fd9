/*
 * Drives a toolbar toggle button that switches the active playback sheet between real-time
 * playback and stopped. A click runs Execute, which chooses the mode from the button's checked
 * state and then refreshes the button. UpdateUI also runs whenever the active sheet's playback
 * mode changes, because ActiveDocumentChanged keeps that event subscribed on the newly active
 * sheet only. Visibility here depends only on whether a playback sheet is active, not on
 * recording.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.Dalbevik.Commands
{
    public class PlayRealTimeCommand : BraneRix.UI.Core.Command
    {
        #region Fields

        private readonly ToolStripButton _button;

        #endregion

        #region Init

        public PlayRealTimeCommand(IWorkspace workspace, ToolStripButton button)
        {
            _button = button;
            _button.Click += OnButtonClick;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            Execute(Manager.Workspace);
        }

        public override void Close()
        {
            _button.Click -= OnButtonClick;
        }

        #endregion

        #region Overrides

        protected override Task Execute(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IPlaybackSheet;
            // Without an active playback sheet a click does nothing.
            if (sheet == null)
            {
                return Task.CompletedTask;
            }
            if (sheet.IsTimeSynched)
            {
                // Checked means real-time playback is on, so a click toggles: checked goes to
                // Stopped, unchecked to PlayRealTime; time-synched sheets change the shared
                // workspace mode instead of their own.
                sheet.Workspace.SynchedPlaybackMode = Checked ? PlayBackMode.Stopped : PlayBackMode.PlayRealTime;
            }
            else
            {
                sheet.PlayBackMode = Checked ? PlayBackMode.Stopped : PlayBackMode.PlayRealTime;
            }
            UpdateUI(Manager.Workspace);
            return Task.CompletedTask;
        }


        protected override void UpdateUI(IWorkspace workspace)
        {
            // The audio icon is shown only for a loaded recording with audio that is not being
            // recorded live; every other case, including an unloaded workspace, gets the plain
            // real-time icon.
            if (workspace.IsLoaded && workspace.Recording.HasAudio() && workspace.DeviceStatus != DeviceStatus.Recording)
            {
                _button.Image = Images.Play_W_Audio;
            }
            else
            {
                _button.Image = Images.Play_Realtime;
            }
            var sheet = workspace.ActiveSheet as IPlaybackSheet;
            Visible = sheet != null;
            if (sheet != null && sheet.PlaybackEnabled)
            {
                Enabled = true;
                // Checked mirrors the sheet's own mode, so switching the sheet to real time
                // elsewhere also checks the button.
                Checked = (sheet.PlayBackMode == PlayBackMode.PlayRealTime);
            }
            else
            {
                Enabled = false;
                Checked = false;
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

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            var newDoc = newDocument as IPlaybackSheet;
            if (newDoc != null)
            {
                newDoc.PlayBackModeChanged += OnPlaybackModeChanged;
            }
            var oldDoc = oldDocument as IPlaybackSheet;
            if (oldDoc != null)
            {
                oldDoc.PlayBackModeChanged -= OnPlaybackModeChanged;
            }
            UpdateUI();
        }

        private void OnPlaybackModeChanged(object sender, EventArgs e)
        {
            UpdateUI(Manager.Workspace);
        }

        public override bool Visible
        {
            get => _button.Visible;
            set => _button.Visible = value;
        }

        public override string Text
        {
            get => _button.Text;
            set => _button.Text = value;
        }

        #endregion
    }
}
