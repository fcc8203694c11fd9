/*
 * Drives the record toolbar button. A click starts a recording, stops it, or leaves preview,
 * through the workspace's IDeviceUIHandler service. UpdateUI sets the tooltip, text, image,
 * checked and enabled state from the current device and recording. The command tracks the
 * workspace's current device as an IOnlineDevice and moves its StatusChanged and WaitingForDevice
 * subscriptions whenever that device changes. Device status changes go to a hidden control that
 * posts Start or Stop onto its own thread. Start sets the workspace status to Recording and runs a
 * one-second timer that blinks the image and refreshes the text. Stop sets the status to Idle and
 * halts the timer. Close releases the device, disposes the control and removes both handlers.
 */
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using System;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using System.Resources;
using System.Drawing;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
    public class RecordSignalsCommand : Command
    {
        ToolStripButton _button;
        /// <summary>
        /// Current device when it supports online status; null when there is no device or it is
        /// some other kind.
        /// </summary>
        IOnlineDevice _onlineDevice;
        /// <summary>
        /// Hidden control that owns the blink timer and marshals device status changes.
        /// </summary>
        mControl _toggleImageControl;
        /// <summary>
        /// Countdown suffix appended to the button text; empty when nothing is being waited for.
        /// </summary>
        private string _waitingText;

        public RecordSignalsCommand(IWorkspace workspace, ToolStripButton button)
        {
            // Created before anything else, so its handle, and the thread that posted work runs
            // on, belong to the constructing thread.
            _toggleImageControl = new mControl(this);
            _button = button;
            _button.Margin = new Padding(1,1,5,2);
            _button.Click += OnButtonClick;
            _button.ToolTipText = Strings.StartRecording;
            _button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _button.ForeColor = Color.DarkBlue;
            workspace.CurrentDeviceChanged += OnWorkspaceCurrentDeviceChanged;
        }

        void OnWorkspaceCurrentDeviceChanged(object sender, DeviceEventArgs e)
        {
            // A device that is not an IOnlineDevice yields null here, which drops the previous
            // device's handlers.
            OnlineDevice = e.Device as IOnlineDevice;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            Invoke();
        }

        public override void Close()
        {
            // Setting null unhooks the device's events before the control that handles them is
            // disposed.
            OnlineDevice = null;
            _toggleImageControl.Dispose();
            _button.Click -= OnButtonClick;
            Manager.Workspace.CurrentDeviceChanged -= OnWorkspaceCurrentDeviceChanged;
        }

        IOnlineDevice OnlineDevice
        {
            get
            {
                return _onlineDevice;
            }
            set
            {
                // Only a real change swaps subscriptions, and a change does not refresh the UI by
                // itself; assigning the same device only refreshes.
                if (_onlineDevice != value)
                {
                    //  Need to subscribe to new and unsubscribe from old device:
                    if (_onlineDevice != null)
                    {
                        _onlineDevice.StatusChanged -= OnOnlineDeviceStatusChanged;
                        _onlineDevice.WaitingForDevice -= WaitingForDevice;
                    }
                    _onlineDevice = value;
                    if (_onlineDevice != null)
                    {
                        _onlineDevice.StatusChanged += OnOnlineDeviceStatusChanged;
                        _onlineDevice.WaitingForDevice += WaitingForDevice;
                    }
                }
                else
                {
                    UpdateUI();
                }
            }
        }

        void WaitingForDevice(object sender, WaitingForDeviceEventArgs e)
        {
            // A zero waiting time clears the suffix.
            if (e.WaitingTime == TimeSpan.Zero) { _waitingText = ""; return; }
            // Time left is timeout minus time waited, e.g. a 30 s timeout after 12 s of waiting
            // shows 18s; Seconds is the seconds part of the TimeSpan, so it stays within 0 to 59.
            _waitingText = string.Format("- " + Strings.WaitingFor + ": {0}s", (e.TimeoutTime - e.WaitingTime).Seconds);
        }

        internal void ToggleRecordingImage(bool toggleMode)
        {
            // The timer alternates toggleMode, so the button switches between the plain and
            // glowing images once a second.
            if (toggleMode)
            {
                _button.Image = Resources.control_record;
            }
            else
            {
                _button.Image = Resources.control_record_glow;
            }
        }

        void OnOnlineDeviceStatusChanged(object sender, OnlineStatusChangeEventArgs e)
        {
            // Streaming maps to Stop and Standby maps to Start; other statuses change nothing, and
            // both calls post their work rather than run it here.
            if (e.Device.Status == OnlineStatus.Streaming)
            {
                _toggleImageControl.Stop(this, _button);
            }
            else if (e.Device.Status == OnlineStatus.Standby)
            {
                _toggleImageControl.Start(this, _button);
            }
        }

        protected override void Execute(IWorkspace workspace)
        {
            // Without the device UI service, a click does nothing beyond the refresh at the end.
            IDeviceUIHandler mgr = workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            if (mgr != null)
            {
                // A recording that is running or in error is handled on click; in preview mode the
                // click only turns preview off instead of calling StopRecording.
                if (workspace.CurrentDevice.IsRecordingOrInError() && workspace.Recording != null)
                {
                    if (workspace.Recording.PreviewMode)
                    {
                        workspace.Recording.PreviewMode = false;
                    }
                    else
                    {
                        mgr.StopRecording(workspace, workspace.CurrentDevice, false);
                    }

                }
                else
                {
                    IDevice device = workspace.CurrentDevice;
                    // With no device, the user is asked for one. It becomes current and is
                    // prepared, and recording starts only if preparing produced a Recording; a
                    // null choice does nothing.
                    if (device == null)
                    {
                        device = mgr.AskUserToSelectDevice(workspace);
                        if (device != null)
                        {
                            workspace.CurrentDevice = device;
                            mgr.PrepareRecording(workspace, device);
                            if (workspace.Recording != null)
                            {
                                mgr.StartRecording(workspace, workspace.CurrentDevice, false);
                            }
                        }
                    }
                    else
                    {
                        // With a device already set, the click only prepares the recording and
                        // does not start it here.
                        mgr.PrepareRecording(workspace, device);
                    }
                }
        }
        // Runs after every branch, including when the service is missing.
        UpdateUI(Manager.Workspace);
    }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Any exception thrown in these steps is swallowed, which leaves whatever settings
            // were made before it.
            try
            {
                // Tooltip follows the device state: no device asks for a selection, a recording
                // device offers stop, and any other device offers start.
                if (workspace.CurrentDevice == null)
                    _button.ToolTipText = Strings.SelectDevice;
                else
                    if (workspace.CurrentDevice.IsRecording())
                        _button.ToolTipText = Strings.StopRecording;
                    else
                        _button.ToolTipText = Strings.StartRecording;

                Visible = true;
                Enabled = true;
                // Hides the button when a loaded workspace's recording stopped more than 24 hours
                // ago, e.g. stopped 25 hours back hides it and 23 hours back keeps it.
                if (workspace.IsLoaded && DateTime.Now - workspace.Recording.StopTime > TimeSpan.FromHours(24))
                {
                    Visible = false;
                }
                UpdateButtonText();
                // Each refresh resets to the plain image; the next timer tick picks up the
                // blinking again.
                _button.Image = Resources.control_record;
                // A current device that isn't an online device leaves the button unchecked and
                // disabled, overriding the Enabled set above.
                if (_onlineDevice == null && workspace.CurrentDevice != null)
                {
                    _button.Checked = false;
                    _button.Enabled = false;
                }
                else if (_onlineDevice != null && workspace.DeviceStatus == DeviceStatus.Recording)
                {
                    _button.Checked = true;
                }
                else
                {
                    _button.Checked = false;
                }
            }
            catch
            {
                
            }
        }

        private void UpdateButtonText()
        {
            IWorkspace w = Manager.Workspace;
            string text = string.Empty;
            // Text appears only while recording. Preview shows the preview label; otherwise the
            // device's label from the device manager is used, falling back to its Name when no
            // entry matches.
            if (w.Recording != null && w.DeviceStatus == DeviceStatus.Recording)
            {
                if (w.Recording.PreviewMode)
                {
                    text = Strings.PreviewRecording;
                }
                else
                {
                    if (w.CurrentDevice != null)
                    {
                        string deviceDisplayString = w.CurrentDevice.Name;
                        IDeviceEntry entry = w.Application.DeviceManager.Devices.FindEntry(w.CurrentDevice);
                        if (entry != null)
                            deviceDisplayString = entry.Label;
                        if (!w.Recording.PreviewMode)
                            text = deviceDisplayString;
                    }
                    else
                    {
                        text = string.Empty;
                    }
                }
            }
            else
            {
                text = string.Empty;
                // Not recording also clears the countdown, so an old wait message is not shown
                // again.
                _waitingText = string.Empty;
            }
            // The countdown suffix always follows the label, and either part may be empty.
            _button.Text = text + _waitingText;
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
                try
                {
                    _button.Enabled = value;
                }
                catch { }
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



		private void OnPlaybackModeChanged(object sender, EventArgs e)
		{
			// Refreshes when the active sheet's playback mode changes.
			this.UpdateUI(Manager.Workspace);
		}
		public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
		{
			IPlaybackSheet oldPlaybackSheet = oldDocument as IPlaybackSheet;
			IPlaybackSheet newPlaybackSheet = newDocument as IPlaybackSheet;
			if (newPlaybackSheet != null)
			{
				// Moves the mode-change handler from the old sheet to the new active one.
				newPlaybackSheet.PlayBackModeChanged += OnPlaybackModeChanged;
			}
			if (oldPlaybackSheet != null)
			{
				oldPlaybackSheet.PlayBackModeChanged -= OnPlaybackModeChanged;
			}
            base.UpdateUI();
		}

        class mControl : Control
        {
            RecordSignalsCommand _command;
			/// <summary>
			/// WinForms timer, so Tick is raised on the thread that created it, through its message
			/// loop.
			/// </summary>
			System.Windows.Forms.Timer _timer;
			bool _toggle = false;
			public mControl(RecordSignalsCommand c)
            {
                CreateHandle();
				_timer = new System.Windows.Forms.Timer();
				_timer.Tick += OnToggleRecordingImageTick;
				// Ticks once a second but stays off until Start runs.
				_timer.Interval = 1000;
				_timer.Enabled = false;


                _command = c;
            }
			
			public void Start(RecordSignalsCommand command, ToolStripButton button)
			{
				// Posted so that status events raised on any thread are applied on the control's
				// thread.
				this.BeginInvoke(new Action<RecordSignalsCommand, ToolStripButton>(OnStart), new object[] { command, button });
			}
			
			public void Stop(RecordSignalsCommand command, ToolStripButton button)
			{
				this.BeginInvoke(new Action<RecordSignalsCommand, ToolStripButton>(OnStop), new object[] { command, button });
			}
			
			private delegate void VoidDelegate(IWorkspace workspace);
			
			private void OnStart(RecordSignalsCommand command, ToolStripButton button)
			{
				_timer.Enabled = true;
				// A device reporting Standby is what marks the workspace as recording here.
				command.Manager.Workspace.DeviceStatus = DeviceStatus.Recording;
				button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				command.UpdateUI();
			}
			
			private void OnStop(RecordSignalsCommand command, ToolStripButton button)
			{
				// The status is set before the refresh, so UpdateUI sees Idle and unchecks the
				// button.
				command.Manager.Workspace.DeviceStatus = DeviceStatus.Idle;
				_timer.Enabled = false;
				command.UpdateUI();
			}

			void OnToggleRecordingImageTick(object sender, EventArgs e)
			{
				_toggle = !_toggle;
				_command.ToggleRecordingImage(_toggle);
				// Also refreshes the text, so the countdown updates every second.
				_command.UpdateButtonText();
			}
			
			protected override void Dispose(bool disposing)
			{
				// The timer is unhooked and released only on explicit disposal.
				base.Dispose(disposing);
				if (disposing)
				{
					_timer.Tick -= OnToggleRecordingImageTick;
					_timer.Dispose();
					_timer = null;
				}
			}
        }
    }
}
