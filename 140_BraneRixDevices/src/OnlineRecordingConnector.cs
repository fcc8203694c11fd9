/*
 * Drives one online recording session through a small mode machine: stopped, starting, standby,
 * paused viewing, reconfiguring, stopping and cancelling. UI events, device events and a standby
 * poll never act directly. They write a single pending command into _command, and a one-second
 * Windows Forms timer consumes that command on the UI thread in ProcessCommands. A separate
 * two-second background timer reads the C1 access point each cycle, refreshes its standby flag,
 * and queues commands when the client app connects or disconnects or when the viewing timeout
 * expires. Dialogs are shown modally from short-lived threads that marshal back onto the parent
 * window. A static validation path checks the access point, the licence, the download folder and
 * the free disk space before a new recording starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.Mode;
using Lorvitor.DeviceFrameworkFW;
using Lorvitor.RecordingTypes;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.FileFormat;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Devices
{
    public partial class OnlineRecordingConnector : IDisposable
    {
        #region Fields

        /// <summary>
        /// One logger is shared by every instance; the static DisplayError uses it too, so logging
        /// works without an instance.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(OnlineRecordingConnector));

        private RecordingWriter _recordingWriter;
        /// <summary>
        /// Created lazily through the StandbyDialog property and set back to null by
        /// DisposeStandbyDlg, so the next access builds a new dialog.
        /// </summary>
        private StandbyModeDialog _standbyDlg;
        /// <summary>
        /// A one-shot background timer that StandByTimerCheck restarts at the end of each run.
        /// Setting it to null in StopStandbyTimer is what ends the polling.
        /// </summary>
        private System.Timers.Timer _standByTimer;
        /// <summary>
        /// Ticks on the UI thread and is the only consumer of _command.
        /// </summary>
        private readonly System.Windows.Forms.Timer _processTimer;
        private const int TimeoutSec = 30; //Standby shutdown timeout
        /// <summary>
        /// DateTime.MaxValue means no deadline is set. The comparison in StandByTimerCheck can
        /// never fire until SetTimeout assigns a real time.
        /// </summary>
        private DateTime _timeout = DateTime.MaxValue;
        /// <summary>
        /// A single-slot mailbox: handlers overwrite it and ProcessCommands resets it to Idle after
        /// reading. A command that has not been processed yet is lost if another one is written
        /// first.
        /// </summary>
        private OnlineRecordingCommand _command;
        /// <summary>
        /// The last known client-app connection state, compared with a fresh reading on each
        /// standby check to detect connect and disconnect edges.
        /// </summary>
        private bool _isAppConnected;
        private DateTime _readyTime;
        private IVideoRenderers _videoFactory;
        /// <summary>
        /// Guards against stacking several PIN dialogs when more than one device raises PinNeeded.
        /// </summary>
        private bool _pinRequiredDialogVisible;
        /// <summary>
        /// True only until recording actually starts. It decides whether stopping deletes the
        /// recording (cancel) or keeps it (stop).
        /// </summary>
        private bool _canCancel = true;
        /// <summary>
        /// Non-null while the connection dialog is open; ShowDeviceConnectionStatusDialog uses this
        /// to avoid opening a second one.
        /// </summary>
        private DeviceConnectionDialog _deviceConnectionDialog;
        /// <summary>
        /// Firmware notices waiting to be shown, drained one per timer tick by
        /// DisplayFirmwareUpgradeAvailableWarning.
        /// </summary>
        private readonly List<DeviceBase> _firmwareUpgradeAvailablePendingDisplay = new List<DeviceBase>();
        /// <summary>
        /// TypeIDs that have already had a notice, so each device type is announced at most once
        /// per connector.
        /// </summary>
        private readonly List<string> _firmwareUpgradeAvailableDisplayed = new List<string>();
        /// <summary>
        /// The cached serial sent to the access point as the recorder serial. It is looked up again
        /// while it is still null or blank.
        /// </summary>
        private string _a1Serial;
        private System.Timers.Timer _displayFirmwareUpgradeAvailableWarningTimer;
        private OnlineRecordingMode _mode;

        /// <summary>
        /// A public delegate field rather than an event, so outside code can also assign it or
        /// invoke it. The Mode setter calls it only on a real change.
        /// </summary>
        public EventHandler<OnlineRecordingMode> ModeChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Every argument, and the recording's Info, must be non-null. The recording's Info is
        /// dereferenced later without further checks, for example for RecID and Status.
        /// </summary>
        public OnlineRecordingConnector(OnlineRecordingConfig config, RootDevice rootDevice,
            IRecording onlineRecording, IWorkspace onlineWorkspace)
        {
            if (config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            if (rootDevice == null)
            {
                throw new ArgumentNullException(nameof(rootDevice));
            }

            if (onlineRecording == null)
            {
                throw new ArgumentNullException(nameof(onlineRecording));
            }
            if (onlineRecording.Info == null)
            {
                throw new ArgumentNullException("Info");
            }

            if (onlineWorkspace == null)
            {
                throw new ArgumentNullException(nameof(onlineWorkspace));
            }

            Config = config;
            RootDevice = rootDevice;
            Recording = onlineRecording;
            Workspace = onlineWorkspace;
            Mode = OnlineRecordingMode.Stopped;
            // Only a new recording can be cancelled and deleted; for an existing recording a stop
            // request is always a plain stop.
            _canCancel = config.NewRecording;
            RootDevice.StatusChanged += DeviceStatusChanged;
            RootDevice.SetRoomName(RootDevice.Name);

            // Set timer for online commands
            _processTimer = new System.Windows.Forms.Timer{ Interval = 1000 };
            // The command loop and the standby poll both start at construction, so commands and
            // access-point checks run even before StartRecording or StartStandby is called.
            _processTimer.Tick += ProcessCommands;
            _processTimer.Start();
            StartStandbyTimer();

            // Only devices that are online at construction get these handlers. Dispose walks the
            // same call to unsubscribe them.
            RootDevice.GetAllOnlineDevices().ForEach(a =>
            {
                DeviceBase deviceBase = a as DeviceBase;
                if (deviceBase != null)
                {
                    deviceBase.FirmwareUpgradeAvailable += OnFirmwareUpgradeAvailable;
                    deviceBase.PinNeeded += OnPinNeeded;
                    deviceBase.UnlicensedDevice += OnUnlicensedDevice;
                }
            }
            );
        }

        #endregion

        #region IDisposable 

        /// <summary>
        /// Undoes the constructor: it stops both timers, closes the standby dialog and removes the
        /// device handlers. It does not stop RootDevice.
        /// </summary>
        public void Dispose()
        {
            _processTimer.Tick -= ProcessCommands;
            _processTimer.Stop();
            RootDevice.StatusChanged -= DeviceStatusChanged;
            StopFirmwareUpgradeTimer();
            StopStandbyTimer();
            DisposeStandbyDlg();
            RootDevice.GetAllOnlineDevices().ForEach(a =>
            {
                DeviceBase deviceBase = a as DeviceBase;
                if (deviceBase != null)
                {
                    deviceBase.FirmwareUpgradeAvailable -= OnFirmwareUpgradeAvailable;
                    deviceBase.PinNeeded -= OnPinNeeded;
                    deviceBase.UnlicensedDevice -= OnUnlicensedDevice;
                }
            }
            );
        }

        #endregion

        #region Properties

        public IWorkspace Workspace { get; }

        public IRecording Recording { get; }

        public OnlineRecordingConfig Config { get; }

        public RootDevice RootDevice { get; }

        /// <summary>
        /// Assigning the current value again is a no-op, so ModeChanged fires once per actual
        /// transition.
        /// </summary>
        public OnlineRecordingMode Mode
        {
            get { return _mode; }
            private set
            {
                if (_mode == value)
                {
                    return;
                }
                _mode = value;
                if (ModeChanged != null)
                {
                    ModeChanged(this, value);
                }
            }
        }

        #endregion

        #region Control State Changes

        /// <summary>
        /// Moves into StartingRecording and then either connects the devices or reuses a running
        /// preview. The recording actually counts as started only after
        /// ShowDeviceConnectionStatusDialog sees all online devices reach Online.
        /// </summary>
        public void StartRecording()
        {
            InitRecordingDatabase();
            // If preview was true, we are "switching" is already as though the C1 is connected.
            // Skip the lines below because they just reset the C1 LED and we don't want that immediately before doing a RECSTART command
            bool wasViewing = (Mode == OnlineRecordingMode.ViewingPaused);
            // Device mode here replaces the Emulator mode that StartViewing and
            // StartAndConfigureA1Device set for previewing.
            RootDevice.ConnectionMode = DeviceConnectionMode.Device;
            if (!wasViewing)
            {
                SetPreviewMode(false);
                SetRecorderSerialNumber();
            }
            Mode = OnlineRecordingMode.StartingRecording;

            // Video renderers are set up before the connection dialog, so they exist when the
            // devices start streaming.
            CheckAndStartOnlineVideo(Config.MediaProfiles);
            ShowDeviceConnectionStatusDialog(wasViewing);
        }

        /// <summary>
        /// Called after StopRecording leaves a StartingRecording session. It keeps the workspace
        /// bound to the device and flags the recording as still in progress, so the session can
        /// resume later from the standby dialog.
        /// </summary>
        public void StartStandby()
        {
            SetCurrentDeviceInWorkspace();
            Workspace.SynchedPlaybackMode = PlayBackMode.Real;
            Mode = OnlineRecordingMode.Standby;
            Workspace.Application.OnlineRecordingAdapter?.FlagRecordingIsInProgress(true, Recording.Storage.Directory);

            // The access-point calls run off the UI thread. DisassociateFromA1 acts only because
            // Mode was set to Standby just above.
            AsyncExtensions.DoAsync(() =>
            {
                DisassociateFromA1();
                SetRecorderSerialNumber();
            });

            ShowStandByDialog();
            StandbyDialog.SetStandbyState();
            _logger.Info("Standby mode: Standby");
        }

        /// <summary>
        /// Open marks the recording as in progress; StopRecording sets it back to Normal.
        /// </summary>
        private void InitRecordingDatabase()
        {
            Recording.Info.Status = RecordingStatus.Open;
        }
        /// <summary>
        /// closing is true when the application is shutting down. In that case the video player is
        /// cleared but no playback renderer is recreated.
        /// </summary>
        public void StopRecording(bool closing)
        {
            if (Mode == OnlineRecordingMode.Stopping)
            {
                // Avoid double calling
                return;
            }
            _logger.Info("Standby mode: Stopping recording");
            // Set first, so a second call made while this one is still running returns at the
            // guard above.
            Mode = OnlineRecordingMode.Stopping;

            RootDevice.Stop();

            Workspace.SynchedPlaybackMode = PlayBackMode.Real;
            Workspace.ResumePlayBackMode = PlayBackMode.Playback;
            SetPreviewMode(false);
            // Signals are marked offline before the video and device state is torn down.
            // StartRecordingInternal sets them back to online.
            foreach (var signal in Recording.Signals)
            {
                signal.IsOnline = false;
            }

            // Update video player
            var videoFactory = Workspace.ToolViews.Find("BraneRix.VideoPlayer2") as IVideoRenderers;
            if (videoFactory != null)
            {
                videoFactory.Clear();
                // Renderers are cleared on every video device, so CheckAndStartOnlineVideo treats
                // them all as new on the next start.
                foreach (var videoDevice in RootDevice.GetAllDevices<IVideoDevice>())
                {
                    videoDevice.Renderer = null;
                }

                if (!closing)
                {
                    videoFactory.CreatePlaybackRenderer();
                }
            }

            _recordingWriter?.UpdateSamplingrate();
            SaveDeviceInfo();
            Workspace.DeviceStatus = DeviceStatus.Unknown;
            Workspace.CurrentDevice = null;
            StopStandbyTimer();
            // A standby value of 0 is sent when recording stops. StandByTimerCheck otherwise keeps
            // re-sending 10 while in Standby or ReStartViewing.
            SetC1StandbyFlag(0);

            if (Config.DataExchange != null)
            {
                if (Recording.Info?.SubjectInfo != null)
                {
                    Config.DataExchange.SubjectScheduled(Recording.Info.SubjectInfo);
                }
            }

            // The recording is marked Normal with the current time as its download date, which
            // ends the Open status set by InitRecordingDatabase.
            if (Recording?.Info != null)
            {
                Recording.Info.Status = RecordingStatus.Normal;
                Recording.Info.DownloadDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Returns true only when the user confirms a real stop. Choosing standby queues a command
        /// and returns false, because ProcessCommands performs the transition later. With
        /// allowStandby false and PreviewMode on, no question is shown and the method returns true.
        /// </summary>
        public bool StopRecordingQuestion(bool allowStandby)
        {
            if (Mode == OnlineRecordingMode.Stopping)
            {
                return false;
            }

            if (allowStandby)
            {
                var standbyModeButton = new TaskButton(Images.Standby_Green_16, Strings.StandbyMode,
                    Strings.StandbyModeDescription);
                var stopRecordingButton = new TaskButton(Images.Record_Stop_16, Strings.StopRecording,
                    Strings.StopTheCurrentRecording);
                var cancel = TaskButton.Cancel;
                cancel.ExplanationText = Strings.ContinueRecording;

                var result = TaskDialog.Show(GetParentWindow(), AppUtilities.ImageToIcon(Images.Help_Blue), Strings.StopRecording, null,
                    Strings.Do_you_want_to_stop_the_recording_or_enter_standby_mode_,
                    new[] { standbyModeButton, stopRecordingButton, cancel }, cancel, cancel);

                // A null result, for example when the dialog is closed without a button, is
                // treated like Cancel so that recording continues.
                if (result == cancel || result == null )
                {
                    // Clicked cancel, continue recording
                    return false;
                }
                if (result == standbyModeButton)
                {
                    if (IsAppConnectedToDevice())
                    {
                        // If the client app is connected to the C1, force start preview mode 
                        // immediately. A RECSTART is sent after a certain amount of time 
                        // or when the client application disconnects from the C1 (even if not within time limit)
                        SetTimeout();
                        _command = OnlineRecordingCommand.StartViewing;
                        StandbyDialog.SetTechnicianInRoomState();
                        StandbyDialog.SetRecorderConnected();
                    }
                    else
                    {
                        // With no client app connected, the StandBy command later stops the
                        // recording and enters standby through ProcessCommands.
                        _command = OnlineRecordingCommand.StandBy;
                    }
                    return false;
                }
            }
            else if (!Recording.PreviewMode) //don't show this dialog during Pre-R2.3.0s1 preview mode
            {
                if (MessageBoxEx.Show(GetParentWindow(), Strings.StopRecordingQuestion, Strings.StopRecording,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return false;
                }
            }
            // Runs only on a confirmed stop. It clears the in-progress flag that StartStandby set
            // for this storage directory.
            Workspace.Application.OnlineRecordingAdapter?.FlagRecordingIsInProgress(false, Recording.Storage.Directory);
            return true;
        }

        void OnStopRecording(object sender, EventArgs e)
        {
            // Once _canCancel has gone false because recording started, the standby dialog's stop
            // button can only stop the recording, not delete it.
            _command = _canCancel ? OnlineRecordingCommand.CancelRecording : OnlineRecordingCommand.StopRecording;
        }

        void OnStartRecording(object sender, EventArgs e)
        {
            _command = OnlineRecordingCommand.StartRecording;
        }

        /// <summary>
        /// Routes status changes by first-generation device id. Events from non-IDevice senders and
        /// from other device types are ignored.
        /// </summary>
        private void DeviceStatusChanged(object sender, OnlineStatusChangeEventArgs e)
        {
            var device = sender as IDevice;
            if (device == null)
            {
                return;
            }
            string id = PluginUtilities.GetFirstGenDeviceId(device.TypeID);
            if (id == "TelmeTec.LorvitorC1ADC")
            {
                C1StatusChanged(e);
            }
            else if (id == "TelmeTec.A1OnlineDevice")
            {
                A1StatusChanged(e);
            }
        }

        /// <summary>
        /// Stopping the timer for the whole body keeps commands from overlapping. Because the
        /// method awaits RevertRecording, the timer restarts only after that await and the
        /// following cleanup have finished. The finally block restarts it even if a case throws.
        /// </summary>
        private async void ProcessCommands(object sender, EventArgs e)
        {
            _processTimer.Stop();
            try
            {
                // The command is taken and cleared before it is handled, so a handler that queues
                // a new command during processing, such as a PIN cancel, is kept for the next
                // tick.
                var command = _command;
                _command = OnlineRecordingCommand.Idle;
                switch (command)
                {
                    case OnlineRecordingCommand.StandBy:
                        _logger.Info($"Command to process : {command}");
                        Workspace.SynchedPlaybackMode = PlayBackMode.Real;
                        StandbyDialog.SetStandbyState();
                        // From paused viewing, the device is stopped and the session simply
                        // returns to Standby. From StartingRecording, the recording is fully
                        // stopped and standby is re-entered. After the first branch Mode is
                        // Standby, so the second branch cannot also run.
                        if (Mode == OnlineRecordingMode.ViewingPaused)
                        {
                            // Restart
                            RootDevice.Stop();
                            Mode = OnlineRecordingMode.Standby;
                            ShowStandByDialog();
                        }
                        if (Mode == OnlineRecordingMode.StartingRecording)
                        {
                            _logger.Info("Standby mode: Stop recording");
                            StopRecording(false);
                            StartStandby();

                        }
                        break;

                    case OnlineRecordingCommand.Configuring:
                        _logger.Info($"Command to process : {command}");
                        StartAndConfigureA1Device();
                        break;

                    case OnlineRecordingCommand.StartViewing:
                        _logger.Info($"Command to process : {command}");
                        if (Mode == OnlineRecordingMode.StartingRecording)
                        {
                            _logger.Info("Standby mode: Start viewing (preview)");
                        }
                        // Emulator mode marks the paused preview; StartRecording later switches
                        // back to Device without restarting the device.
                        RootDevice.ConnectionMode = DeviceConnectionMode.Emulator;
                        Mode = OnlineRecordingMode.ViewingPaused;
                        SetCurrentDeviceInWorkspace();
                        ShowStandByDialog();
                        // Keeps a deadline already set by StopRecordingQuestion, and starts a
                        // 30-second one only if none is pending.
                        if (_timeout == DateTime.MaxValue)
                        {
                            SetTimeout();
                        }
                        break;

                    case OnlineRecordingCommand.StartRecording:
                        _logger.Info($"Command to process : {command}");
                        SetCurrentDeviceInWorkspace();
                        _logger.Info($"Standby mode: Recording started");
                        StandbyDialog.SetRecordingState();
                        // The standby dialog is disposed before StartRecording, so StandbyDialog
                        // creates a new one whose canCancel matches the current state.
                        QuitStandby();
                        StartRecording();
                        break;
                    
                    case OnlineRecordingCommand.StopRecording:
                        _logger.Info($"Command to process : {command}");
                        // Stop button pressed in connection status dialog (during preview)
                        if (StopRecordingQuestion(false))
                        {
                            QuitStandby();
                            StopRecording(false);
                            // StopRecording leaves Mode at Stopping; the final Stopped value is
                            // set here after it returns.
                            Mode = OnlineRecordingMode.Stopped;
                        }
                        else if (Mode.In(OnlineRecordingMode.Standby, OnlineRecordingMode.Stopped))
                        {
                            // If the stop was declined while in Standby or Stopped, the standby
                            // dialog is shown again because its stop button may have closed it.
                            ShowStandByDialog();
                        }
                        break;

                    case OnlineRecordingCommand.CancelRecording:
                        _logger.Info($"Command to process : {command}");
                        // Device shutdown is started without waiting. The recording is then
                        // reverted through the app service and its folder is deleted recursively.
                        // A failed delete is only logged.
                        Mode = OnlineRecordingMode.Cancelling;
                        RootDevice.StopAsync();
                        QuitStandby();

                        // The folder path is captured before RevertRecording, which may change the
                        // recording's storage.
                        var folder = Recording.Storage.Directory;
                        var appService = ((IServiceProvider)Workspace).GetService(typeof(IAppService)) as IAppService;
                        if (appService != null)
                        {
                            await appService.RevertRecording();
                        }
                        if (folder.HasContent())
                        {
                            try
                            {
                                Directory.Delete(folder, true);
                            }
                            catch (Exception ex)
                            {
                                _logger.Error("Error deleting recording directory after cancelling recording: " + ex.MessageWithInner());
                            }
                        }

                        DisposeStandbyDlg();
                        StopStandbyTimer();
                        break;
                }
            }
            finally
            {
                _processTimer.Start();
            }
        }

        /// <summary>
        /// Runs on a timer thread about every two seconds plus its own run time. Each run creates a
        /// new access-point object from the device configuration and disposes it in the finally
        /// block. The timer is restarted only if StopStandbyTimer has not set it to null.
        /// </summary>
        private void StandByTimerCheck(object sender, EventArgs e)
        {
            IAccessPoint c1 = null;
            try
            {
                c1 = GetC1AccessPoint(Config.DevicesInRecording);
                if (c1 == null)
                {
                    return;
                }

                if (Mode.In(OnlineRecordingMode.Standby, OnlineRecordingMode.ReStartViewing))
                {
                    // Re-sending 10 seconds on every two-second check keeps renewing the flag
                    // while the session waits in Standby or ReStartViewing.
                    SetC1StandbyFlag(10 /*seconds*/, c1);
                }

                if (Mode == OnlineRecordingMode.Standby)
                {
                    // In Standby, the access point reporting that a recording configuration is
                    // required is taken as the client app connecting, and the Configuring command
                    // follows.
                    if (c1.IsRecordingConfigRequired)
                    {
                        _isAppConnected = true;
                        _logger.Info("Standby mode: Dalbevik app connected");
                        StandbyDialog.SetTechnicianInRoomState();
                        StandbyDialog.SetRecorderConnnecting(Strings.StartingA1Connection);
                        _command = OnlineRecordingCommand.Configuring;
                    }
                }
                else if (Mode.In(OnlineRecordingMode.ViewingPaused))
                {
                    // Example: with _readyTime at t, connection readings are ignored until t+10 s,
                    // so a freshly configured device does not raise false connect or disconnect
                    // changes.
                    if (_readyTime.AddSeconds(10) > DateTime.Now)
                    {
                        // Device was just configured, ignore until it reaches a stable state
                        return;
                    }

                    var currentIsAppConnected = IsAppConnectedToDevice(c1);
                    if (Mode != OnlineRecordingMode.ReStartViewing && _isAppConnected && !currentIsAppConnected)
                    {
                        _logger.Info("Standby mode: Dalbevik app disconnected");
                        StandbyDialog.SetTechnicianLeftRoomState();
                        _isAppConnected = false;
                    }

                    if (!_isAppConnected & currentIsAppConnected)
                    {
                        _logger.Info("Standby mode: Dalbevik app connected");
                        StandbyDialog.SetTechnicianInRoomState();
                        _isAppConnected = true;
                    }

                    // Example: a deadline of t+30 s passes while the app is still connected, so
                    // nothing happens. At the first check after the app disconnects, StandBy is
                    // queued.
                    if (DateTime.Now > _timeout && !currentIsAppConnected)
                    {
                        _command = OnlineRecordingCommand.StandBy;
                    }
                }
            }
            catch (InvalidOperationException caught)
            {
                DisplayError(caught);
            }
            catch (Exception ex)
            {
                _logger.Error("Error in standby check.", ex);
            }
            finally
            {
                (c1 as IDisposable)?.Dispose();
                _standByTimer?.Start();
            }
        }

        /// <summary>
        /// Uses the given access point or creates one. With no access point configured, it reports
        /// the app as not connected.
        /// </summary>
        private bool IsAppConnectedToDevice(IAccessPoint c1 = null)
        {
            if (c1 == null)
            {
                c1 = GetC1AccessPoint(Config.DevicesInRecording);
            }
            if (c1 == null)
            {
                return false;
            }
            return c1.IsAppConnectedToDevice();
        }

        /// <summary>
        /// Skips the call when the value is unchanged; otherwise the PreviewMode assignment runs
        /// through the parent window's InvokeIfRequired.
        /// </summary>
        void SetPreviewMode(bool enablePreview)
        {
            if (Recording.PreviewMode == enablePreview)
            {
                return;
            }

            var window = GetParentWindow();
            window.InvokeIfRequired(() => { Recording.PreviewMode = enablePreview; });
        }

        #endregion

        #region UI

        /// <summary>
        /// Reuses the dialog until it is disposed, then builds a new one through the parent
        /// window's InvokeIfRequired. The new dialog gets the current _canCancel, and its start and
        /// stop buttons are wired to write _command.
        /// </summary>
        private StandbyModeDialog StandbyDialog
        {
            get
            {
                if (_standbyDlg != null && !_standbyDlg.IsDisposed)
                {
                    return _standbyDlg;
                }
                GetParentWindow().InvokeIfRequired(() =>
                {
                    _standbyDlg = new StandbyModeDialog(_canCancel);
                    _standbyDlg.StartRecording += OnStartRecording;
                    _standbyDlg.StopRecording += OnStopRecording;
                });
                return _standbyDlg;
            }
        }

        private void ShowStandByDialog()
        {
            // Restarts the standby poll, because StopRecording and CancelRecording stop it and a
            // later standby needs it running again.
            StartStandbyTimer();

            var parent = GetParentWindow();
            parent.InvokeIfRequired(() =>
            {
                StandbyModeDialog dlg = StandbyDialog;
                // The modal dialog is started from a separate thread that marshals back to the
                // parent, so the current call returns without waiting for the dialog.
                // DisposeStandbyDlg runs when it closes.
                if (!dlg.Visible)
                {
                    _logger.Debug("Starting thread");
                    new Thread(() =>
                    {
                        parent.InvokeIfRequired(() =>
                        {
                            dlg.ShowDialog(parent);
                            DisposeStandbyDlg();
                        });
                    }) { Name = "StandbyDlg" }.Start();
                }
            });
        }

        /// <summary>
        /// Starts the devices, unless a preview is already running, and then either begins
        /// recording at once or waits in DeviceConnectionDialog. canCancel is captured before
        /// _canCancel may change, so an Abort in the dialog keeps the meaning it had when the
        /// dialog opened.
        /// </summary>
        private void ShowDeviceConnectionStatusDialog(bool wasViewing)
        {
            bool canCancel = _canCancel;
            if (!wasViewing)
            {
                RootDevice.Stop();
                RootDevice.StartAsync(GetRecordingWriter(), Config.RecordingTemplates, Recording.Info.RecID);
            }
            else
            {
                // Set online configs, set recording signals the C1 sends their addresses when starting
                Recording.Signals.Update();
            }

            var parent = GetParentWindow();
            parent.InvokeIfRequired(() =>
           {
               // All() on an empty sequence is true, so with no online devices recording starts
               // immediately without the dialog.
               if (RootDevice.GetAllOnlineDevices().All(a => a.Status == OnlineStatus.Online))
               {
                   // From here on, a stop request can no longer cancel and delete the recording.
                   _canCancel = false;
                   StandbyDialog.RecordingStarted();
                   StartRecordingInternal(false);
                   Recording.Signals.Update();
                  return;
               }
               if (_deviceConnectionDialog != null)
               {
                   // Avoid opening multiple instances of the dialog
                   return;
               }
               _deviceConnectionDialog = new DeviceConnectionDialog(RootDevice, canCancel) { StartPosition = FormStartPosition.CenterParent, };
               _logger.Debug("Starting thread");
               new Thread(() =>
               {
                   parent.InvokeIfRequired(() =>
                   {
                       // Abort queues a cancel for a new recording and a stop otherwise. Any other
                       // result counts as connected and starts the recording.
                       if (_deviceConnectionDialog.ShowDialog(parent) == DialogResult.Abort)
                       {
                           _command = canCancel ? OnlineRecordingCommand.CancelRecording : OnlineRecordingCommand.StopRecording;
                       }
                       else
                       {
                           _canCancel = false;
                           StandbyDialog.RecordingStarted();
                           StartRecordingInternal(false);
                           Recording.Signals.Update();
                       }
                       if (_deviceConnectionDialog != null)
                       {
                           _deviceConnectionDialog.Dispose();
                           _deviceConnectionDialog = null;
                       }
                       Workspace.UpdateStatus();
                   });
               }).Start();
           });
        }

        /// <summary>
        /// Created once with AutoReset off; later calls only restart it, which also resumes polling
        /// after StopStandbyTimer.
        /// </summary>
        private void StartStandbyTimer()
        {
            if (_standByTimer == null)
            {
                _standByTimer = new System.Timers.Timer(TimeSpan.FromSeconds(2).TotalMilliseconds) { AutoReset = false };
                _standByTimer.Elapsed += StandByTimerCheck;
            }
            _standByTimer.Start();
        }

        private void StopStandbyTimer()
        {
            if (_standByTimer == null)
            {
                return;
            }
            // The field is set to null, so a StandByTimerCheck that is already running does not
            // restart this timer in its finally block.
            _standByTimer.Stop();
            _standByTimer = null;
        }

        private void QuitStandby()
        {
            DisposeStandbyDlg();
        }

        private void DisposeStandbyDlg()
        {
            // Safe to call repeatedly; after the first call the field is null.
            if (_standbyDlg == null || _standbyDlg.IsDisposed)
            {
                return;
            }

            // Close in case this is called also when closing application
            _standbyDlg.InvokeIfRequired(() =>
            {
                // Close is called only on a visible dialog. Disposal runs on the dialog's own
                // thread through InvokeIfRequired.
                if (_standbyDlg.Visible)
                { 
                    _standbyDlg.Close();
                }
                _standbyDlg.Dispose();
            });
            _standbyDlg = null;
        }

        /// <summary>
        /// Any communication failure raised as InvalidOperationException is shown to the user
        /// rather than passed on.
        /// </summary>
        void NotifyConfigUploaded()
        {
            var c1 = GetC1AccessPoint(Config.DevicesInRecording);
            if (c1 == null)
            {
                return;
            }
            try
            {
                c1.SetRecordingConfigUploaded();
            }
            catch (InvalidOperationException caught)
            {
                DisplayError(caught);
            }
        }

        void SetCurrentDeviceInWorkspace()
        {
            Workspace.DeviceStatus = DeviceStatus.OnlineRecording;
            Workspace.CurrentDevice = RootDevice;
        }

        /// <summary>
        /// Returns false only when the initialization dialog ends with Cancel; any other result
        /// counts as initialized.
        /// </summary>
        private bool InitializeDevice()
        {
            if (!RootDevice.RequiresInitialization)
            {
                return true;
            }
            using (var dlg = new InitializeOnlineDeviceDialog(RootDevice))
            {
                if (dlg.ShowDialog(GetParentWindow()) == DialogResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Transitions

        /// <summary>
        /// Starts a preview in Emulator mode while the access point configures the recorder. During
        /// ReStartViewing, StandByTimerCheck keeps renewing the standby flag but skips the
        /// connection and timeout checks, which run only in ViewingPaused.
        /// </summary>
        private void StartAndConfigureA1Device()
        {
            RootDevice.ConnectionMode = DeviceConnectionMode.Emulator;
            Mode = OnlineRecordingMode.ReStartViewing;
            SetTimeout();
            // Example: starting at t, SetTimeout gives t+30 s and this line moves the deadline to
            // t+90 s.
            _timeout = _timeout.AddMinutes(1); //Must allow a min of 1 min for the R1.13.0 state machine
            SetPreviewMode(true);
            CheckAndStartOnlineVideo(Config.MediaProfiles);
            RootDevice.StartAsync(GetRecordingWriter(), Config.RecordingTemplates, Recording.Info.RecID);

            var dialog = StandbyDialog;
            dialog.InvokeIfRequired(() =>
            {
                dialog.BringToFront();
            });
        }

        private void SetTimeout()
        {
            _timeout = DateTime.Now.AddSeconds(TimeoutSec);
        }

        /// <summary>
        /// Does nothing outside Standby and Stopped, so devices are not disconnected during an
        /// active recording or preview.
        /// </summary>
        private void DisassociateFromA1()
        {
            var c1 = GetC1AccessPoint(Config.DevicesInRecording);
            if (c1 == null || !Mode.In(OnlineRecordingMode.Standby, OnlineRecordingMode.Stopped))
            {
                return;
            }
            try
            {
                c1.DisconnectDevices();
            }
            catch (InvalidOperationException caught)
            {
                DisplayError(caught);
            }
        }

        /// <summary>
        /// Looks up the recorder serial from the configured device list and writes it to the access
        /// point only when it differs from the last serial the access point reports. Failures are
        /// logged without a dialog.
        /// </summary>
        private void SetRecorderSerialNumber(IAccessPoint c1 = null)
        {
            if (c1 == null)
            {
                c1 = GetC1AccessPoint(Config.DevicesInRecording);
            }
            if (c1 == null)
            {
                return;
            }
            if (_a1Serial.IsNullOrWhiteSpace())
            {
                // Takes the first configured device whose first-generation id matches. If there is
                // none, the serial stays null and is sent as null.
                var device = Config.DevicesInRecording.FirstOrDefault(d => PluginUtilities.GetFirstGenDeviceId(d.Id) == "TelmeTec.A1OnlineDevice");
                _a1Serial = device?.Serial;
            }
            if (c1.LastRecorderSerialNumber != _a1Serial)
            {
                try
                {
                    c1.SetRecorderSerialNumber(_a1Serial);
                }
                catch (InvalidOperationException caught)
                {
                    _logger.Error("Error while sending Adc sensor config to C1", caught);
                }
            }
        }

        /// <summary>
        /// Resolves the access point when none is given. Communication errors are shown in an error
        /// box.
        /// </summary>
        private void SetC1StandbyFlag(int standbySec, IAccessPoint c1 = null)
        {
            if (c1 == null)
            {
                c1 = GetC1AccessPoint(Config.DevicesInRecording);
            }
            if (c1 == null)
            {
                return;
            }

            try
            {
                c1.SetStandBy(standbySec);
            }
            catch (InvalidOperationException caught)
            {
                DisplayError(caught);
            }
        }

        #endregion

        #region Extra Logic

        /// <summary>
        /// The standby dialog is the preferred owner when it exists; otherwise the main window is
        /// used.
        /// </summary>
        void DisplayError(InvalidOperationException caught)
        {
            DisplayError((IWin32Window)_standbyDlg ?? GetParentWindow(), caught);
        }

        /// <summary>
        /// parent may be null, as in the static validation path; the message combines the device
        /// name, the exception text and a pointer to the logs.
        /// </summary>
        static void DisplayError(IWin32Window parent, InvalidOperationException caught)
        {
            string deviceName = Strings.LorvitorC1;
            _logger.Error("Error communicating with " + deviceName, caught);
            DialogUtils.ErrorBox(parent, string.Format(Strings.Error_communicating_with_device0_, deviceName) +
                                 Environment.NewLine + caught.Message + Environment.NewLine + Environment.NewLine +
                                 Strings.SeeLogsForMoreDetails_);
        }

        /// <summary>
        /// Re-sends the recorder serial and the channel definitions through the same access point
        /// without showing errors, so a reconnect does not raise dialogs.
        /// </summary>
        private void OnC1Reconnected()
        {
            IAccessPoint c1 = GetC1AccessPoint(Config.DevicesInRecording);
            if (c1 == null)
            {
                return;
            }
            SetRecorderSerialNumber(c1);
            SendAdcSensorDefinitionsToC1(Config.DevicesInRecording, Config.RecordingTemplates, false, c1);
        }

        /// <summary>
        /// displayError is true only when called from ValidateReadyForOnlineRecording. The template
        /// is matched by device type; if none matches, FirstOrDefault yields null and that is
        /// passed to SendChannelDefinitions.
        /// </summary>
        static void SendAdcSensorDefinitionsToC1(ICollection<DeviceInformation> devices,
            ICollection<RecordingTemplate> recordingTemplates, bool displayError, IAccessPoint c1 = null)
        {
            if (c1 == null)
            {
                c1 = GetC1AccessPoint(devices);
            }
            if (c1 == null)
            {
                return;
            }
            try
            {
                var c1Template = recordingTemplates.FirstOrDefault(a => a.DeviceType == "TelmeTec.LorvitorC1AccessPoint");
                var c1Device = GetC1AccessPoint(devices);
                c1Device?.SendChannelDefinitions(c1Template);
            }
            catch (InvalidOperationException caught)
            {
                _logger.Error("Error while sending Adc sensor config to C1", caught);
                if (displayError)
                {
                    DisplayError(null, caught);
                }
            }
        }

        /// <summary>
        /// Resolves the main window from the workspace services. The result is null if that service
        /// is missing or is not a Form.
        /// </summary>
        Form GetParentWindow()
        {
            return ((IServiceProvider)Workspace).GetService(typeof(IWin32Window)) as IWin32Window as Form;
        }

        #endregion

        #region Statics and helpers

        /// <summary>
        /// Matches the exact access-point id (not the first-generation id) and builds a new device
        /// object through its plugin on every call.
        /// </summary>
        private static IAccessPoint GetC1AccessPoint(ICollection<DeviceInformation> devices)
        {
            string c1Id = "TelmeTec.LorvitorC1AccessPoint";
            DeviceInformation c1Device = devices.FirstOrDefault(a => a.Id == c1Id);
            if (c1Device == null)
            {
                return null;
            }
            var plugin = PluginUtilities.GetDevicePlugin(c1Device.Id);
            return plugin.CreateDevice(c1Device) as IAccessPoint;
        }

        /// <summary>
        /// With silent false, a failed initialization switches the active playback sheet to Real
        /// and shows a warning. On success, signals go online, the workspace property is saved and
        /// the signal list is refreshed.
        /// </summary>
        private void StartRecordingInternal(bool silent)
        {
            if (RootDevice == null)
            {
                return;
            }
            IOnlineDevice onlineDevice = RootDevice;
            if (!onlineDevice.IsInitialized && onlineDevice.RequiresInitialization)
            {
                if (!InitializeDevice())
                {
                    // Inconclusive online device test
                    var sheet = Workspace.ActiveSheet as IPlaybackSheet;
                    if (sheet != null)
                    {
                        sheet.PlayBackMode = PlayBackMode.Real;
                    }
                    if (!silent)
                    {
                        MessageBoxEx.Show(GetParentWindow(), Strings.FailedToRestartRecording, Strings.OnlineWarning,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
                }
            }

            // Start online recording
            foreach (var signal in Recording.Signals)
            {
                signal.IsOnline = true;
            }

            // The flag is saved immediately, so the workspace properties record online recording
            // even if the session ends abnormally.
            Workspace.Properties.SetBoolValue("OnlineRecording", true);
            Workspace.Properties.Save();
            Recording.Signals.Update();
        }

        /// <summary>
        /// Without media profiles or video devices there is nothing to render. Exceptions are
        /// logged and not rethrown, so video problems do not block recording.
        /// </summary>
        private void CheckAndStartOnlineVideo(ICollection<MediaProfile> mediaProfiles)
        {
            _logger.Debug("CheckAndStartOnlineVideo");
            try
            {
                if (!mediaProfiles.Any())
                {
                    return;
                }
                var videoDevices = RootDevice.GetAllDevices<IVideoDevice>();
                if (!videoDevices.Any())
                {
                    return;
                }
                _logger.Debug($"Number of video devices {videoDevices.Count}");

                var videoFactory  = GetOrCreateOnlineVideoFactory();
                if (videoFactory == null)
                {
                    _logger.Debug("VideoFactory null");
                    return;
                }
                if (videoFactory is IToolViewPlugin plugin && plugin.Control == null)
                {
                    _logger.Debug("Creating player UI");
                    plugin.CreateUI(Workspace);
                }

                // Example: devices A (renderer already set), B (no matching profile) and C. A
                // consumes index 0, B is skipped without consuming one, and C gets instance 1.
                int instanceId = 0;
                foreach (var device in videoDevices)
                {
                    if (device.Renderer != null)
                    {
                        _logger.Debug($"Renderer exists for device, serial {((IDevice)device).Serial}");
                        instanceId = instanceId + 1;
                        continue;
                    }

                    // Profiles are matched to devices by serial, ignoring case.
                    var mediaProfile = mediaProfiles.FirstOrDefault(x =>
                        string.Equals(x.DeviceSerial, ((IDevice)device).Serial, StringComparison.OrdinalIgnoreCase));
                    if (mediaProfile == null)
                    {
                        _logger.Debug($"Could not find media profile for device, serial {((IDevice)device).Serial}");
                        continue;
                    }
                    device.VideoProfile = mediaProfile;
                    _logger.Debug("Calling Create online renderer");
                    var videoRenderer = videoFactory.CreateOnlineRenderer(device as IDevice, instanceId++);
                    _logger.Debug($"Is renderer null {videoRenderer == null}");
                    device.Renderer = videoRenderer;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Failed to start online video", e);
            }
        }

        // HACK find the VideoPlayer2 if it exists in record and clear it else use the plugin and
        // keep it for later references
        private IVideoRenderers GetOrCreateOnlineVideoFactory()
        {
            // The first successful lookup is cached, so Clear runs only on that first resolution
            // and later calls return the same player.
            if (_videoFactory != null)
            {
                return _videoFactory;
            }
            _videoFactory = Workspace.ToolViews.Find("BraneRix.VideoPlayer2") as IVideoRenderers;
            if (_videoFactory == null)
            {
                // If the player view is not open, its plugin is added as a floating view anchored
                // to the first signal sheet, and the view is looked up again.
                var plugin = ((IPlugins)Workspace.Application.Plugins).Find("BraneRix.VideoPlayer2") as IToolViewPlugin;
                if (plugin != null)
                {
                    plugin.EnableStartFloating();
                    var startPosition = Workspace.Sheets.OfType<ISignalSheet>().FirstOrDefault();
                    Workspace.ToolViews.AddView(startPosition, plugin, true, true);
                }
                _videoFactory = Workspace.ToolViews.Find("BraneRix.VideoPlayer2") as IVideoRenderers;
            }
            if (_videoFactory == null)
            {
                _logger.Error("Failed to create video player object from plugin");
            }
            if (_videoFactory != null)
            {
                _videoFactory.Clear();
            }
            return _videoFactory;
        }

        /// <summary>
        /// Copies firmware and PIN values from the live devices into the stored device profiles and
        /// saves a profile only when something changed.
        /// </summary>
        private void SaveDeviceInfo()
        {
            IRoomAndDeviceManager roomAndDeviceManager = Workspace.Application.RoomAndDeviceManager;
            foreach (IDevice device in RootDevice.GetAllDevices<IDevice>())
            {
                DeviceInformation info = roomAndDeviceManager.GetDevice(device.Serial, device.TypeID);
                if (info != null)
                {
                    bool saveDevice = false;
                    // Example: a stored "2.0a" against a live "2.0A" matches ignoring case, so
                    // nothing is saved. A stored profile without firmware takes the live value
                    // even when that value is empty.
                    if (!info.HasFirmwareVersion ||
                        (device.DeviceInfo.FirmwareVersion.HasContent() && !info.FirmwareVersion.Equals(device.DeviceInfo.FirmwareVersion, StringComparison.OrdinalIgnoreCase)))
                    {
                        info.FirmwareVersion = device.DeviceInfo.FirmwareVersion;
                        saveDevice = true;
                    }

                    string a1PinNumberFromProfile = info.Properties.GetString("PinNumber", "");
                    string a1PinNumberFromExtendedOS = device.Properties.GetString("PinNumber", "");
                    // The device value always wins; an empty PIN on the device clears the one in
                    // the profile.
                    if (a1PinNumberFromProfile != a1PinNumberFromExtendedOS)
                    {
                        info.Properties["PinNumber"] = a1PinNumberFromExtendedOS;
                        saveDevice = true;
                    }

                    if (saveDevice)
                    {
                        roomAndDeviceManager.SaveDevice(info);
                    }
                }
            }
        }

        void OnPinNeeded(object sender, PinNeededEventArgs e)
        {
            {
                if (sender is DeviceBase deviceBase)
                {
                    _logger.InfoFormat("Pin requred for device : {0}", deviceBase.TypeID);
                }

                // Ignored while a cancel is pending or a PIN dialog is already open. Declining the
                // dialog queues a cancel of the recording.
                if (_command != OnlineRecordingCommand.CancelRecording && !_pinRequiredDialogVisible)
                {
                    // The owner is chosen in order: the standby dialog, then the connection
                    // dialog, then the main window.
                    var parent = (Form)_standbyDlg ?? _deviceConnectionDialog ?? GetParentWindow();
                    parent.InvokeIfRequired(() =>
                    {
                        _pinRequiredDialogVisible = true;

                        try
                        {
                            using (var dlg = new LorvitorA1PinRequiredDialog())
                            {
                                if (dlg.ShowDialog() == DialogResult.OK)
                                {
                                    e.SetPin(dlg.Pin);
                                }
                                else
                                {
                                    _command = OnlineRecordingCommand.CancelRecording;
                                }
                            }
                        }
                        catch (Exception ecx)
                        {
                            _logger.Error("Error showing pin required dialog", ecx);
                        }
                        finally
                        {
                            // Reset in the finally block, so a failing dialog does not block
                            // future PIN prompts.
                            _pinRequiredDialogVisible = false;
                        }
                    });
                }
            }
        }

        private void OnFirmwareUpgradeAvailable(object sender, EventArgs eventArgs)
        {
            var device = sender as DeviceBase;
            if (device == null)
            {
                return;
            }

            // Duplicates are matched by TypeID, not by instance, so a second device of the same
            // type never gets its own notice.
            if (_firmwareUpgradeAvailableDisplayed.Any(d => d == device.TypeID) ||
                _firmwareUpgradeAvailablePendingDisplay.Any(d => d.TypeID == device.TypeID))
            {
                // Device is online, but this was not the first notification
                return;
            }

            _firmwareUpgradeAvailablePendingDisplay.Add(device);
            StartFirmwareUpgradeTimer();
        }

        private void StartFirmwareUpgradeTimer()
        {
            if (_displayFirmwareUpgradeAvailableWarningTimer == null)
            {
                // A short one-shot delay. Each tick shows one notice and restarts the timer until
                // the pending list is empty.
                _displayFirmwareUpgradeAvailableWarningTimer = new System.Timers.Timer(TimeSpan.FromMilliseconds(100).TotalMilliseconds) { AutoReset = false };
                _displayFirmwareUpgradeAvailableWarningTimer.Elapsed += DisplayFirmwareUpgradeAvailableWarning;
            }
            _displayFirmwareUpgradeAvailableWarningTimer.Start();
        }

        private void StopFirmwareUpgradeTimer()
        {
            if (_displayFirmwareUpgradeAvailableWarningTimer == null)
            {
                return;
            }
            _displayFirmwareUpgradeAvailableWarningTimer.Stop();
            _displayFirmwareUpgradeAvailableWarningTimer = null;
        }

        /// <summary>
        /// Example: with two pending devices, the first tick shows one message and restarts, the
        /// second shows the other, and the third finds the list empty and stops.
        /// </summary>
        private void DisplayFirmwareUpgradeAvailableWarning(object sender, ElapsedEventArgs e)
        {
            var device = _firmwareUpgradeAvailablePendingDisplay.FirstOrDefault();
            if (device == null)
            {
                //No device was found to show a notification for!
                return;
            }
            var parent = (Form)_standbyDlg ?? _deviceConnectionDialog ?? GetParentWindow();
            parent.InvokeIfRequired(() =>
            {
                if (device.TypeID == "TelmeTec.LorvitorC1AccessPoint")
                {
                    MessageBoxEx.Show(parent, string.Format(Strings.C1FirmwareUpgradeNeeded, device.DeviceInfo.Name, Environment.NewLine));
                }
                else
                {
                    MessageBoxEx.Show(parent, string.Format(Strings.A1FirmwareUpgradeNeeded, device.DeviceInfo.Name, Environment.NewLine));
                }
                // After the notice is shown the handler is removed, so this device raises no
                // further upgrade notices.
                device.FirmwareUpgradeAvailable -= OnFirmwareUpgradeAvailable;
            });


            _firmwareUpgradeAvailablePendingDisplay.Remove(device);
            _firmwareUpgradeAvailableDisplayed.Add(device.TypeID);
            StartFirmwareUpgradeTimer();
        }

        /// <summary>
        /// Shows the unlicensed message once per device and then detaches, so repeated events stay
        /// silent.
        /// </summary>
        private void OnUnlicensedDevice(object sender, EventArgs eventArgs)
        {
            {
                var parent = (Form)_standbyDlg ?? _deviceConnectionDialog ?? GetParentWindow();
                parent.InvokeIfRequired(() =>
                {
                    if (sender is DeviceBase deviceBase)
                    {
                        MessageBoxEx.Show(parent, Strings.UnlicensedA1);
                        deviceBase.UnlicensedDevice -= OnUnlicensedDevice;
                    }
                });
            }
        }

        #endregion

        #region Pre-Recording Hardware Validation

        /// <summary>
        /// This is separate from the constructor. 
        /// The constructor is called even if the user is only loading an existing recording
        /// This should only apply for new recordings.
        /// </summary>
        /// <returns></returns>
        public static bool ValidateReadyForOnlineRecording(ICollection<DeviceInformation> devicesInRecording, ICollection<RecordingTemplate> recordingTemplates, string folder)
        {
            // The checks run in order and stop at the first failure: the access point, the
            // licence, sending the channel definitions (errors shown but not blocking), the
            // download folder, then free space.
            if (!VerifyAccessPointAlive(devicesInRecording))
            {
                return false;
            }
            if (!VerifyC1AdcLicense(devicesInRecording, recordingTemplates))
            {
                return false;
            }

            SendAdcSensorDefinitionsToC1(devicesInRecording, recordingTemplates, true);
            if (!DownloadDirectoryExists(folder))
            {
                MessageBoxEx.Show(Strings.DownloadLocationUnavailable, Strings.ErrorStartingRecording,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            ulong availableBytes = DownloadDiskspaceLeft(folder);
            // 500ul*1024*1024 is 524,288,000 bytes, which blocks the start; below 1,048,576,000
            // the user must confirm. Example: 700 MiB free passes the first check and shows the
            // warning.
            if (availableBytes < 500ul*1024*1024) //<500mb available
            {
                MessageBoxEx.Show(Strings.InsufficientDiskSpaceDescription, Strings.InsufficientDiskSpace,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (availableBytes < 1000ul*1024*1024) //<~1gb available
            {
                var result = MessageBoxEx.Show(Strings.OnlineAvailableDiskSpaceWarning,
                    Strings.OnlineAvailableDiskSpaceWarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        static ulong DownloadDiskspaceLeft(string folder)
        {
            ulong free;
            ulong total;
            // A failed free-space query returns 0, so ValidateReadyForOnlineRecording treats it as
            // insufficient space.
            if (!RecordingCreator.DriveFreeBytes(folder, out free, out total))
            {
                return 0;
            }
            return free;
        }

        private static bool DownloadDirectoryExists(string folder)
        {
            return Directory.Exists(folder);
        }

        /// <summary>
        /// Verifies the access point config is available (even if recording config is not completed).
        ///  All other checks are typically done AFTER    recording config is complete.
        /// This verification must be done before those.  Not to be confused with the "Can Run" requirements
        /// </summary>
        /// <param name="devicesInRecording"></param>
        /// <returns></returns>
        private static bool VerifyAccessPointAlive(ICollection<DeviceInformation> devicesInRecording)
        {
            // A recording without any access point passes this check.
            if (!devicesInRecording.Any(device => device.Category == DeviceCategory.AccessPoint))
            {
                return true;
            }

            bool isAvailable = false;
            // Only the first access point is checked. A firmware upgrade that is required blocks
            // the start; an optional one only shows a notice.
            var c1deviceConfigs = devicesInRecording.First(device => device.Category == DeviceCategory.AccessPoint);

            var c1Device = PluginUtilities.GetDevicePlugin(c1deviceConfigs.Id)
                            .CreateDevice(c1deviceConfigs) as IAccessPoint;
            if (c1Device != null)
            {
                isAvailable = c1Device.IsAvailable;

                if (c1Device.NewFirmwareNeeded)
                {
                    MessageBoxEx.Show(string.Format(Strings.C1FirmwareUpgradeNeeded, c1Device.DeviceInfo.Name,
                        Environment.NewLine));
                    return false;
                }

                if (c1Device.NewFirmwareAvailable)
                {
                    MessageBoxEx.Show(string.Format(Strings.C1FirmwareUpgradeAvailable, c1Device.DeviceInfo.Name,
                        Environment.NewLine));
                }

                ((IDisposable)c1Device).Dispose();

                if (!isAvailable)
                {
                    MessageBoxEx.Show(string.Format(Strings.UnableToAccess, c1deviceConfigs.Name),
                        Strings.AccessPointError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return isAvailable;
        }

        //if the C1 ADC license is valid
        private static bool VerifyC1AdcLicense(ICollection<DeviceInformation> devicesInRecording, ICollection<RecordingTemplate> recordingTemplates)
        {
            // Only the specific access-point id is licence-checked; other access points pass.
            var accessPointDevicesConfigs = devicesInRecording.Where(device =>
                            device.Category == DeviceCategory.AccessPoint &&
                            device.Id == "TelmeTec.LorvitorC1AccessPoint").ToList();

            if (!accessPointDevicesConfigs.Any())
            {
                return true;
            }

            var c1deviceConfigs = accessPointDevicesConfigs.First(device => device.Category == DeviceCategory.AccessPoint);
            // The device is disposed by using. A plugin result that is not an IAccessPoint fails
            // the check.
            using (var c1Device = PluginUtilities.GetDevicePlugin(c1deviceConfigs.Id).CreateDevice(c1deviceConfigs) as IAccessPoint)
            {
                if (c1Device == null)
                {
                    return false;
                }
                var template = recordingTemplates.FirstOrDefault(t => t.DeviceType == c1deviceConfigs.Id);
                var status = c1Device.HasValidLicense(template);
                // Any status other than Valid shows the licence warning and blocks the start.
                if (status != LicenceStatus.Valid)
                {
                    MessageBoxEx.Show(Strings.UnlicensedFeaturesOfTheLorvitorC1DeviceAreSelectedInThisDeviceProfile + Environment.NewLine +
                                       Environment.NewLine +
                                       Strings.PleasePurchaseALicenseOrSelectADifferentDeviceProfileBeforeProceeding,
                        Strings.InvalidLicense, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
