/*
 * Toggles real-time playback from a menu item and a toolbar button whose Checked and Enabled are
 * mirrored through the overrides. A menu invocation goes through Execute, while a button click
 * flips Checked first and derives the new PlayBackMode from it. The refresh picks the button image
 * by whether the loaded recording has audio and enables the command only when the active sheet is
 * an IPlaybackSheet with PlaybackEnabled; it runs on PlayBackModeChanged and on active document
 * changes.
 */
using BraneRix.ComponentModel;
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel.Utilities;
using BraneRix.DataEngine;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
    public class PlayRealTimeCommand : MenuCommand
    {
        private ToolStripButton _button;

        public PlayRealTimeCommand(IWorkspace workspace, ToolStripMenuItem item, ToolStripButton button)
            : base(item)
        {
            this._button = button;
            this._button.Click += OnButtonClick;
            workspace.PlayBackModeChanged += OnPlaymodeChanged;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            IWorkspace workspace = Manager.Workspace;
            // The toggled check state decides the mode: checked starts PlayRealTime, unchecked
            // sets Stop.
            this.Checked = !this.Checked;

            if (this.Checked)
            {
                workspace.PlayBackMode = PlayBackMode.PlayRealTime;
            }
            else
            {
                workspace.PlayBackMode = PlayBackMode.Stop;
            }
        }

        public override void Close()
        {
            base.Close();
            this._button.Click -= OnButtonClick;
        }

        protected override void Execute(IWorkspace workspace)
        {
            // From Stop or PlayLoop playback switches to real time; from PlayRealTime or any other
            // mode it stops.
            if ((workspace.PlayBackMode == PlayBackMode.Stop) ||
                (workspace.PlayBackMode == PlayBackMode.PlayLoop))
            {
                workspace.PlayBackMode = PlayBackMode.PlayRealTime;
            }
            else
            {
                workspace.PlayBackMode = PlayBackMode.Stop;
            }

            this.UpdateUI(Manager.Workspace);
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // IsLoaded is tested first, so Recording is only read for a loaded workspace.
            if (workspace.IsLoaded && workspace.Recording.Info.HasAudio)
            {
                this._button.Image = Resources.playwaudio;
            }
            else
            {
                this._button.Image = Resources.play;
            }

            var overview = workspace.ActiveSheet as IPlaybackSheet;
            // Availability depends on the active sheet's own PlaybackEnabled flag, not on it being
            // a signal sheet.
            if ((overview != null) && overview.PlaybackEnabled)
            {

                this.Enabled = true;

                if (workspace.PlayBackMode == PlayBackMode.PlayRealTime)
                {
                    this.Checked = true;
                }
                else
                {
                    this.Checked = false;
                }
            }
            else
            {
                // Unchecked and disabled together, so the button never looks pressed while
                // unavailable.
                this.Checked = false;
                this.Enabled = false;
            }
        }

        public override bool Checked
        {
            get
            {
                return base.Checked;
            }
            set
            {
                base.Checked = value;
                this._button.Checked = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                this._button.Enabled = value;
            }
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            base.UpdateUI();
        }

        private void OnPlaymodeChanged(object sender, EventArgs e)
        {
            this.UpdateUI(Manager.Workspace);
        }
    }
}
