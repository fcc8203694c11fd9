/*
 * Toolbar toggle between real-time playback and off for the active playback sheet, working like
 * the fast-play command but with PlayBackMode.RealTime. A click calls Execute directly with
 * Manager.Workspace. Execute sets the mode for the whole workspace when the sheet is time synched,
 * otherwise for the sheet alone, and then refreshes the button. UpdateUI also runs when the active
 * sheet's playback mode changes, through the subscription moved in ActiveDocumentChanged. The
 * overridden properties read and write the button.
 */
using System;

using System.Windows.Forms;

using BraneRix.UI.Core;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class PlayRealTimeCommand : Command
    {
        private ToolStripButton _button;

        public PlayRealTimeCommand (IWorkspace workspace, ToolStripButton button)
        {
            _button = button;
            _button.Click += OnButtonClick;
        }

        void OnButtonClick (object sender, EventArgs e)
        {
            Execute (Manager.Workspace);
        }

        public override void Close ()
        {
            _button.Click -= OnButtonClick;
        }

        protected override void Execute (IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IPlaybackSheet;

            // A checked button means real-time play is on, so the click turns it off; otherwise
            // the click selects RealTime.
            if (sheet.IsTimeSynched)
            {
                if (Checked) sheet.Workspace.SynchedPlaybackMode = PlayBackMode.Off;
                else sheet.Workspace.SynchedPlaybackMode = PlayBackMode.RealTime;
            }
            else
            {
                if (Checked) sheet.PlayBackMode = PlayBackMode.Off;
                else sheet.PlayBackMode = PlayBackMode.RealTime;
            }

            UpdateUI (Manager.Workspace);
        }

        protected override void UpdateUI (IWorkspace workspace)
        {
            // Shows the audio play image when a loaded recording has audio. IsLoaded is tested
            // first, so Recording is queried only for a loaded workspace.
            if (workspace.IsLoaded && workspace.Recording.HasAudio ())
                _button.Image = Viewer.Properties.Resources.playwaudio;
            else 
                _button.Image = Viewer.Properties.Resources.play_realtime;

            var sheet = workspace.ActiveSheet as IPlaybackSheet;

            // Hidden when the active sheet does not support playback. Enabled only when the sheet
            // also reports PlaybackEnabled, and checked only in RealTime mode.
            Visible = (sheet != null);

            if (sheet != null && sheet.PlaybackEnabled)
            {
                Enabled = true;

                if (sheet.PlayBackMode == PlayBackMode.RealTime) Checked = true;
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

        public override void ActiveDocumentChanged (ISheet newDocument, ISheet oldDocument)
        {
            var old = oldDocument as IPlaybackSheet;
            var cur = newDocument as IPlaybackSheet;

            // Subscribes to the new sheet and unsubscribes from the old one, so refreshes follow
            // mode changes of the active sheet only.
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
    }
}
