/*
 * Drives the toolbar record button that stops or continues recording and shows the recording
 * state. Execute asks the workspace's device UI handler to stop an active recording or continue
 * the current one. The command tracks the workspace's current online device and listens to its
 * status changes. When a root device goes to Recording or Offline, a hidden helper control posts
 * the change to its own thread, sets the workspace device status, starts or stops a one-second
 * timer that blinks the button image and refreshes its text, and refreshes the button. UpdateUI
 * decides visibility, tooltip, text, image and checked state.
 */
using System;
using Constants = Lorvitor.ComponentModel.Constants;
using System.Drawing;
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
    public class RecordSignalsCommand : BraneRix.UI.Core.Command
    {
        /// <summary>
        /// Hidden control whose handle gives BeginInvoke a target thread and which owns the blink
        /// timer.
        /// </summary>
        private sealed class ToggleImageControl : Control
        {
            private readonly RecordSignalsCommand _command;
            private Timer _timer;
            private bool _toggle;

            public ToggleImageControl(RecordSignalsCommand c)
            {
                CreateHandle();
                // Ticks once a second while enabled; OnStart enables it and OnStop disables it,
                // both on this control's thread.
                _timer = new Timer();
                _timer.Tick += OnToggleRecordingImageTick;
                _timer.Interval = 1000;
                _timer.Enabled = false;
                _command = c;
            }

            public void Start(RecordSignalsCommand command, ToolStripButton button)
            {
                BeginInvoke(new Action<RecordSignalsCommand, ToolStripButton>(OnStart), command, button);
            }

            public void Stop(RecordSignalsCommand command, ToolStripButton button)
            {
                BeginInvoke(new Action<RecordSignalsCommand, ToolStripButton>(OnStop), command, button);
            }

            private void OnStart(RecordSignalsCommand command, ToolStripButton button)
            {
                // The timer starts before the status changes, and the button switches to
                // image-and-text so the device text written by UpdateButtonText shows.
                _timer.Enabled = true;
                command.Manager.Workspace.DeviceStatus = DeviceStatus.Recording;
                button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                command.UpdateUI();
            }

            private void OnStop(RecordSignalsCommand command, ToolStripButton button)
            {
                // Leaving Recording for Playback makes the next UpdateButtonText call clear the
                // text and the waiting suffix.
                command.Manager.Workspace.DeviceStatus = DeviceStatus.Playback;
                _timer.Enabled = false;
                command.UpdateUI();
            }

            private void OnToggleRecordingImageTick(object sender, EventArgs e)
            {
                // Alternates each second between the two record images: true shows Control_Record
                // and false shows Control_Record_Glow.
                _toggle = !_toggle;
                _command.ToggleRecordingImage(_toggle);
                _command.UpdateButtonText();
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (disposing)
                {
                    _timer.Tick -= OnToggleRecordingImageTick;
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        #region Fields

        private readonly ToolStripButton _button;
        /// <summary>
        /// Current device as an online device, or null when the workspace device does not offer
        /// online status; its StatusChanged event drives the blink timer.
        /// </summary>
        private IOnlineDevice _onlineDevice;
        private readonly ToggleImageControl _toggleImageControl;
        /// <summary>
        /// Suffix appended after the device text; cleared whenever the workspace is not recording.
        /// </summary>
        private string _waitingText;

        #endregion

        #region Init

        public RecordSignalsCommand(IWorkspace workspace, ToolStripButton button)
        {
            _toggleImageControl = new ToggleImageControl(this);
            _button = button;
            _button.Margin = new Padding(1,1,5,2);
            _button.Click += OnButtonClick;
            // Initial tooltip; UpdateUI later switches it to resume or stop text and leaves it
            // unchanged in other states.
            _button.ToolTipText = Strings.StartRecording + "...";
            _button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _button.ForeColor = Color.DarkBlue;
            workspace.CurrentDeviceChanged += OnWorkspaceCurrentDeviceChanged;
        }

        private void OnWorkspaceCurrentDeviceChanged(object sender, DeviceEventArgs e)
        {
            // Devices that are not online devices become null, which unsubscribes from the
            // previous device.
            OnlineDevice = e.Device as IOnlineDevice;
        }

        private async void OnButtonClick(object sender, EventArgs e)
        {
            await Invoke();
        }

        public override void Close()
        {
            // Assigning null unsubscribes from the tracked device before the helper control and
            // its timer are disposed.
            OnlineDevice = null;
            _toggleImageControl.Dispose();
            _button.Click -= OnButtonClick;
            Manager.Workspace.CurrentDeviceChanged -= OnWorkspaceCurrentDeviceChanged;
        }

        #endregion

        #region Properties

        private IOnlineDevice OnlineDevice
        {
            get => _onlineDevice;
            set
            {
                // On a real change the status handler moves from the old device to the new one;
                // reassigning the same device only refreshes the button.
                if (!ReferenceEquals(_onlineDevice, value))
                {
                    if (_onlineDevice != null)
                    {
                        _onlineDevice.StatusChanged -= OnOnlineDeviceStatusChanged;
                    }
                    _onlineDevice = value;
                    if (_onlineDevice != null)
                    {
                        _onlineDevice.StatusChanged += OnOnlineDeviceStatusChanged;
                    }
                }
                else
                {
                    UpdateUI();
                }
            }
        }

        #endregion

        #region Methods

        internal void ToggleRecordingImage(bool toggleMode)
        {
            _button.Image = toggleMode ? Images.Control_Record : Images.Control_Record_Glow;
        }

        private void OnOnlineDeviceStatusChanged(object sender, OnlineStatusChangeEventArgs e)
        {
            // Only status changes of root devices start or stop the blink; other devices are
            // ignored, as are statuses other than Offline and Recording.
            if (!(e.Device is IRootDevice))
            {
                return;
            }

            if (e.Device.Status == OnlineStatus.Offline)
            {
                _toggleImageControl.Stop(this, _button);
            }
            else if (e.Device.Status == OnlineStatus.Recording)
            {
                _toggleImageControl.Start(this, _button);
            }
        }

        #endregion

        #region Overrides

        protected override async Task Execute(IWorkspace workspace)
        {
            var uiHandler = ((IServiceProvider)workspace).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            if (uiHandler != null)
            {
                // A live or failed recording with a recording present is stopped; otherwise the
                // current recording is continued, and the button is refreshed after the await
                // finishes. Without a device UI handler service only the refresh happens.
                if (workspace.CurrentDevice.IsRecordingOrInError() && workspace.Recording != null)
                {
                    uiHandler.StopRecording(false, false, true);
                }
                else
                {
                    await uiHandler.ContinueWithRecordingAsync(workspace, workspace.Recording);
                }
            }
            UpdateUI(Manager.Workspace);
        }


        protected override void UpdateUI(IWorkspace workspace)
        {
            // Any exception while refreshing is caught and dropped, so the button keeps whatever
            // values were set before it.
            try
            {
                // No device means a stopped recording can be resumed; in other non-recording
                // states the tooltip keeps its previous text.
                if (workspace.CurrentDevice == null)
                {
                    _button.ToolTipText = Strings.ResumeRecording;
                }
                else if (workspace.CurrentDevice.IsRecording())
                {
                    _button.ToolTipText = Strings.StopRecording;
                }
                Visible = true;
                Enabled = true;
                // Hidden when there is no recording, when a loaded recording has a known type (a
                // missing Info or RecordingType also counts, since null differs from UNKNOWN), or
                // when it stopped longer ago than the resumable window; for example, with a 2-hour
                // window a recording stopped 3 hours ago hides the button.
                if (workspace.Recording == null || (workspace.IsLoaded && 
                    (workspace.Recording.Info?.RecordingType?.Type != RecordingTypeEnum.UNKNOWN ||
                     (DateTime.Now - workspace.Recording.StopTime > TimeSpan.FromHours(Constants.Settings.RecordingsResumableWithinHours)))))
                {
                    Visible = false;
                }

                UpdateButtonText();
                // Resets to the normal image on every refresh; the timer keeps alternating it
                // while recording.
                _button.Image = Images.Control_Record;

                // Only this branch disables the button, overriding the Enabled set above, when the
                // workspace device offers no online status.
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
                //ignore
            }
        }

        private void UpdateButtonText()
        {
            var workspace = Manager.Workspace;
            string newText = string.Empty;
            // Text appears only while recording: Preview in preview mode, otherwise the current
            // device's name, or nothing without a device.
            if (workspace.Recording != null && workspace.DeviceStatus == DeviceStatus.Recording)
            {
                if (workspace.Recording.PreviewMode)
                {
                    newText = Strings.Preview;
                }
                else if (workspace.CurrentDevice != null)
                {
                    string deviceName = workspace.CurrentDevice.Name;
                    if (!workspace.Recording.PreviewMode)
                    {
                        newText = deviceName;
                    }
                }
                else
                {
                    newText = string.Empty;
                }
            }
            else
            {
                newText = string.Empty;
                _waitingText = string.Empty;
            }
            _button.Text = newText + _waitingText;
        }

        public override bool Checked
        {
            get => _button.Checked;
            set => _button.Checked = value;
        }

        public override bool Enabled
        {
            get => _button.Enabled;
            set
            {
                try
                {
                    _button.Enabled = value;
                }
                catch
                {
                    // ignored
                }
            }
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

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            var newRec = newDocument as IPlaybackSheet;
            // Keeps playback-mode refreshes tied to the active sheet by moving the handler from
            // the old sheet to the new one.
            if (newRec != null)
            {
                newRec.PlayBackModeChanged += OnPlaybackModeChanged;
            }
            var oldRec = oldDocument as IPlaybackSheet;
            if (oldRec != null)
            {
                oldRec.PlayBackModeChanged -= OnPlaybackModeChanged;
            }
            UpdateUI();
        }

        private void OnPlaybackModeChanged(object sender, EventArgs e)
        {
            UpdateUI(Manager.Workspace);
        }

        #endregion
    }
}
