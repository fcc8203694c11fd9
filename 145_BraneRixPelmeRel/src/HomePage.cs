/*
 * Shows a home-screen user control with the workspace's current recording device and three command
 * links (study library, review/download, start new recording), and keeps them in step with device
 * events. SetWorkspace subscribes to the workspace's CurrentDeviceChanged and the device
 * collection's DeviceAdded. Both lead into UpdateCurrentDeviceStatus, which rewrites labels and
 * images and chooses which command link is the default. Painting is suspended for the whole
 * control tree in the constructor. It is resumed on the first Application.Idle after load, when
 * layout is forced twice and an unused device is picked up. OnLayout then right-aligns the device
 * labels against _taskLabel, OnContentPanelPaint draws connector arrows between the links and the
 * device picture, and a delayed tooltip offers firmware upgrades.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.ParameterLibrary;
using BraneRix.SignalProcessing;
using System.Drawing;
using BraneRix.DataEngine.Indexer;
using BraneRix.UI.Forms.Controls;
using BraneRix.PelmeRel.Resources;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Implements IWorkspaceProvider so a host can attach and detach a workspace through
    /// SetWorkspace. Click handlers such as StartNewStudyButtonClick read _workspace directly, so
    /// SetWorkspace must have been called with a non-null workspace before the user can interact.
    /// </summary>
    public class HomePage : UserControl, IWorkspaceProvider
    {
        #region Fields

        /// <summary>
        /// The attached workspace. It is null until SetWorkspace runs, and null again after Dispose
        /// calls SetWorkspace(null).
        /// </summary>
        private IWorkspace _workspace;
        /// <summary>
        /// Set once on the first idle pass after load. Until then OnLayout skips its manual
        /// positioning, and OnApplicationIdle uses it to choose the one-time layout-and-resume
        /// path.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Toggles the device picture, action link and edit link every tick to draw attention when
        /// an action needs a device and none is current.
        /// </summary>
        private Timer _blinkDeviceTimer;
        /// <summary>
        /// Counts toggles. At 6 (three hide/show cycles) the blink stops and the three controls are
        /// forced visible again.
        /// </summary>
        private int _blinkCount;
        /// <summary>
        /// Firmware-upgrade popup. It is created lazily by UpdateFirmwareLinkLabel and disposed
        /// when UpdateCurrentDeviceStatus finds no device.
        /// </summary>
        private MyTooltip _myTooltip;
        /// <summary>
        /// True while OnDeviceApplicationIdle is subscribed to Application.Idle. It prevents
        /// OnDeviceAdded from queuing the handler more than once.
        /// </summary>
        private bool _idleDeviceSet;
        #endregion

        public HomePage()
        {
            InitializeComponent();

            // Starts without underline. UpdateFirmwareLinkLabel switches to AlwaysUnderline only
            // when an upgrade is offered, and back to NeverUnderline otherwise.
            _deviceFirmwarelabel.LinkBehavior = LinkBehavior.NeverUnderline;

            _blinkDeviceTimer = new Timer();
            _blinkDeviceTimer.Enabled = false;
            // 180 ms per toggle, so the six-tick blink lasts about 1.08 seconds.
            _blinkDeviceTimer.Interval = 180;
            _blinkDeviceTimer.Tick += new EventHandler(OnBlinkDeviceBoxTimer);

            // Growing the width by 20 and moving Left by 20 keeps the label's right edge where the
            // designer put it.
            _deviceStatusLabel.Width += 20;
            _deviceStatusLabel.Left -= 20;
            
            // Painting of every control in the tree stays suspended until OnApplicationIdle's
            // first pass. That pass resumes it only after two forced layouts and device pickup.
            SuspendControlDrawing(this);
        }

        /// <summary>
        /// Tick handler for the blink timer. Each tick flips the visibility of three controls.
        /// </summary>
        private void OnBlinkDeviceBoxTimer(object sender, EventArgs e)
        {
            try
            {
                // A queued tick can still arrive after disposal, and touching the disposed child
                // controls would throw.
                if (IsDisposed)
                    return;

                _noDeviceConnectedPictureBox.Visible = !_noDeviceConnectedPictureBox.Visible;
                _deviceActionLabel.Visible = !_deviceActionLabel.Visible;
                _editDeviceLink.Visible = !_editDeviceLink.Visible;

                _blinkCount++;

                // Stops after six ticks, or earlier once a device has become current. Resetting
                // all three to visible means the blink never leaves a control hidden, whatever
                // parity the count stopped at. Zeroing the count gives the next blink a full six
                // ticks.
                if (_blinkCount == 6 || _workspace.CurrentDevice != null)
                {
                    _blinkCount = 0;
                    _blinkDeviceTimer.Enabled = false;
                    _noDeviceConnectedPictureBox.Visible = true;
                    _deviceActionLabel.Visible = true;
                    _editDeviceLink.Visible = true;
                }
            }
            catch { }
        }

        protected override void Dispose(bool disposing)
        {
            RemoveAllSuspendDrawingReference(this); // Check suspended controls way before resuming calls may hang
            // Detaching unsubscribes CurrentDeviceChanged and DeviceAdded, so the workspace no
            // longer calls into this disposed control. With a null workspace, SetWorkspace skips
            // the status refresh.
            SetWorkspace(null);

            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Left and Right rotate which command link is default, and Return clicks it. Left cycles
        /// review → start new → library → review, and Right runs the opposite way. If no link is
        /// default, the arrow keys fall through to the base handler unchanged.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Left)
            {
                if (_reviewStudyButton.IsDefault)
                {
                    _reviewStudyButton.IsDefault = false;
                    _studyLibraryButton.IsDefault = false;
                    _startNewStudyButton.IsDefault = true;
                    // Returning true marks the arrow key as handled, so base dialog-key processing
                    // such as focus navigation does not also act on it.
                    Focus();
                    return true;
                }
                else if (_studyLibraryButton.IsDefault)
                {
                    _startNewStudyButton.IsDefault = false;
                    _studyLibraryButton.IsDefault = false;
                    _reviewStudyButton.IsDefault = true;
                    Focus();
                    return true;
                }
                else if (_startNewStudyButton.IsDefault)
                {
                    _reviewStudyButton.IsDefault = false;
                    _startNewStudyButton.IsDefault = false;
                    _studyLibraryButton.IsDefault = true;
                    Focus();
                    return true;
                }
            }

            if (keyData == Keys.Right)
            {
                if (_reviewStudyButton.IsDefault)
                {
                    _reviewStudyButton.IsDefault = false;
                    _startNewStudyButton.IsDefault = false;
                    _studyLibraryButton.IsDefault = true;
                    Focus();
                    return true;
                }
                else if (_studyLibraryButton.IsDefault)
                {
                    _reviewStudyButton.IsDefault = false;
                    _studyLibraryButton.IsDefault = false;
                    _startNewStudyButton.IsDefault = true;
                    Focus();
                    return true;
                }
                else if (_startNewStudyButton.IsDefault)
                {
                    _startNewStudyButton.IsDefault = false;
                    _studyLibraryButton.IsDefault = false;
                    _reviewStudyButton.IsDefault = true;
                    Focus();
                    return true;
                }
            }
            // Clicks whichever link is currently default. Unlike the arrow keys, Return is still
            // passed on to the base handler afterwards.
            if (keyData == Keys.Return || keyData == Keys.Return)
            {
                if (_reviewStudyButton.IsDefault == true)
                    _reviewStudyButton.PerformClick();
                if (_studyLibraryButton.IsDefault == true)
                    _studyLibraryButton.PerformClick();
                if (_startNewStudyButton.IsDefault == true)
                    _startNewStudyButton.PerformClick();
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Depth-first walk applying the suspend call to the control and every descendant.
        /// ResumeControlDrawing and RemoveAllSuspendDrawingReference walk the same tree, so the
        /// calls pair up per control.
        /// </summary>
        private void SuspendControlDrawing(Control control)
        {
            BraneRix.UI.Forms.UI.SuspendControlPainting(control);

            foreach (Control child in control.Controls)
                SuspendControlDrawing(child);
        }

        /// <summary>
        /// Mirror of SuspendControlDrawing over the same tree. It is called once, from the first
        /// idle pass.
        /// </summary>
        private void ResumeControlDrawing(Control control)
        {
            BraneRix.UI.Forms.UI.ResumeControlPainting(control);

            foreach (Control child in control.Controls)
                ResumeControlDrawing(child);
        }

        /// <summary>
        /// Walks the same tree as the suspend and resume helpers. Dispose calls it so no
        /// per-control suspend state is left behind.
        /// </summary>
        private void RemoveAllSuspendDrawingReference(Control control)
        {
            BraneRix.UI.Forms.UI.RemoveAllSuspendDrawingReference(control);

            foreach (Control child in control.Controls)
                RemoveAllSuspendDrawingReference(child);
        }

        /// <summary>
        /// Asks the workspace's IDeviceUIHandler service to prepare recording on the current
        /// device, then recomputes the display. With no device it starts the blink instead.
        /// </summary>
        private void StartNewStudyButtonClick(object sender, EventArgs e)
        {
            IDeviceUIHandler recordingDeviceUIHandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;

            if (_workspace.CurrentDevice != null)
            {
                recordingDeviceUIHandler.PrepareRecording(_workspace, _workspace.CurrentDevice);

                UpdateCurrentDeviceStatus();
            }
            else
                _blinkDeviceTimer.Enabled = true; 

        }

        /// <summary>
        /// Defers first-time work until Application.Idle fires, which happens once the message
        /// queue has been drained after loading.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Application.Idle += new EventHandler(OnApplicationIdle);
        }

        /// <summary>
        /// One idle pass per DeviceAdded burst. OnDeviceAdded subscribes this handler, and it
        /// clears _idleDeviceSet and unsubscribes itself first, so a later DeviceAdded can schedule
        /// it again.
        /// </summary>
        void OnDeviceApplicationIdle(object sender, EventArgs e)
        {
            _idleDeviceSet = false;
            // Removal with a fresh delegate works because delegates compare equal when target and
            // method match.
            Application.Idle -= new EventHandler(OnDeviceApplicationIdle);

            if (IsDisposed)
                return;

            // Both branches do the same work: try to pick up an unused device, then refresh the
            // labels.
            if (!_loaded)
            {

                LookforAndConnectToUnsedDevices();
                UpdateCurrentDeviceStatus();

                return;
            }
            LookforAndConnectToUnsedDevices();
            UpdateCurrentDeviceStatus();
        }

        /// <summary>
        /// One-shot handler that unsubscribes itself on its first run, so normally only the
        /// !_loaded branch executes.
        /// </summary>
        void OnApplicationIdle(object sender, EventArgs e)
        {
            Application.Idle -= new EventHandler(OnApplicationIdle);

            if (IsDisposed)
                return;

            if (!_loaded)
            {
                // Set before PerformLayout because OnLayout returns early while _loaded is false,
                // and the forced layout would otherwise do nothing.
                _loaded = true;

                PerformLayout(); // Force an initial layout
                // Changing the table width to 10 and back makes it lay its children out again at
                // the real width.
                int flowWidth = tableLayoutPanel1.Width;
                tableLayoutPanel1.Width = 10;
                tableLayoutPanel1.Width = flowWidth;
                PerformLayout(); // Force another layout

                LookforAndConnectToUnsedDevices();

                // Painting resumes only after layout and device pickup, and Refresh then draws the
                // finished state in one pass.
                ResumeControlDrawing(this);
                Refresh();

                UpdateCurrentDeviceStatus();

                return;
            }
            // Reached only if this handler runs again after loading; it repeats the device pickup
            // and refresh.
            LookforAndConnectToUnsedDevices();
            UpdateCurrentDeviceStatus();
        }

        /// <summary>
        /// The download path applies only to devices implementing IDownloadDevice. With no device,
        /// or a non-download device, the blink starts instead. Any exception from the handler is
        /// caught here.
        /// </summary>
        private void ReviewStudyButtonClick(object sender, EventArgs e)
        {
            try
            {
                IDeviceUIHandler downloadStudyUIHandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                if (downloadStudyUIHandler == null)
                    return;

                // DownloadableDevice is CurrentDevice cast to IDownloadDevice, so a non-null
                // result also means CurrentDevice is non-null.
                if (DownloadableDevice != null)
                {
                    downloadStudyUIHandler.StartDownload(_workspace, _workspace.CurrentDevice);
                }
                else
                    _blinkDeviceTimer.Enabled = true; 
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raised when the study library link is clicked. Opening a study is left to whoever
        /// subscribes.
        /// </summary>
        public event EventHandler BrowseAndOpenStudyClicked;
            
        /// <summary>
        /// Handles _studyLibraryButton's Click, as wired in InitializeComponent. It raises
        /// BrowseAndOpenStudyClicked with empty arguments.
        /// </summary>
        private void _studyLibraryButton_Load(object sender, EventArgs e)
        {
            if (BrowseAndOpenStudyClicked != null)
                BrowseAndOpenStudyClicked(this, EventArgs.Empty);
        }

        #region IWorkspaceProvider Members
        
        /// <summary>
        /// Swaps the attached workspace: it unhooks the old workspace's events, hooks the new
        /// one's, then refreshes. Passing the current instance does nothing, so handlers are never
        /// subscribed twice.
        /// </summary>
        public void SetWorkspace(IWorkspace workspace)
        {
            if (_workspace != workspace)
            {
                if (_workspace != null)
                {

                    _workspace.CurrentDeviceChanged -= OnCurrentDeviceChanged;
                    // Unsubscribes from the Devices collection reached through the old workspace,
                    // the same collection it subscribed to before the swap.
                    _workspace.Application.DeviceManager.Devices.DeviceAdded -= OnDeviceAdded;

                }
                _workspace = workspace;

                if (_workspace != null)
                {
                      _workspace.CurrentDeviceChanged += OnCurrentDeviceChanged;
                       IDevices devices = _workspace.Application.DeviceManager.Devices;

                       devices.DeviceAdded += OnDeviceAdded;
                }


                // A null workspace, as passed by Dispose, gets no refresh.
                if (_workspace != null)
                    UpdateCurrentDeviceStatus();
            }
        }

        /// <summary>
        /// The InvokeRequired check handles DeviceAdded arriving off the UI thread. BeginInvoke
        /// queues the call instead of blocking the raising thread.
        /// </summary>
        private void OnDeviceAdded(object sender, DeviceEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<DeviceEventArgs>(OnDeviceAdded), new object[] {this, e});
                return;
            }

            // Acts only while no device is current and no idle pass is already queued. Pickup
            // waits for the next idle, so several additions in a row lead to one
            // LookforAndConnectToUnsedDevices pass.
            if (!_idleDeviceSet && _workspace.CurrentDevice ==null)
            {
                _idleDeviceSet = true;
                Application.Idle += OnDeviceApplicationIdle;
            }
        }        

        /// <summary>
        /// Refreshes the labels, then repeats the first idle pass's double layout because label
        /// texts and sizes have changed. Exceptions are ignored.
        /// </summary>
        private void OnCurrentDeviceChanged(object sender, DeviceEventArgs e)
        {
            
            try
            {
                UpdateCurrentDeviceStatus();

                PerformLayout(); // Force an initial layout
                int flowWidth = tableLayoutPanel1.Width;
                tableLayoutPanel1.Width = 10;
                tableLayoutPanel1.Width = flowWidth;
                PerformLayout(); // Force another layout

                Refresh();
            }
            catch { }
            
        }

        /// <summary>
        /// Derives the whole device area from CurrentDevice. With no device it shows the orange
        /// "select device" state and returns early. Otherwise it picks the default link, then, if a
        /// UI plugin exists for the device, fills in image, name, firmware, status and link texts.
        /// </summary>
        private void UpdateCurrentDeviceStatus()
        {
            
            if (_workspace != null)
            {
                bool deviceConnected = _workspace.CurrentDevice != null;
                // The two interface checks are independent, so a device can count as online,
                // downloadable, both or neither.
                bool onlineDevice = deviceConnected && _workspace.CurrentDevice is IOnlineDevice;
                bool downloadDevice = deviceConnected && _workspace.CurrentDevice is IDownloadDevice;
                bool downloadReady = false;
                bool hasUndownloadedStudy = false;
                bool startNewStudyButton = false;

                if (deviceConnected)
                {
                    _editDeviceLink.Enabled = true;

                    if (downloadDevice)
                    {
                        _editDeviceLink.Visible = false ;
                        IDownloadDevice c = _workspace.CurrentDevice as IDownloadDevice;
                        _reviewStudyButton.Visible = true;

                        // Both flags compare the same Status, so at most one of them is true.
                        startNewStudyButton = DownloadableDevice.Status == DownloadStatus.RecordingReady;
                        downloadReady = DownloadableDevice.Status == DownloadStatus.DownloadReady;

                        //lets check if the study already has been downloaded so we can change the button description
                        try
                        {
                            // hasUndownloadedStudy is true when the device reports a recording ID
                            // that the recording indexer cannot find in its main group. An empty
                            // ID leaves it false.
                            if (!String.IsNullOrEmpty(c.RecordingID))
                            {
                                hasUndownloadedStudy = _workspace.Application.RecordingIndexer.FindEntry(DownloadableDevice.RecordingID
                                 , _workspace.Application.RecordingIndexer.MainGroup) == null;
                            }
                        }
                        catch
                        {
                            // A failure while querying the device is treated as no device:
                            // clearing deviceConnected sends control into the no-device branch
                            // below. The message box is suppressed while the workspace is closing.
                            deviceConnected = false;
                            if (!_workspace.IsClosing)
                                MessageBox.Show(Strings.TheDeviceIsNotRespodingPleaseTryAgain,
                                    Strings.DeviceNotRespoding,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }                                                                           
                    }
                    else
                    {
                        _reviewStudyButton.Visible = false;                        
                    }

                    if (onlineDevice)
                    {
                        _editDeviceLink.Visible = true;                        
                    }
                }
                else
                {
                    _reviewStudyButton.Visible = false;                       
                }

                if (!deviceConnected)
                {
                    // The firmware tooltip describes a device, so it is disposed when none is
                    // connected and recreated later on demand.
                    if (_myTooltip != null)
                    {
                        _myTooltip.Dispose();
                        _myTooltip = null;
                    }
                    _editDeviceLink.Visible = true;
                    _editDeviceLink.Text = CommonStrings.Strings.ScanForDevices;
                    _editDeviceLink.LinkColor = Color.OrangeRed;

                    _reviewStudyButton.IsDefault = false;
                    _startNewStudyButton.IsDefault = false;
                    // With no device only the library link stays usable, so it becomes the
                    // default.
                    _studyLibraryButton.IsDefault = true;
                    
                    _deviceActionLabel.Text = Strings.SelectRecordingDevice;
                    _deviceActionLabel.LinkColor = Color.OrangeRed;
                    _startNewStudyButton.Description = CommonStrings.Strings.Config_StartNewStudyNoDevice;
                    _startNewStudyButton.StatusLabel = CommonStrings.Strings.Config_StartNewStudyNoDevice1;
                    _reviewStudyButton.Description = CommonStrings.Strings.Config_DownloadStudyNoDevice;
                    _reviewStudyButton.StatusLabel = CommonStrings.Strings.Config_DownloadStudyNoDevice1;
                    _startNewStudyButton.Text = CommonStrings.Strings.StartaNewRecording;
                    _deviceFirmwarelabel.Text = string.Empty;

                    _deviceStatusLabel.Text = string.Empty;

                    _deviceNameLabel.Text = Strings.NoDeviceConnected;
                    _noDeviceConnectedPictureBox.Image = Properties.Resources.noDeviceConnected;
                    return;
                }
                else if (onlineDevice)
                {                
                    _editDeviceLink.Visible = true;
                    _editDeviceLink.Text = CommonStrings.Strings.Edit;
                    _editDeviceLink.LinkColor = Color.Black;
                    
                }

                // Default-link choice, traced: DownloadReady with an unindexed study → review;
                // DownloadReady with the study already indexed → start new; RecordingReady →
                // library; anything else, including every online device → start new.
                _reviewStudyButton.IsDefault = false;
                _startNewStudyButton.IsDefault = false;
                _studyLibraryButton.IsDefault = false;

                if (downloadReady && hasUndownloadedStudy != false)
                    _reviewStudyButton.IsDefault = true;
                else if (downloadReady)
                    _startNewStudyButton.IsDefault = true;
                else if (startNewStudyButton)
                    _studyLibraryButton.IsDefault = true;
                else
                    _startNewStudyButton.IsDefault = true;

                // Without a UI plugin for the device ID, the image, labels and link texts below
                // keep their previous values; only the default link and edit-link state above have
                // changed.
                IDeviceUIPlugin plugin = _workspace.Application.DeviceManager.Devices.FindUI(_workspace.CurrentDevice.ID);

                
                if (plugin != null)
                {
                    _noDeviceConnectedPictureBox.Image = DeviceUtilities.CreateDeviceImage(_workspace.CurrentDevice,  _workspace, Size.Empty, true);

                    _deviceActionLabel.Text = CommonStrings.Strings.Eject;
                    _deviceActionLabel.LinkColor = Color.Black; 

                    _editDeviceLink.LinkColor = Color.Black;

                    string deviceName = _workspace.CurrentDevice.Name;
                    // A saved device entry's Label replaces the device's own Name. For example,
                    // label "Ward 3" and serial "A12" display as "Ward 3 (A12)".
                    IDeviceEntry d = _workspace.Application.DeviceManager.Devices.FindEntry(_workspace.CurrentDevice);
                    if (d != null)
                        deviceName = d.Label;
                    _deviceNameLabel.Text = string.Format("{0} ({1})", deviceName, _workspace.CurrentDevice.Serial);
                    _deviceFirmwarelabel.Text = string.Format(Strings.FirmwareFormat, _workspace.CurrentDevice.DeviceInfo.FirwareVersion);

                    // Must follow setting the firmware text, because it appends the upgrade note
                    // to that text.
                    UpdateFirmwareLinkLabel();

                    _deviceStatusLabel.Text = GetDeviceStatus(_workspace.CurrentDevice, hasUndownloadedStudy);

                    // Clears the no-device status lines that the other branch may have set.
                    _startNewStudyButton.StatusLabel = string.Empty;
                    _reviewStudyButton.StatusLabel = string.Empty;
                    _startNewStudyButton.Description = string.Format(CommonStrings.Strings.Config_StartNewStudyDeviceConnected, plugin.Title);
                    
                    if (_workspace.CurrentDevice is IOnlineDevice)
                        _startNewStudyButton.Text = CommonStrings.Strings.StartOnlineRecording;
                    else
                        _startNewStudyButton.Text = CommonStrings.Strings.StartaNewRecording;

                    _reviewStudyButton.Description = string.Format(CommonStrings.Strings.Config_DownloadStudyDeviceConnected, plugin.Title);
                }
            }
        }

        /// <summary>
        /// Builds Strings.Status plus a space, followed by a state word. The prefix is always
        /// present, so an online status outside the listed cases, or a device of neither type,
        /// yields only the prefix.
        /// </summary>
        string GetDeviceStatus(IDevice device, bool containsUndownloadedStudy)
        {
            string status = string.Empty;
            
            string prefix = Strings.Status + " ";
            if (device is IDownloadDevice)
            {
                IDownloadDevice ddevice = device as IDownloadDevice;

                bool downloadReady = ddevice.Status == DownloadStatus.DownloadReady;
                bool hasRecording = ddevice.Status == DownloadStatus.RecordingReady;

                // Uses the same priority as the default-link choice in UpdateCurrentDeviceStatus,
                // so the status text agrees with the highlighted link.
                if (downloadReady && containsUndownloadedStudy != false)
                    status = Strings.StudyReadyToDownload;
                else if (downloadReady)
                    status = Strings.StudyDownloadComplete;
                else if (hasRecording)
                    status = Strings.StudyReadyToRecord;
                else
                    status = Strings.Empty;
            }
            else if (device is IOnlineDevice)
            {
                IOnlineDevice odevice = device as IOnlineDevice;
                switch (odevice.Status)
                {
                    case OnlineStatus.Offline:
                        status = CommonStrings.Strings.Offline;
                        break;
                    // Configured and Disconnected are both shown as ready.
                    case OnlineStatus.Configured:
                    case OnlineStatus.Disconnected:
                        status = CommonStrings.Strings.Ready;
                        break;
                    case OnlineStatus.Recording:
                        status = CommonStrings.Strings.Recording;
                        break;
                    case OnlineStatus.Error:
                        status = CommonStrings.Strings.Error;
                        break;
                }
            }
            return prefix + status;
        }

        /// <summary>
        /// Picks a device for this workspace only if it has none. It copies the active devices and
        /// drops any that are current in some workspace. It prefers the first downloadable device,
        /// and otherwise reconnects the disconnected online device whose serial was saved as
        /// ActiveDeviceSerial.
        /// </summary>
        private void LookforAndConnectToUnsedDevices()
        {
            
            if (_workspace.CurrentDevice == null)
            {
                // Works on a copy so that removing devices does not alter the device manager's own
                // collection.
                List<IDevice> devices = new List<IDevice>();

                foreach (IDevice d in _workspace.Application.DeviceManager.Devices.Active)
                {
                    devices.Add(d);
                }

                // This workspace is included in the loop, but its CurrentDevice is null here, so
                // it removes nothing.
                foreach (IWorkspace w in _workspace.Application.Workspaces)
                {
                    if (w.CurrentDevice != null)
                        devices.Remove(w.CurrentDevice);
                }

                if (devices.Count > 0 && _workspace.CurrentDevice == null)
                {
                   
                    // Keeps the order of Active, so the first downloadable device in that order
                    // wins.
                    List<IDevice> hadDownloadableDevices = new List<IDevice>();
                    foreach (IDevice device in devices)
                    {
                        try
                        {
                            if (device is IDownloadDevice)
                                hadDownloadableDevices.Add(device);
                        }
                        catch { }
                    }
                    if (_workspace.CurrentDevice == null && hadDownloadableDevices.Count > 0)
                    {       
                        _workspace.CurrentDevice = hadDownloadableDevices[0];
                        return;
                    }

                    // Try and re-establish connection to online device
                    string serial = _workspace.Application.Settings.GetStringValue("ActiveDeviceSerial", "");
                    foreach (IDevice d in devices)
                    {
                        // Requires a matching serial, the online interface, a DeviceInfo.Name
                        // other than "Playback", and Disconnected status. The first device meeting
                        // all four becomes current.
                        if (d.Serial == serial && d is IOnlineDevice && !(d.DeviceInfo.Name == "Playback") && ((IOnlineDevice)d).Status == OnlineStatus.Disconnected)
                        {
                            _workspace.CurrentDevice = d;
                            return;
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Picture size feeds OnLayout's deltaX and positions, so a size change triggers a new
        /// layout.
        /// </summary>
        private void OnDeviceImageControlChanged(object sender, EventArgs e)
        {
            PerformLayout();
        }

        /// <summary>
        /// UpdateFirmwareLinkLabel adds a parenthesised note only when an upgrade exists, so a '('
        /// in the text is used to decide whether the click should upgrade.
        /// </summary>
        private void _deviceFirmwarelabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_deviceFirmwarelabel.Text.Contains("("))
            {
                UpgradeFirmware();
            }
        }

        /// <summary>
        /// Shared by the firmware label click and the tooltip click. It does nothing without a
        /// current device or a registered IDeviceUIHandler.
        /// </summary>
        private void UpgradeFirmware()
        {            
            
            if (_workspace.CurrentDevice != null)
            {                
                IDeviceUIHandler uiHandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                if (uiHandler != null)                
                    uiHandler.UpgradeFirmware(_workspace, _workspace.CurrentDevice);                
            }
            
        }

        /// <summary>
        /// When the device's plugin reports an available upgrade, this appends the note, underlines
        /// the label, hooks content-panel moves and resizes to reposition the tooltip, and shows
        /// the tooltip after one second. Otherwise the label reverts to grey with no underline.
        /// </summary>
        private void UpdateFirmwareLinkLabel()
        {
            try
            {
                IDeviceUIPlugin plugin = _workspace.Application.DeviceManager.Devices.FindUI(_workspace.CurrentDevice.ID);

                if (plugin != null && plugin.FirmwareUpgradeAvailable(_workspace.CurrentDevice))
                {
                    _deviceFirmwarelabel.Text = _deviceFirmwarelabel.Text + " (" + Strings.NewFirmwareAvailable + ")";
                    // Collapses doubled brackets from the concatenation; for example "v1 ((new))"
                    // becomes "v1 (new)".
                    _deviceFirmwarelabel.Text = _deviceFirmwarelabel.Text.Replace("((", "(");
                    _deviceFirmwarelabel.Text = _deviceFirmwarelabel.Text.Replace("))", ")");

                    // Hilight label to allow upgrade
                    _deviceFirmwarelabel.LinkBehavior = LinkBehavior.AlwaysUnderline;
                    _deviceFirmwarelabel.LinkColor = Color.Black;
                    _contentPanel.LocationChanged += OnFirmwareLabelLocationChanged;
                    _contentPanel.SizeChanged += OnFirmwareLabelSizeChanged;

                    // Created once and reused on later calls, so its label text comes from the
                    // device current at creation.
                    if (_myTooltip == null)
                    {
                        _myTooltip = new MyTooltip();
                        _myTooltip.Size = new Size(150, 80);
                        _myTooltip.Label = string.Format(CommonStrings.Strings.NewDeviceSoftwareAvailable, _workspace.CurrentDevice.Name) + Environment.NewLine + Environment.NewLine +
                            string.Format(CommonStrings.Strings.ClickHereToUpdateSoftware, _workspace.CurrentDevice.Name);

                        _myTooltip.Visible = false;
                        // Parented to the HomePage itself rather than to a panel, so it can float
                        // above the content. BringToFront below keeps it on top.
                        _myTooltip.Parent = this;
                        _myTooltip.Anchor = AnchorStyles.Top;
                        _myTooltip.TootipClicked += OnTooltipFirmwareClicked;

                    }
                    OnUpdateUpdateFirmwareTooltipLocation();
                    _myTooltip.BringToFront();

                    // Single-use timer: OnShowUpdateFirmwareTooltip unhooks and disposes it on its
                    // first tick, so it fires once, about one second later.
                    Timer timer = new Timer();
                    timer.Interval = 1000;

                    timer.Tick += OnShowUpdateFirmwareTooltip;
                    timer.Enabled = true;
                }
                else
                {
                    // Grey with no underline signals that clicking the label does nothing.
                    _deviceFirmwarelabel.LinkBehavior = LinkBehavior.NeverUnderline;
                    _deviceFirmwarelabel.LinkColor = Color.Gray;

                }
            }
            catch { }
        }

        private void OnFirmwareLabelSizeChanged(object sender, EventArgs e)
        {
            OnUpdateUpdateFirmwareTooltipLocation();
        }

        private void OnFirmwareLabelLocationChanged(object sender, EventArgs e)
        {
            OnUpdateUpdateFirmwareTooltipLocation();

        }

        /// <summary>
        /// Places the tooltip relative to the firmware label. x = panel left + label x + label
        /// width − half the tooltip width − measured text width − 60. y puts the tooltip's bottom 8
        /// pixels above the action label's top. For example, 20 + 300 + 120 − 75 − 110 − 60 = 195.
        /// </summary>
        private void OnUpdateUpdateFirmwareTooltipLocation()
        {
            if (_myTooltip != null)
            {
                // The Graphics object is needed only for MeasureString and is disposed right
                // after.
                Graphics g = this.CreateGraphics();

                SizeF textWidth = g.MeasureString(_deviceFirmwarelabel.Text, _deviceFirmwarelabel.Font);
                g.Dispose();

                Point deviceNameLocation = _deviceFirmwarelabel.Location;

                Point loc = new Point(_contentPanel.Left + deviceNameLocation.X + _deviceFirmwarelabel.Width - _myTooltip.Width / 2 - (int)textWidth.Width - 60, _deviceActionLabel.Location.Y - _myTooltip.Size.Height - 8);

                _myTooltip.Location = loc;
            }

        }

        /// <summary>
        /// Shows the tooltip after the one-second delay. The sending timer is unhooked and disposed
        /// first so it cannot tick again.
        /// </summary>
        private void OnShowUpdateFirmwareTooltip(object sender, EventArgs e)
        {
            if (sender is Timer)
            {
                ((Timer)sender).Tick -= OnShowUpdateFirmwareTooltip;
                ((Timer)sender).Dispose();
            }

            if (_myTooltip != null)
                _myTooltip.Visible = true;
        }

        private void OnTooltipFirmwareClicked(object sender, EventArgs e)
        {
            UpgradeFirmware();
            
        }
 
        protected override void OnLayout(LayoutEventArgs e)
        {

            // Manual placement is skipped until the first idle pass has set _loaded, and whenever
            // no workspace is attached.
            if (_workspace == null || (!_loaded && !IsDisposed))
                return;

            // _taskLabel is widened from the flow panel's width. If the task label plus a 10-pixel
            // gap and the device picture would pass this control's right edge, deltaX shifts
            // everything left by the overflow plus 10. For example, right 700, picture 64, width
            // 760: 774 > 760 gives deltaX 24.
            _taskLabel.Width = flowLayoutPanel1.Width - _noDeviceConnectedPictureBox.Width - _taskLabel.Left + 90;
            int deltaX = 0;
            if (_taskLabel.Right + 10 + _noDeviceConnectedPictureBox.Width > Width)
            {
                deltaX = _taskLabel.Right + 10 + _noDeviceConnectedPictureBox.Width - Width + 10;
            }

            try
            {

                // Each device label is right-aligned to the task label's right edge, less deltaX.
                _deviceActionLabel.Location = new Point(_taskLabel.Bounds.Right - _deviceActionLabel.Size.Width - deltaX, _deviceActionLabel.Location.Y);
                _deviceStatusLabel.Location = new Point(_taskLabel.Bounds.Right - _deviceStatusLabel.Size.Width- deltaX, _deviceStatusLabel.Location.Y);

                _deviceFirmwarelabel.Location = new Point(_taskLabel.Bounds.Right - _deviceFirmwarelabel.Size.Width - deltaX, _deviceFirmwarelabel.Location.Y);

                _deviceNameLabel.Location = new Point(_taskLabel.Bounds.Right - _deviceNameLabel.Size.Width - deltaX, _deviceNameLabel.Location.Y);

               if (_editDeviceLink.Visible == true)
                   _editDeviceLink.Location = new Point(_deviceActionLabel.Bounds.Left - _editDeviceLink.Size.Width - deltaX- 3, _deviceActionLabel.Location.Y);
               else
                   _editDeviceLink.Location = new Point(-1000, -1000); // hide offscreen

                if (_workspace != null)
                {
                    // With no device the picture's bottom lines up with the action link's bottom.
                    // With a device it sits 22 pixels above the status label's top.
                    if (_workspace.CurrentDevice == null)
                        _noDeviceConnectedPictureBox.Location = new Point(_taskLabel.Bounds.Right + 4 - deltaX,
                            _deviceActionLabel.Bottom - _noDeviceConnectedPictureBox.Height);
                    else
                        _noDeviceConnectedPictureBox.Location = new Point(_taskLabel.Bounds.Right + 4 - deltaX,
                            _deviceStatusLabel.Top - 22); 
                }
                pictureBox1.BringToFront();
                pictureBox1.Visible= true;
                // Pins the bottom-right picture 25 pixels from the right edge and 15 from the
                // bottom, above everything else.
                pictureBox1.Location = new Point(Width - pictureBox1.Width - 25, Height - pictureBox1.Height - 15);
                pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                
                // Repaints the panel so the connector lines drawn in OnContentPanelPaint follow
                // the moved controls.
                _contentPanel.Refresh();
            }
            catch { }
            base.OnLayout(e);
        }
        #endregion

        /// <summary>
        /// CurrentDevice as IOnlineDevice. It is null with no workspace, no device, or a device of
        /// another type.
        /// </summary>
        public IOnlineDevice OnlineDevice
        {
            get
            {
                if (_workspace != null)
                    return _workspace.CurrentDevice as IOnlineDevice;

                return null;
            }
        }

        /// <summary>
        /// CurrentDevice as IDownloadDevice, with the same null cases as OnlineDevice.
        /// </summary>
        public IDownloadDevice DownloadableDevice
        {
            get
            {
                if (_workspace != null)
                    return _workspace.CurrentDevice as IDownloadDevice;

                return null;
            }
        }
        
        /// <summary>
        /// With no device the link acts as scan: the scan runs on a BackgroundWorker, the link
        /// stays disabled until OnScanAsynchDone, and clicks during a scan are ignored. With a
        /// device it opens the edit dialog, then saves devices, preferences and templates.
        /// </summary>
        private void _editDeviceLink_Click(object sender, EventArgs e)
        {
            if (_workspace.CurrentDevice == null)
            {
                if (_backgroundWorker == null)
                {
                    _editDeviceLink.Enabled = false;
                    _backgroundWorker = new System.ComponentModel.BackgroundWorker();
                    _backgroundWorker.DoWork += OnDoScanAsynch;
                    _backgroundWorker.RunWorkerCompleted += OnScanAsynchDone;
                    _backgroundWorker.RunWorkerAsync();
                }

            }
            else
            {
                IDeviceUIHandler devicehandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                devicehandler.AskUserToEditDevice(_workspace, _workspace.CurrentDevice);

                _workspace.Application.DeviceManager.Devices.Save(_workspace.Application.LocalData);
                _workspace.Application.DeviceManager.DevicePreferences.Save(_workspace.Application.LocalData);
                _workspace.Application.DeviceManager.Templates.Save(_workspace.Application.LocalData, _workspace.Application.GlobalData);

                UpdateCurrentDeviceStatus();
            }

        }

        /// <summary>
        /// Non-null only while a scan is in progress, which is what _editDeviceLink_Click checks.
        /// </summary>
        System.ComponentModel.BackgroundWorker _backgroundWorker;
        /// <summary>
        /// RunWorkerCompleted is raised on the thread that started the worker, so UI access here is
        /// allowed. It re-enables the link, tries to pick up a newly found device, and drops the
        /// worker so the next click can scan again.
        /// </summary>
        private void OnScanAsynchDone(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            _editDeviceLink.Enabled =true;
            LookforAndConnectToUnsedDevices();

            _backgroundWorker.Dispose();
            _backgroundWorker = null;
                    
        }

        /// <summary>
        /// Runs on a worker thread and must not touch controls. Only the device scan happens here.
        /// </summary>
        private void OnDoScanAsynch(object sender, System.ComponentModel.DoWorkEventArgs e)
        {            
            _workspace.Application.DeviceManager.Devices.ScanForVolumeDevices();
            
        }

        /// <summary>
        /// Acts as select-device when none is current and as eject otherwise, matching the text
        /// UpdateCurrentDeviceStatus set.
        /// </summary>
        private void _deviceActionLabel_Click(object sender, EventArgs e)
        {
            if (_workspace.CurrentDevice == null)
            {
                IDeviceUIHandler devicehandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                IDevice d = devicehandler.AskUserToSelectDevice(_workspace);
                if (d != null)
                {
                    // The chosen device is passed to UnlinkDevice before it becomes this
                    // workspace's current device.
                    _workspace.Application.UnlinkDevice(d);
                    _workspace.CurrentDevice = d;
                }
            }
            else
            {
                IDeviceUIHandler devicehandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                if (devicehandler != null)
                {
                    if (_workspace.CurrentDevice is IOnlineDevice)
                        _workspace.Application.Settings.RemoveValue("ActiveDeviceSerial"); // Make sure the device will not be opened next time

                    devicehandler.EjectDevice(_workspace);
                }
            }

        }

        private void OnContentPanelPaint(object sender, PaintEventArgs e)
        {
            // Draw lines between device, homepage, start new study button and task label

            Point p = flowLayoutPanel1.Location;

            // The device picture is a direct child of _contentPanel, but the links live inside
            // flowLayoutPanel1, so their bounds are shifted by its location to get panel
            // coordinates.
            Rectangle rD = _noDeviceConnectedPictureBox.Bounds;
            Rectangle rRead = _reviewStudyButton.Bounds;
            Rectangle dNew = _startNewStudyButton.Bounds;
            rRead.X += p.X;
            rRead.Y += p.Y;
            dNew.X += p.X;
            dNew.Y += p.Y;

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Pen pen = new Pen(Color.Gainsboro, 1.0F);
            Pen arrowPen = new Pen(Color.Gainsboro, 1.0F);
            Pen arrowPen2 = new Pen(Color.Gainsboro, 1.0F);

            // arrowPen's start cap puts the arrowhead at the first point, the end nearest the
            // link. arrowPen2's end cap puts it at the top of the device line.
            arrowPen.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3.0F, 3.0F, true);
            arrowPen2.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3.0F, 3.0F, true);

            // Trace: review link top 100 gives yRead 80 and y 50. Vertical arrows rise from 80 to
            // 50 above each link, a horizontal line at 50 runs to the device centre, and a line
            // rises from 50 to 20 there.
            int xRead = rRead.Left + rRead.Width / 2;
            int xNew = dNew.Left + dNew.Width / 2;
            int xDevice = rD.Left + rD.Width / 2;

            int yRead = rRead.Top - 20;
            int y = yRead - 30;

            // With the review link hidden, the horizontal line starts from the start-new link's
            // centre instead.
            if (_reviewStudyButton.Visible)
                e.Graphics.DrawLine(arrowPen, xRead, yRead, xRead, y);
            else
                xRead = xNew;

            e.Graphics.DrawLine(arrowPen, xNew, yRead, xNew, y);

            e.Graphics.DrawLine(pen, xRead, y, xDevice, y);

            e.Graphics.DrawLine(arrowPen2, xDevice, y, xDevice, y - 30);

            pen.Dispose();
            arrowPen.Dispose();
            arrowPen2.Dispose();


            // For online devices a 23×23 router image is drawn over the horizontal line. Its left
            // is xRead − 13 plus half the gap to the device, and its top is 19 pixels above the
            // line.
            if (_workspace.CurrentDevice is IOnlineDevice)
            {
                Bitmap image = Properties.Resources.wirelessRouter1;

                // Draw router image over the connecting line
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                e.Graphics.DrawImage(image, new Rectangle(xRead - 13 + (xDevice - xRead) / 2, y - 23+4, 23, 23));
            }
        }

        /// <summary>
        /// Keeps the right edge fixed while AutoSize changes the width: right = old left + old
        /// width, then left = right − new width. For example, left 300 and width 100 give right
        /// 400, so a new width of 140 gives left 260.
        /// </summary>
        private void OnDeviceStatusTextChanged(object sender, EventArgs e)
        {
            Point right;
            Point left = _deviceStatusLabel.Location;

            right = new Point(left.X + _deviceStatusLabel.Size.Width, _deviceStatusLabel.Location.Y);
            _deviceStatusLabel.AutoSize = true;
            _deviceStatusLabel.Location = new Point(right.X - _deviceStatusLabel.Width, right.Y);

        }

        /// <summary>
        /// Same right-edge anchoring as the status label, applied to the firmware label when its
        /// text changes.
        /// </summary>
        private void OnDeviceFirmwareLabelTextChanged(object sender, EventArgs e)
        {
            Point right;
            Point left = _deviceFirmwarelabel.Location;

            right = new Point(left.X + _deviceFirmwarelabel.Size.Width, _deviceFirmwarelabel.Location.Y);
            _deviceFirmwarelabel.AutoSize = true;
            _deviceFirmwarelabel.Location = new Point(right.X - _deviceFirmwarelabel.Width, right.Y);

        }


        /// <summary>
        /// Sizes the label to the measured text instead of using AutoSize, again keeping the right
        /// edge in place.
        /// </summary>
        private void OnDeviceNameLabelChanged(object sender, EventArgs e)
        {
            Point right;
            Size preferedSize;
            Point left = _deviceNameLabel.Location;

            right = new Point(left.X + _deviceNameLabel.Size.Width, _deviceNameLabel.Location.Y);

            preferedSize = TextRenderer.MeasureText(_deviceNameLabel.Text, _deviceNameLabel.Font);
            _deviceNameLabel.Size = preferedSize;   // shrink to the preferred size we need to save screen space
            _deviceNameLabel.Location = new Point(right.X - preferedSize.Width, right.Y);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null unless set elsewhere, and
        /// Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private MyLinkLabel _deviceFirmwarelabel;
        private Label _deviceStatusLabel;
        private CommandLink _reviewStudyButton;
        private CommandLink _startNewStudyButton;
        private CommandLink _studyLibraryButton;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label _deviceNameLabel;
        private PictureBox _noDeviceConnectedPictureBox;
        private MyLinkLabel _deviceActionLabel;
        private MyLabel _taskLabel;
        private Panel _contentPanel;
        private TableLayoutPanel tableLayoutPanel1;
        private MyLinkLabel _editDeviceLink;

        /// <summary>
        /// Builds the tree: the three links sit in flowLayoutPanel1, which sits with the labels and
        /// device picture in _contentPanel, inside tableLayoutPanel1. The event wiring here
        /// connects the Click, TextChanged, SizeChanged and Paint handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources
                = new System.ComponentModel.ComponentResourceManager(typeof(HomePage));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._deviceStatusLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._studyLibraryButton = new BraneRix.UI.Forms.Controls.CommandLink();
            this._reviewStudyButton = new BraneRix.UI.Forms.Controls.CommandLink();
            this._startNewStudyButton = new BraneRix.UI.Forms.Controls.CommandLink();
            this._deviceNameLabel = new System.Windows.Forms.Label();
            this._noDeviceConnectedPictureBox = new System.Windows.Forms.PictureBox();
            this._contentPanel = new System.Windows.Forms.Panel();
            this._editDeviceLink = new BraneRix.UI.Forms.Controls.MyLinkLabel();
            this._deviceActionLabel = new BraneRix.UI.Forms.Controls.MyLinkLabel();
            this._deviceFirmwarelabel = new BraneRix.UI.Forms.Controls.MyLinkLabel();
            this._taskLabel = new BraneRix.PelmeRel.MyLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._noDeviceConnectedPictureBox)).BeginInit();
            this._contentPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources
                .ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::BraneRix.PelmeRel.Properties.Resources.dalbeviklogo1;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _deviceStatusLabel
            // 
            this._deviceStatusLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(
                this._deviceStatusLabel, "_deviceStatusLabel");
            this._deviceStatusLabel.ForeColor = System.Drawing.Color.Gray;
            this._deviceStatusLabel.Name = "_deviceStatusLabel";
            this._deviceStatusLabel.TextChanged += new System.EventHandler(this.OnDeviceStatusTextChanged);
            // 
            // flowLayoutPanel1
            // 
            resources
                .ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this._studyLibraryButton);
            this.flowLayoutPanel1.Controls.Add(this._reviewStudyButton);
            this.flowLayoutPanel1.Controls.Add(this._startNewStudyButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _studyLibraryButton
            // 
            resources
                .ApplyResources(this._studyLibraryButton, "_studyLibraryButton");
            this._studyLibraryButton.BackColor = System.Drawing.Color.Transparent;
            this._studyLibraryButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this._studyLibraryButton.Image =
                (System.Drawing.Image)(resources.GetObject("_studyLibraryButton.Image")); 
            this._studyLibraryButton.IsDefault = false;
            this._studyLibraryButton.Name = "_studyLibraryButton";
            this._studyLibraryButton.Tag = "_selectRecordingControl";
            this._studyLibraryButton.Click += new System.EventHandler(this._studyLibraryButton_Load);
            // 
            // _reviewStudyButton
            // 
            resources
              .ApplyResources(this._reviewStudyButton, "_reviewStudyButton");
            this._reviewStudyButton.BackColor = System.Drawing.Color.Transparent;
            this._reviewStudyButton.Cursor = System.Windows.Forms.Cursors.Hand;

            this._reviewStudyButton.Image = (System.Drawing.Image)(resources.GetObject("_reviewStudyButton.Image"));
            this._reviewStudyButton.IsDefault = false;
            this._reviewStudyButton.Name = "_reviewStudyButton";
            this._reviewStudyButton.Click += new System.EventHandler(this.ReviewStudyButtonClick);
            // 
            // _startNewStudyButton
            // 
            resources
                .ApplyResources(this._startNewStudyButton, "_startNewStudyButton");
            this._startNewStudyButton.BackColor = System.Drawing.Color.Transparent;
            this._startNewStudyButton.Cursor = System.Windows.Forms.Cursors.Hand;

            this._startNewStudyButton.Image = (System.Drawing.Image)(resources.GetObject("_startNewStudyButton.Image"));

            this._startNewStudyButton.IsDefault = false;
            this._startNewStudyButton.Name = "_startNewStudyButton";
            this._startNewStudyButton.Click += new System.EventHandler(this.StartNewStudyButtonClick);
            // 
            // _deviceNameLabel
            // 
            this._deviceNameLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(
                this._deviceNameLabel, "_deviceNameLabel");
            this._deviceNameLabel.ForeColor = System.Drawing.Color.Gray;
            this._deviceNameLabel.Name = "_deviceNameLabel";
            this._deviceNameLabel.TextChanged += new System.EventHandler(this.OnDeviceNameLabelChanged);
            // 
            // _noDeviceConnectedPictureBox
            // 
            this._noDeviceConnectedPictureBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(
                this._noDeviceConnectedPictureBox, "_noDeviceConnectedPictureBox");
            this._noDeviceConnectedPictureBox.Name = "_noDeviceConnectedPictureBox";
            this._noDeviceConnectedPictureBox.TabStop = false;
            this._noDeviceConnectedPictureBox.SizeChanged += new System.EventHandler(this.OnDeviceImageControlChanged);
            // 
            // _contentPanel
            // 
            resources
                .ApplyResources(this._contentPanel, "_contentPanel");
            this._contentPanel.Controls.Add(this._editDeviceLink);
            this._contentPanel.Controls.Add(this.flowLayoutPanel1);
            this._contentPanel.Controls.Add(this._noDeviceConnectedPictureBox);
            this._contentPanel.Controls.Add(this._deviceActionLabel);
            this._contentPanel.Controls.Add(this._deviceStatusLabel);
            this._contentPanel.Controls.Add(this._deviceNameLabel);
            this._contentPanel.Controls.Add(this._deviceFirmwarelabel);
            this._contentPanel.Controls.Add(this._taskLabel);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnContentPanelPaint);
            // 
            // _editDeviceLink
            // 
            this._editDeviceLink.ActiveLinkColor = System.Drawing.Color.Black;
            resources
                .ApplyResources(this._editDeviceLink, "_editDeviceLink");
            this._editDeviceLink.BackColor = System.Drawing.Color.Transparent;
            this._editDeviceLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this._editDeviceLink.ForeColor = System.Drawing.Color.Black;
            this._editDeviceLink.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this._editDeviceLink.LinkColor = System.Drawing.Color.Black;

            this._editDeviceLink.Name = "_editDeviceLink";
            this._editDeviceLink.TabStop = true;
            this._editDeviceLink.Click += new System.EventHandler(this._editDeviceLink_Click);
            // 
            // _deviceActionLabel
            // 
            this._deviceActionLabel.ActiveLinkColor = System.Drawing.Color.OrangeRed;
            resources
                .ApplyResources(this._deviceActionLabel, "_deviceActionLabel");
            this._deviceActionLabel.BackColor = System.Drawing.Color.Transparent;
            this._deviceActionLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this._deviceActionLabel.ForeColor = System.Drawing.Color.OrangeRed;

            this._deviceActionLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this._deviceActionLabel.LinkColor = System.Drawing.Color.OrangeRed;
            this._deviceActionLabel.Name = "_deviceActionLabel";
            this._deviceActionLabel.TabStop = true;
            this._deviceActionLabel.Click += new System.EventHandler(this._deviceActionLabel_Click);
            // 
            // _deviceFirmwarelabel
            // 
            this._deviceFirmwarelabel.ActiveLinkColor = System.Drawing.Color.Gray;
            this._deviceFirmwarelabel.BackColor = System.Drawing.Color.Transparent;
            this._deviceFirmwarelabel.Cursor = System.Windows.Forms.Cursors.Hand;
            resources
                .ApplyResources(this._deviceFirmwarelabel, "_deviceFirmwarelabel");
            this._deviceFirmwarelabel.ForeColor = System.Drawing.Color.Gray;

            this._deviceFirmwarelabel.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this._deviceFirmwarelabel.LinkColor = System.Drawing.Color.Gray;
            this._deviceFirmwarelabel.Name = "_deviceFirmwarelabel";
            this._deviceFirmwarelabel.TabStop = true;
            this._deviceFirmwarelabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._deviceFirmwarelabel_LinkClicked);
            this._deviceFirmwarelabel.TextChanged += new System.EventHandler(this.OnDeviceFirmwareLabelTextChanged);
            // 
            // _taskLabel
            // 
            resources
                .ApplyResources(this._taskLabel, "_taskLabel");
            this._taskLabel.DrawUnderLine = true;
            this._taskLabel.ForeColor = System.Drawing.Color.DarkGray;
            this._taskLabel.Name = "_taskLabel";
            // 
            // tableLayoutPanel1
            // 
            resources
                .ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");

            this.tableLayoutPanel1.Controls.Add(this._contentPanel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";

            // 
            // HomePage
            // 
            resources.ApplyResources(
                this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "HomePage";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._noDeviceConnectedPictureBox)).EndInit();
            this._contentPanel.ResumeLayout(false);
            this._contentPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
