/*
 * Connects the window to the workspace it shows and turns workspace events into UI work. The
 * Workspace setter moves every event subscription from the old workspace to the new one, and the
 * handlers below react to them. Handlers that can be raised off the UI thread move to it with
 * BeginInvoke or InvokeIfRequired before they touch controls or timers. Bursts of events are
 * combined: online status changes wait for the next Application.Idle, added signals are collected
 * under a lock and sent on by a one-second timer, and session creation is held back by a
 * two-second timer that restarts on each event.
 */
using log4net;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonStrings = Lorvitor.CommonStrings.Strings;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Dalbevik.Commands;
using Lorvitor.Dalbevik.Docking;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms;

namespace Lorvitor.Dalbevik
{
    public partial class WorkspaceWindow :
        BaseForm,
        IAppService,
        IRecordingBrowser,
        INotifyAsynchWorkDone,
        IMenuService,
        IMarkerChangedService,
        IPlaybackTimerService,
        ILoadLogger,
        IRecordingLibraryUIServices,
        IDispatcher
    {
        #region public properties

        /// <summary>
        /// Setting the same instance does nothing. Otherwise every handler is removed from the
        /// previous workspace, including Restart when it was a CloudWorkspace, before the new value
        /// is stored, so the old workspace no longer drives this window. RecordingStatusChanged and
        /// OnlineStatusChanged share one handler.
        /// </summary>
        public IWorkspace Workspace
        {
            get => _workspace;
            set
            {
                if (_workspace != value)
                {
                    if (_workspace != null)
                    {
                        _workspace.TaskWindows.UpdateVisibility -= TaskWindows_UpdateVisibility;
                        _workspace.ActiveSheetChangedBegin -= OnWorkspaceActiveSheetChangedBegin;
                        _workspace.ActiveSheetChangedEnd -= OnWorkspaceActiveSheetChangedEnd;
                        _workspace.ActiveSheetChanged -= OnWorkspaceActiveSheetChanged;

                        _workspace.Closing -= OnWorkspaceClosing;
                        _workspace.Sheets.SheetAdded -= OnSheetAddedToWorkspace;
                        _workspace.Sheets.SheetRemoved -= OnSheetRemovedFromWorkspace;

                        _workspace.DeviceDownloadStatusChanged -= OnWorkspaceDeviceDownloadStatusChanged;
                        _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
                        _workspace.OnlineStatusChanged -= OnWorkspaceOnlineStatusChanged;
                        _workspace.SynchTimeChanged -= OnWorkspaceSynchTimeChanged;
                        _workspace.NewLayoutApplied -= OnNewLayoutApplied;
                        _workspace.RecordingStatusChanged -= OnWorkspaceOnlineStatusChanged;
                        _workspace.OnlineRecordingDiskspaceLow -= OnOnlineRecordingDiskspaceLow;
                        _workspace.LayoutResumed -= OnWorkspaceResumeLayout;
                        _workspace.LayoutSuspended -= OnWorkspaceSuspendLayout;
                        _workspace.SignalSheetModelLoadingStarted -= OnSignalSheetModelLoadingStarted;

                        if (_workspace is CloudWorkspace previousCloudWorkspace)
                        {
                            previousCloudWorkspace.Restart -= OnCloudWorkspaceRestart;
                        }
                    }

                    _workspace = value;
                    
                    // With no workspace the dialogs lose their reference, and no handlers are
                    // attached.
                    if (_workspace == null)
                    {
                        _dialogs.Workspace = null;
                    }
                    else
                    {
                        ((Workspace)_workspace).LoadLogger = this;

                        // The logo is hidden only when a splash control exists and the application
                        // holds two or more workspaces, for example when a second workspace is
                        // opened.
                        if (_application.Workspaces.Length > 1 && _splashControl != null)
                        {
                            _splashControl.HideLogo();
                        }

                        _workspace.TaskWindows.UpdateVisibility += TaskWindows_UpdateVisibility;
                        _workspace.ActiveSheetChanged += OnWorkspaceActiveSheetChanged;
                        _workspace.ActiveSheetChangedBegin += OnWorkspaceActiveSheetChangedBegin;
                        _workspace.ActiveSheetChangedEnd += OnWorkspaceActiveSheetChangedEnd;
                        _workspace.Closing += OnWorkspaceClosing;
                        _workspace.OnlineStatusChanged += OnWorkspaceOnlineStatusChanged;
                        _workspace.NewLayoutApplied += OnNewLayoutApplied;
                        _workspace.LoadingFinished += OnWorkspaceLoadingFinished;
                        _workspace.DeviceDownloadStatusChanged += OnWorkspaceDeviceDownloadStatusChanged;
                        _workspace.SynchTimeChanged += OnWorkspaceSynchTimeChanged;
                        _workspace.RecordingStatusChanged += OnWorkspaceOnlineStatusChanged;
                        _workspace.OnlineRecordingDiskspaceLow += OnOnlineRecordingDiskspaceLow;
                        _workspace.LayoutResumed += OnWorkspaceResumeLayout;
                        _workspace.LayoutSuspended += OnWorkspaceSuspendLayout;
                        _workspace.SignalSheetModelLoadingStarted += OnSignalSheetModelLoadingStarted;

                        // Restart exists only on cloud workspaces, so it is hooked up separately
                        // and removed the same way above.
                        if (_workspace is CloudWorkspace cloudWorkspace)
                        {
                            cloudWorkspace.Restart += OnCloudWorkspaceRestart;
                        }
                    }
                }
            }
        }


        #endregion public properties

        #region events

        /// <summary>
        /// A cloud workspace restart restarts the whole WinForms application, not just this window.
        /// </summary>
        private void OnCloudWorkspaceRestart(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Restart();
        }

        /// <summary>
        /// Added signals from the current recording go into the batch that OnSignalAddedToRecording
        /// collects.
        /// </summary>
        private void OnSignalSheetModelLoadingStarted(object sender, EventArgs e)
        {
            _workspace.Recording.Signals.SignalAdded += OnSignalAddedToRecording;
        }

        private void OnWorkspaceResumeLayout(object sender, EventArgs e)
        {
            EventResumeLayout();
        }

        private void OnWorkspaceSuspendLayout(object sender, EventArgs e)
        {
            EventSuspendLayout();
        }

        /// <summary>
        /// Resume runs in the reverse order of EventSuspendLayout, with the docking container
        /// inside the form's suspend, so the nested suspend and resume pairs close inside out.
        /// </summary>
        public void EventResumeLayout()
        {
            _dockingContainer?.ResumeLayout();
            base.ResumeLayout();
        }

        public void EventSuspendLayout()
        {
            base.SuspendLayout();
            _dockingContainer?.SuspendLayout();
        }

        /// <summary>
        /// The handler moves to the UI thread first, then shows the error box only when
        /// StopRecording reports success. If stopping fails or is declined, no message appears.
        /// </summary>
        private void OnOnlineRecordingDiskspaceLow(object sender, DiskSpaceWarningEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, DiskSpaceWarningEventArgs>(OnOnlineRecordingDiskspaceLow), sender, e);
                return;
            }
            if (!StopRecording(true, false))
                return;

            MessageBoxEx.Show(Lorvitor.CommonStrings.Strings.RecordingStoppedDiskSpace,
                Lorvitor.CommonStrings.Strings.RecordingStop, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// After the tab panel's links and layout are refreshed, the new tab button takes the label
        /// of the perspective whose ID matches the workspace's. If none matches, the text stays as
        /// it was. If several match, the last one wins. Any exception is logged and not rethrown.
        /// </summary>
        private void OnNewLayoutApplied(object sender, EventArgs e)
        {
            try
            {
                _dockingContainer.TabManager.TabPanel.UpdateLinks(_workspace);
                _dockingContainer.TabManager.TabPanel.UpdateLayout(false);
                foreach (var perspective in _workspace.Application.WorkspaceLayoutManager.GetPerspectives())
                    if (perspective.ID == _workspace.WorkspacePerspectiveId)
                        _dockingContainer.TabManager.TabPanel.NewTabButton.Text = perspective.Label;
            }
            catch (Exception ex)
            {
                _logger.Error("Caught Exception during Tab Update", ex);
            }
        }

        private void OnWorkspaceOnlineStatusChanged(object sender, EventArgs e)
        {
            StartAppIdleOnlineStuffTimer();
        }

        /// <summary>
        /// The pending flag allows only one Idle subscription per burst, so three status changes
        /// before the application goes idle give one OnAppIdle call. The flag is set on the UI
        /// thread, which is also where OnAppIdle clears it.
        /// </summary>
        private void StartAppIdleOnlineStuffTimer()
        {
            if (!_onlineStatusUpdatePending)
            {
                this.InvokeIfRequired(() =>
                    {
                        _onlineStatusUpdatePending = true;
                        System.Windows.Forms.Application.Idle += OnAppIdle;
                    }
                );
            }
        }

        /// <summary>
        /// The handler unsubscribes at once, so it runs a single time for each request that
        /// StartAppIdleOnlineStuffTimer made.
        /// </summary>
        private void OnAppIdle(object sender, EventArgs e)
        {
            _onlineStatusUpdatePending = false;
            System.Windows.Forms.Application.Idle -= OnAppIdle;

            _statusCommand?.UpdateDeviceStatus();

            // The data timer keeps running while a recording is open on an online device, or while
            // the device is recording. In every other case the sheets get a last update and the
            // timer stops.
            if ((_workspace.Recording != null && _workspace.DeviceStatus == DeviceStatus.Online) ||
                _workspace.DeviceStatus == DeviceStatus.Recording)
            {
                StartUpdateDataTimer();
            }
            else
            {
                UpdateSheetsWithNewData(true);
                StopUpdateDataTimer();
            }
        }

        /// <summary>
        /// Once the recording has loaded, the window hooks into its events. Session tracking is
        /// attached only when a device is present. The markers of the active scoring feed the
        /// marker handlers.
        /// </summary>
        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            var recording = _workspace.Recording;

            if (Workspace.CurrentDevice != null)
            {
                recording.Signals.SessionCreated += OnSessionCreated;
            }
            _markers = recording.Scorings.Active;
            recording.Info.InfoChanged += OnRecordingInfoChanged;

            _markers.MarkerAdded += OnMarkerAdded;
            _markers.MarkerDeleted += OnMarkerDeleted;
            _markers.MarkerModified += OnMarkerModified;
            _markers.QuerySourceChanged += OnPerspectiveChanged;

            _workspace.ActionManager.Clear();

            // Focus goes to the active signal sheet's canvas, when one exists, before the title
            // and controls are refreshed.
            if (_workspace.ActiveSignalSheet != null)
                _workspace.ActiveSignalSheet.SignalCanvas.Focus();

            UpdateWindowTitle();
            ShowRecordingControls();
            InitializeSoundPlayer();
            AddTaskWindows(_workspace.Application.TaskWindowPlugins.Plugins, false);
        }

        /// <summary>
        /// While the device is recording, the current player is left alone. Otherwise the old
        /// player is stopped, disposed and replaced. An online device gets an OnlineSoundPlayer
        /// that keeps the current mute state, and every other status gets a plain SoundPlayer. When
        /// there is no recording, null signals are passed on.
        /// </summary>
        private void InitializeSoundPlayer()
        {
            if (_workspace == null || _workspace.DeviceStatus == DeviceStatus.Recording)
            {
                return;
            }

            _soundPlayerContainer.SoundPlayer?.Stop();
            _soundPlayerContainer.SoundPlayer?.Dispose();
            _soundPlayerContainer.SoundPlayer = null;

            switch (_workspace.DeviceStatus)
            {
                case DeviceStatus.Online:
                    var onlineSoundPlayer = new OnlineSoundPlayer(this, _workspace.Recording?.Signals,
                        _soundPlayerContainer.Muted);
                    _soundPlayerContainer.SoundPlayer = onlineSoundPlayer;
                    break;

                default:
                    _soundPlayerContainer.SoundPlayer = new SoundPlayer(_workspace.Recording?.Signals);
                    break;
            }
        }

        /// <summary>
        /// The timer is created once, with a 1000 ms interval. Later calls only enable it, so
        /// signals that arrive close together are sent on in one tick.
        /// </summary>
        private void StartSignalAddedTimer()
        {
            if (_newSignalsTimer == null)
            {
                _newSignalsTimer = new Timer
                {
                    Interval = 1000
                };
                _newSignalsTimer.Tick += _newSignalsTimer_Tick;
            }
            _newSignalsTimer.Enabled = true;
        }

        /// <summary>
        /// The lock guards _newSignals because this event can be raised on another thread, while
        /// the timer start is marshalled to the UI thread that owns the WinForms timer.
        /// </summary>
        private void OnSignalAddedToRecording(object sender, SignalEventArgs e)
        {
            lock (_newSignals)
            {
                _newSignals.Add(e.Signal);
            }

            if (InvokeRequired)
            {
                BeginInvoke(new Action(StartSignalAddedTimer));
            }
            else
            {
                StartSignalAddedTimer();
            }
        }


        /// <summary>
        /// Each event restarts the two-second countdown. Sessions created at 0 s, 1 s and 1.5 s
        /// therefore cause a single UpdateSessions call at about 3.5 s.
        /// </summary>
        private void OnSessionCreated(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnSessionCreated), sender, e);
                return;
            }

            if (_sessionCreatedTimer == null)
            {
                _sessionCreatedTimer = new Timer();
                _sessionCreatedTimer.Tick += NewSessionCreatedTick;
                _sessionCreatedTimer.Interval = 2000;
            }
            _sessionCreatedTimer.Stop();
            _sessionCreatedTimer.Start();
        }

        /// <summary>
        /// The timer is stopped so it fires once per countdown. Failures in UpdateSessions are
        /// swallowed.
        /// </summary>
        private void NewSessionCreatedTick(object sender, EventArgs e)
        {
            _sessionCreatedTimer.Stop();
            try
            {
                Workspace?.Recording?.Signals?.UpdateSessions();
            }
            catch
            {
                //ignore the exception here
            }
        }

        /// <summary>
        /// While the workspace is not loaded, the tick returns without stopping the timer, so it
        /// tries again every second and the collected signals stay queued.
        /// </summary>
        private async void _newSignalsTimer_Tick(object sender, EventArgs e)
        {
            if (!_workspace.IsLoaded)
                return;

            _newSignalsTimer.Stop();

            IEnumerable<ISignal> signals;

            // The batch is copied under the lock, so signals added during processing are kept. The
            // RemoveAll below deletes only the copied ones, and later arrivals start the timer
            // again for the next tick.
            lock (_newSignals)
            {
                signals = _newSignals.ToArray();
            }

            // First send the information to the sheets
            foreach (ISheet sheet in _workspace.Sheets)
            {
                if (sheet is ISignalSheet signalSheet)
                {
                    signalSheet.NewSignalsInRecording(signals);
                }
            }

            // And then the information to the workspace
            _workspace.NewSignalsInRecording(signals);

            lock (_newSignals)
            {
                _newSignals.RemoveAll(s => signals.Contains(s)); // Remove all signals we processed from the list of new signals
            }

            if (_workspace != null)
            {
                if (_workspace.IsLoaded)
                {
                    // Autosave and the database update run only when every signal in the batch is
                    // online. A batch with one offline signal skips both. An empty batch counts as
                    // all online.
                    if (signals.All(s => s.IsOnline))
                    {
                        await _workspace.AutoSave();
                        _workspace.UpdateRecordingDatabase(false);
                    }
                }
            }
        }

        /// <summary>
        /// Layout stays suspended while documents are added, and the finally block resumes it even
        /// if AddDocuments throws.
        /// </summary>
        private void OnSheetAddedToWorkspace(object sender, SheetsArgs args)
        {
            _dockingContainer.SuspendLayout();
            try
            {
                AddDocuments(args);
            }
            finally
            {
                _dockingContainer.ResumeLayout();
            }
        }

        /// <summary>
        /// Tabs are matched to the removed sheets by reference. The NameChanged handler is removed
        /// before a matching tab closes. Exceptions are logged, and layout is resumed either way.
        /// </summary>
        private void OnSheetRemovedFromWorkspace(object sender, SheetsArgs args)
        {
            if (_dockingContainer.TabManager == null)
                return;

            _dockingContainer.SuspendLayout();
            try
            {
                // Remove the tab for each sheet.
                foreach (var tab in _dockingContainer.TabManager.Tabs)
                {
                    foreach (var sheet in args.Sheets)
                    {
                        if (ReferenceEquals(tab.Sheet, sheet))
                        {
                            sheet.NameChanged -= OnSheetNameChanged;
                            tab.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Caught exception", ex);
            }
            finally
            {
                _dockingContainer.ResumeLayout();
            }
        }

        /// <summary>
        /// The first tab that holds the same sheet instance becomes active. If no tab matches, the
        /// active tab does not change.
        /// </summary>
        private void OnWorkspaceActiveSheetChanged(object sender, SheetChangedArgs e)
        {
            foreach (DockingTab tab in _dockingContainer.TabManager.Tabs)
            {
                if (ReferenceEquals(tab.Sheet, e.NewSheet))
                {
                    _dockingContainer.TabManager.ActiveTab = tab;
                    return;
                }
            }
        }

        /// <summary>
        /// While the active sheet changes, a placeholder of the same height stands in for the
        /// hidden real toolstrip, and the toolstrip's painting is suspended so the toolbar area
        /// keeps its size.
        /// </summary>
        private void OnWorkspaceActiveSheetChangedBegin(object sender, EventArgs e)
        {
            BraneRix.UI.Forms.UI.SuspendControlPainting(_toolStrip);
            toolStripContainer1.SuspendLayout();
            _tmpToolstrip.Height = _toolStrip.Height;
            _tmpToolstrip.Visible = true;

            _toolStrip.Visible = false;
            toolStripContainer1.ResumeLayout();
        }

        /// <summary>
        /// This undoes the Begin step: the real toolstrip comes back, painting resumes and Refresh
        /// forces a repaint.
        /// </summary>
        private void OnWorkspaceActiveSheetChangedEnd(object sender, EventArgs e)
        {
            toolStripContainer1.SuspendLayout();
            _tmpToolstrip.Visible = false;
            _toolStrip.Visible = true;
            _openToolStripButton.Visible = true;
            toolStripContainer1.ResumeLayout();
            BraneRix.UI.Forms.UI.ResumeControlPainting(_toolStrip);
            _toolStrip.Refresh();
            // A playback sheet sets the data timer interval. If the timer is running, turning it
            // off and on again restarts its countdown, so the new interval counts from now.
            if (_workspace.ActiveSheet is IPlaybackSheet playbackSheet && _updateNewDataTimer != null)
            {
                var interval = playbackSheet.NewDataTimerInterval;
                _updateNewDataTimer.Interval = interval;
                if (_updateNewDataTimer.Enabled)
                {
                    _updateNewDataTimer.Enabled = false;
                    _updateNewDataTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Drag-and-drop is turned off on the docking container before the window closes along with
        /// its workspace.
        /// </summary>
        private void OnWorkspaceClosing(object sender, WorkspaceArgs args)
        {
            _logger.Debug("Workspace window closing");

            _dockingContainer.AllowDrop = false;
            Close();
        }

        #endregion events
    }
}
