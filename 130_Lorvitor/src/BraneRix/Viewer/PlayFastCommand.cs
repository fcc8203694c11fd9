/*
 * Toolbar toggle that switches the active playback sheet between fast play and off. When the sheet
 * is time synched the mode is set for the whole workspace, otherwise for that sheet alone.
 * UpdateUI derives the button's visibility, enabled state and check state from the active signal
 * sheet, whether the workspace is loaded, and whether the current device is recording. It runs
 * again on playback mode changes of the active sheet, subscribed in ActiveDocumentChanged, and on
 * recording status changes, which are posted through a hidden control. Checked, Visible, Enabled
 * and Text read and write the button directly.
 */
using System;

using System.Windows.Forms;

using BraneRix.UI.Core;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class PlayFastCommand : Command
    {
        private ToolStripButton _button;
        /// <summary>
        /// Hidden control used only to post UpdateUI onto the thread that created its handle, so
        /// recording status events are not handled inline.
        /// </summary>
        private mControl _control;

        public PlayFastCommand (IWorkspace workspace, ToolStripButton button)
        {
            _button = button;
            _button.Click += OnButtonClick;
            workspace.RecordingStatusChanged += OnWorkspaceRecordingStatusChanged;
            _control = new mControl (this);
        }

        void OnWorkspaceRecordingStatusChanged (object sender, EventArgs e)
        {
            _control.UpdateUI();
        }

        void OnButtonClick (object sender, EventArgs e)
        {
            Invoke ();
        }

        public override void Close ()
        {
            Manager.Workspace.RecordingStatusChanged -= OnWorkspaceRecordingStatusChanged;
            _button.Click -= OnButtonClick;
        }

        protected override void Execute (IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IPlaybackSheet;

            // Clicking a checked button turns playback off; clicking an unchecked one starts fast
            // play.
            if (sheet.IsTimeSynched)
            {
                if (Checked) sheet.Workspace.SynchedPlaybackMode = PlayBackMode.Off;
                else sheet.Workspace.SynchedPlaybackMode = PlayBackMode.FastPlay;
            }
            else
            {
                if (Checked) sheet.PlayBackMode = PlayBackMode.Off;
                else sheet.PlayBackMode = PlayBackMode.FastPlay;
            }

            UpdateUI (Manager.Workspace);
        }

        protected override void UpdateUI (IWorkspace workspace)
        {
            var sheet = workspace.ActiveSignalSheet;

            // Because && binds tighter than ||, the button is shown when the device is not
            // recording, or when a signal sheet is active and the workspace is not loaded.
            _button.Visible = sheet != null && !workspace.IsLoaded || !workspace.CurrentDevice.IsRecording();

            if (sheet != null && !sheet.IsOverviewSheet && sheet.IsLoaded)
            {
                PlayBackMode mode = sheet.PlayBackMode;

                // Enabled only while the device is not recording and the workspace is loaded;
                // checked only when the active signal sheet's mode is FastPlay.
                if (workspace.CurrentDevice.IsRecording() || !workspace.IsLoaded)
                    Enabled = false;
                else
                    Enabled = true;

                if (mode == PlayBackMode.FastPlay) Checked = true;
                else Checked = false;
            }
            else
            {
                Checked = false;
                Enabled = false;
            }
        }

        public override bool Checked
        {
            get
            {
                return _button.Checked;
            }
            set
            {
                _button.Checked = value;
            }
        }

        public override bool Visible
        {
            get
            {
                return _button.Visible;
            }
            set
            {
                _button.Visible = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                return _button.Enabled;
            }
            set
            {
                _button.Enabled = value;
            }
        }

        void OnPlaymodeChanged (object sender, EventArgs e)
        {
            UpdateUI (Manager.Workspace);
        }

        public override void ActiveDocumentChanged (ISheet newDocument, ISheet oldDocument)
        {
            var old = oldDocument as IPlaybackSheet;
            var cur = newDocument as IPlaybackSheet;

            // Moves the playback mode subscription from the old sheet to the new one, so only the
            // active sheet's changes refresh the button.
            if (cur != null)
                cur.PlayBackModeChanged += OnPlaybackModeChanged;

            if (old != null)
                old.PlayBackModeChanged -= OnPlaybackModeChanged;

            UpdateUI ();
        }

        void OnPlaybackModeChanged (object sender, EventArgs e)
        {
            UpdateUI (Manager.Workspace);
        }

        public override string Text
        {
            get
            {
                return _button.Text;
            }
            set
            {
                _button.Text = value;
            }
        }

        private class mControl : System.Windows.Forms.Control
        {
            private PlayFastCommand _m;

            public mControl (PlayFastCommand c)
            {
                // Creates the window handle during construction, which BeginInvoke needs in order
                // to post to the constructing thread.
                CreateHandle ();
                _m = c;
            }

            public void UpdateUI ()
            {
                BeginInvoke (new System.Action (OnUpdateUI));
            }

            private void OnUpdateUI ()
            {
                _m.UpdateUI ();
            }
        }
    }
}
