/*
 * Toggles swipe ("DropDown") playback for the active playback sheet from a toolbar button. A
 * button click flips the button's checked state and writes the matching mode straight to the
 * active sheet. Execute instead chooses between the workspace's synched mode and the sheet's own
 * mode by IsTimeSynched, then refreshes. UpdateUI shows the button only while the current device
 * is recording, and it enables and checks the button from the sheet's mode. Recording-status
 * changes are posted to the UI through a hidden control, and ActiveDocumentChanged keeps the
 * mode-change handler on the active sheet. Close detaches the recording and click handlers.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using System.Resources;
using BraneRix.CommonStrings;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
	public class PlayWithSwipeCommand : Command
    {
        private ToolStripButton _button;
        /// <summary>
        /// Hidden control that posts refreshes onto the thread that created it.
        /// </summary>
        mControl _control;
        public PlayWithSwipeCommand(IWorkspace workspace, ToolStripButton  button)
            
        {
			_button = button;
            _button.Click += OnButtonClick;
			workspace.RecordingStatusChanged += OnWorkspaceRecordingStatus;
			_control = new mControl(this);
		}

        private void OnWorkspaceRecordingStatus(object sender, EventArgs e)
        {
            // Posted with BeginInvoke rather than run inside the event handler.
            _control.UpdateUI();
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
			IPlaybackSheet sheet = Manager.Workspace.ActiveSheet as IPlaybackSheet;
			// Flips the checked state first; the mode below is then chosen from the new state,
			// e.g. unchecked becomes checked and sets DropDown.
			Checked = !Checked;
			if (Checked)
				sheet.PlayBackMode = PlayBackMode.DropDown;
			else
				sheet.PlayBackMode = PlayBackMode.Standard;
		}

        public override void Close()
        {
			Manager.Workspace.RecordingStatusChanged -= OnWorkspaceRecordingStatus;
            _button.Click -= OnButtonClick;
		}

        protected override void Execute(IWorkspace workspace)
		{
			IPlaybackSheet sheet = workspace.ActiveSheet as IPlaybackSheet;
			// Time-synched sheets take their mode from the workspace, so the workspace value is
			// set for them.
			if (sheet.IsTimeSynched)
			{
				// A checked button means DropDown is active, so Execute goes back to Standard; an
				// unchecked one switches to DropDown.
				if (Checked)
					sheet.Workspace.SynchedPlaybackMode = PlayBackMode.Standard;
				else
					sheet.Workspace.SynchedPlaybackMode = PlayBackMode.DropDown;
			}
			else
			{
				if (Checked)
					sheet.PlayBackMode = PlayBackMode.Standard;
				else
					sheet.PlayBackMode = PlayBackMode.DropDown;
			}

            UpdateUI(Manager.Workspace);
		}
        protected override void UpdateUI(IWorkspace workspace)
		{
			IPlaybackSheet sheet = workspace.ActiveSheet as IPlaybackSheet;
			// Enabled only for an active playback sheet with playback enabled while the device
			// records; otherwise the button is unchecked and disabled.
			if (sheet != null && sheet.PlaybackEnabled && workspace.CurrentDevice.IsRecording())
			{
				Enabled = true;
				// Checked exactly when the sheet's own mode is DropDown.
				if (sheet.PlayBackMode == PlayBackMode.DropDown)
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

			// Visibility follows recording alone, so a disabled button can still be visible.
			if (workspace.CurrentDevice.IsRecording())
				Visible = true;
			else
				Visible = false;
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
		private void OnPlaybackModeChanged(object sender, EventArgs e)
		{
			// Keeps the button in step when the active sheet's mode changes elsewhere.
			UpdateUI(Manager.Workspace);
		}
		public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
		{
			IPlaybackSheet oldPB = oldDocument as IPlaybackSheet;
			IPlaybackSheet newPB = newDocument as IPlaybackSheet;
			if (newPB != null)
			{
				// The handler is added to the new sheet and removed from the old, so it follows
				// the active document.
				newPB.PlayBackModeChanged += OnPlaybackModeChanged;
			}
			if (oldPB != null)
			{
				oldPB.PlayBackModeChanged -= OnPlaybackModeChanged;
			}
			// Refreshes at once for the newly active sheet.
			base.UpdateUI();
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
	

		/// <summary>
		/// Window-less helper that marshals refresh calls onto its own thread.
		/// </summary>
		class mControl : Control
		{
			PlayWithSwipeCommand _m;
			public mControl(PlayWithSwipeCommand c)
			{
				// Creates the handle up front because BeginInvoke throws on a control without one.
				CreateHandle();
				_m = c;
			}
			public void UpdateUI()
			{
				// Queues the refresh and returns immediately.
				this.BeginInvoke(new Action(OnUpdateUI));
			}

			private void OnUpdateUI()
			{
				_m.UpdateUI();
			}
		}
    }
}
