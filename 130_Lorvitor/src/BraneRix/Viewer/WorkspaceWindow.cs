/*
 * Hosts one workspace in a top-level window and ties it to the application, its devices and its
 * recording. The constructor covers the form with a white drape, and with a splash when only one
 * workspace exists. OnLoad builds the controls and then runs LoadWindow, after a 500 ms timer for
 * the first workspace or at once otherwise. LoadWindow creates the docking containers, binds menu
 * items and toolbar buttons to workspace commands and registers this window as a set of workspace
 * services. Recordings load on a BackgroundWorker; on completion OnWorkspaceLoadingFinished hooks
 * signal, session and marker events, and callbacks from other threads are marshalled onto the UI
 * thread, often coalesced through timers or the Idle event. Closing runs through CloseRecording
 * and InternalCloseRecording, which save or discard the workspace, tear down tabs, and either
 * close the form or install a fresh empty workspace.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Drawing;
using System.Diagnostics;
using Microsoft.Win32;

using TD.SandDock;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Commands;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.Viewer.Dialogs;
using BraneRix.Viewer.Controls;
using BraneRix.Viewer.Properties;
using BraneRix.Viewer.Resources;
using System.ComponentModel;
using BraneRix.Viewer.Docking;

namespace BraneRix.Viewer
{
    /// <summary>
    /// The window implements its service interfaces itself. AddServices registers this one instance
    /// under most of them on the workspace, so sheets and commands reach the window through the
    /// workspace's service lookup. ILoadLogger is wired through the workspace's LoadLogger property
    /// instead.
    /// </summary>
    public class WorkspaceWindow : BaseForm, IAppService, IRecordingBrowser,
        INotifyAsynchWorkDone, IMenuService, IMarkerChangedService,
        IPlaybackTimerService, ILoadLogger, IRecordingLibraryUIServices, IDispatcher
    {
        #region static
        /// <summary>
        /// One log4net logger shared by every window; failures while closing or loading a recording
        /// are written here.
        /// </summary>
        static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(WorkspaceWindow));

        /// <summary>
        /// Shared by all windows; each constructor registers its form with this context through
        /// AddTopLevelForm.
        /// </summary>
        public static MultiSdiApplicationContext AppContext = new MultiSdiApplicationContext();

        #endregion
        #region event declaractions
        /// <summary>
        /// Marker and query-source events from the active scorings are re-raised through these four
        /// events on the UI thread, with this window as sender; the forwarding handlers sit under
        /// IMarkerChangedService.
        /// </summary>
        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerRemoved;
        public event EventHandler<MarkerEventArgs> MarkerModified;
        public event EventHandler<MarkerQuerySourceChangeEventArgs> ActiveQueryChanged;
        #endregion
        #region members
        /// <summary>
        /// Looked up by task window ID in TaskWindows_UpdateVisibility and emptied whenever a
        /// recording closes.
        /// </summary>
        Dictionary<string, DockableWindow> _idToDockableWindows = new Dictionary<string, DockableWindow>();

        private IApplication _application = null;
        /// <summary>
        /// The workspace shown in this window. It becomes null when CloseRecording closes without a
        /// replacement, and it is replaced when a close creates a new workspace.
        /// </summary>
        private IWorkspace _workspace = null;
        /// <summary>
        /// Non-null only while a recording is loading; LoadRecordingObject uses this to drop a
        /// second load request, and OnLoadRecordingCompleted clears it.
        /// </summary>
        private BackgroundWorker _loadRecordingWorker = null;
        private System.Windows.Forms.Timer _sessionCreatedTimer = null;
        /// <summary>
        /// Shared by two uses: the one-shot 500 ms startup delay set in OnLoad, and the 1 s
        /// pending-task poll started by OnSignalSheetPendingTaskAdded. OnLoadWindow sets it back to
        /// null, which lets the poll create its own timer later.
        /// </summary>
        private System.Windows.Forms.Timer _utilityTimer;
        private System.Windows.Forms.Timer _scrollTimer;
        /// <summary>
        /// Scroll timer interval in milliseconds used by StartPlaybackTimer; the PlaybackInterval
        /// setter stores a larger value on single-processor machines.
        /// </summary>
        private int _scrollTimerInterval = 30;
        private System.Windows.Forms.Timer _updateNewDataTimer;
        private System.Windows.Forms.Timer _updateDataInfoTimer;
        /// <summary>
        /// Signals reported by the recording, possibly from a non-UI thread. Every access locks the
        /// list itself, and the new-signals timer delivers the queued signals to the sheets and
        /// then clears them.
        /// </summary>
        private List<ISignal> _newSignals = new List<ISignal>();
        /// <summary>
        /// Last overall download progress put into the title. New values are compared against it
        /// with a tolerance of 0.001 so tiny steps do not redraw the title.
        /// </summary>
        private double _lastOverallProgress = -1.0;
        private SplashControl _splashControl;
        /// <summary>
        /// White fill panel that hides the half-built form until LoadWindow disposes it.
        /// </summary>
        private Panel _loadingDrapesPanel;
        /// <summary>
        /// Full-window label that announces a close, save or revert. The next AddDocument call
        /// disposes it once a tab is shown again.
        /// </summary>
        private Label _tmpPanel;
        private IMarkers _markers = null;
        /// <summary>
        /// Latest download progress read by UpdateWindowTitle; null means the title carries no
        /// download text.
        /// </summary>
        private DownloadEventArgs _currentProgress = null;
        /// <summary>
        /// True only inside RevertRecording, so InternalCloseRecording shows the revert text and
        /// clears the autosave copy instead of saving.
        /// </summary>
        private bool _isReverting = false;
        /// <summary>
        /// Audio for playback. StartPlaybackTimer creates it; stopping playback or closing the
        /// recording disposes it.
        /// </summary>
        private ISoundPlayer _soundPlayer;
        private BraneRix.UI.Forms.Controls.Dialogs _dialogs;
        /// <summary>
        /// True while an OnAppIdle handler is queued, so a burst of online status changes adds only
        /// one Idle subscription.
        /// </summary>
        private bool _onlineStatusUpdatePending;
        private UpdateSignalStatusBarCommand _statusCommand;
        private System.Windows.Forms.Timer _newSignalsTimer;
        private CloseRecordingCommand _closeRecordingCommand;
        private System.Windows.Forms.Timer _scaleTimer;
        /// <summary>
        /// Sheet whose canvas is flagged as scaling; it is held only while _scaleTimer exists.
        /// </summary>
        private ISignalSheet _scaleSheet;
        /// <summary>
        /// Measures real time between scroll ticks. It is created on the first tick after playback
        /// starts and dropped when the playback timer stops.
        /// </summary>
        private Stopwatch _scrollingDiffStopwatch;
        /// <summary>
        /// Stopwatch reading at the previous scroll tick; the difference to the current reading is
        /// the scroll step.
        /// </summary>
        private TimeSpan _lastScrollTime = TimeSpan.Zero;
        /// <summary>
        /// Empty placeholder that takes the toolbar's height and is shown while the real toolbar is
        /// hidden during a sheet change, so the top panel does not collapse and jump.
        /// </summary>
        private BraneRix.UI.Forms.ToolStripEx _tmpToolstrip = new BraneRix.UI.Forms.ToolStripEx();
        /// <summary>
        /// Configuration submenu that InitializeComponent places in the Edit menu; LoadWindow fills
        /// it with five editing items.
        /// </summary>
        private ToolStripMenuItem _configurationMenuItem = new ToolStripMenuItem();
        /// <summary>
        /// Layout drop-down item bound to BorderedSignalLayoutCommand in ConnectCommands.
        /// </summary>
        private ToolStripMenuItem _panesLayoutButton = new ToolStripMenuItem();
        
        #endregion
        #region constructor and destructor
        public WorkspaceWindow(IApplication application)
        {
            _logger.Info("WorkspaceWindow.Ctor");

            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.ForceActiveTitleBar = true;

            BraneRix.UI.Forms.UI.InitScaling(this);
            _loadingDrapesPanel = null;
            // The drape is parented before anything else, so the form shows plain white until
            // LoadWindow removes it.
            _loadingDrapesPanel = new Panel();
            _loadingDrapesPanel.Dock = DockStyle.Fill;
            _loadingDrapesPanel.BackColor = Color.White;
            _loadingDrapesPanel.Parent = this;

            _application = application;

            /// only show splash screen on single cases.
            /// 
            if (application.Workspaces.Length == 1)
            {
                // The splash fills the form above the drape. Further workspaces hide its logo
                // through the Workspace setter, and LoadWindow disposes it.
                _splashControl = new SplashControl(_application);
                _splashControl.BackColor = Color.White;
                _splashControl.Dock = DockStyle.Fill;
                _splashControl.Parent = this;
                _splashControl.BringToFront();
            }


            // These subscriptions, and the static SystemEvents.TimeChanged, are removed again in
            // OnFormClosing. A static event keeps its handlers, and the form with them, reachable
            // until it is unsubscribed.
            _application.Settings.SettingsChanged += new EventHandler(OnAppSettingsChanged);
            _application.DataExchangeChanged += new EventHandler(OnDataExchangeChanged);

            SystemEvents.TimeChanged += new EventHandler(OnSystemTimeChanged);
            // Registering with the shared context ties this form's lifetime to the application's
            // message loop.
            AppContext.AddTopLevelForm(this);

            SetStyle(ControlStyles.CacheText, false);
            // No workspace is attached yet, so the title here is only the application name, with
            // the admin marker when that mode is on.
            UpdateWindowTitle();

            // One dialogs helper per window; AddServices and the Workspace setter repoint it at
            // the current workspace.
            _dialogs = new BraneRix.UI.Forms.Controls.Dialogs();

            // Ticks once a second, but it stays off until OnSignalAddedToRecording enables it.
            _newSignalsTimer = new System.Windows.Forms.Timer();
            _newSignalsTimer.Interval = 1000;
            _newSignalsTimer.Tick += new EventHandler(_newSignalsTimer_Tick);
            
        }
        #endregion
        #region Workspace synchronizing
        private void OnSystemTimeChanged(object sender, EventArgs e)
        {
            // Setting the active playback sheet to Idle and then back to its previous mode
            // restarts playback after a system clock change. Sheets that are not playback sheets
            // are left alone.
            IPlaybackSheet sheet = _workspace.ActiveSheet as IPlaybackSheet;
            if (sheet != null)
            {
                PlayBackMode playBackmode = sheet.PlayBackMode;

                sheet.PlayBackMode = PlayBackMode.Idle;
                sheet.PlayBackMode = playBackmode;
            }
        }
        void OnDeviceRemoved(object sender, DeviceEventArgs e)
        {
            // Device callbacks may come from another thread, so the handler posts itself to the UI
            // thread. Only the first workspace using the removed device is detached, and the loop
            // then stops.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(delegate { OnDeviceRemoved(sender, e);}));
                return;
            }

            foreach (IWorkspace workspace in _application.Workspaces)
            {
                if (workspace.CurrentDevice == e.Device)
                {
                    workspace.CurrentDevice = null;
                    break;
                }
            }
        }
        void OnDataExchangeChanged(object sender, EventArgs e)
        {
            // Invoke blocks the calling thread until the menu has been updated on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(OnDataExchangeChanged), sender, e);
                return;
            }

            UpdateDataexchangeMenu();
        }

        private void UpdateDataexchangeMenu()
        {
            // The Data Exchange menu is shown only while the application has a data exchange.
            dataExchangeToolStripMenuItem.Visible = ( _application.DataExchange != null );
        }

        void OnAppSettingsChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(OnAppSettingsChanged), sender, e);
                return;
            }

            UpdateAutoSaveTimer();

            // make sure new workspaces also have the default epoch size set accoroding to setting.

            int epochSize = _application.Settings.GetIntValue("DefaultEpochSize", (int)Constants.Settings.DefaultEpochDuration);

            // The setting is in seconds, so a stored 30 becomes a 30-second epoch. It is applied
            // to every open workspace, not only this window's.
            foreach (IWorkspace workspace in _application.Workspaces)
            {
                workspace.EpochSize = TimeSpan.FromSeconds(epochSize);
            }
        }

        #endregion
        #region Recording and workspace close
        /// <summary>
        /// Checks for portable media by calling the workspaces application. 
        /// The application will trigger a removableMedia event,if there are changes - that will lead to a reload
        /// of the recording, if the recording was on removable media.
        /// </summary>
        protected override void CheckForPortableMediaChanges() 
        { 
            // Nothing happens before a workspace is attached.
            if (_workspace != null)
            { 
                _workspace.Application.DeviceManager.Devices.ScanForVolumeDevices();
            } 
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The timers are disposed first so that none of them ticks while the close sequence
            // below runs.
            if (_utilityTimer != null)
            {
                _utilityTimer.Dispose();
            }

            if (_sessionCreatedTimer != null)
            {
                _sessionCreatedTimer.Dispose();
            }
            
            if (_newSignalsTimer != null)
            {
                _newSignalsTimer.Dispose();
            }

            if (_workspace != null)
            {
                // A device that is still recording is asked to stop. If it is still recording
                // after StopRecording returns, the close is cancelled and the form stays open.
                bool isDevice = _workspace.DeviceStatus == DeviceStatus.Recording;
                if ( _workspace.IsLoaded )
                {
                    if ( isDevice )
                    {
                        IDeviceUIHandler deviceUI = ((IServiceProvider)_workspace).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                        deviceUI.StopRecording(_workspace, _workspace.CurrentDevice, false );
                        if( _workspace.CurrentDevice.IsRecording() )
                        {
                            e.Cancel = true;
                            return;
                        }
                    }

                    // CloseRecording can be refused, for example by a sheet that will not close; a
                    // refusal cancels the form close.
                    bool result = CloseRecording(false);
                    if (!result)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    // An unloaded workspace is closed directly. Closing is unhooked first so that
                    // the workspace's own closing does not call OnWorkspaceClosing and close this
                    // form again.
                    _workspace.Closing -= OnWorkspaceClosing;
                    _workspace.Close();
                }
                
            }

            // Hidden before unsubscribing and saving settings, so the window disappears at once
            // while the rest of the work runs.
            Hide();

            try
            {
                _application.DeviceManager.Devices.DeviceAdded -= OnDeviceManagerNewDeviceAdded;
                _application.DataExchangeChanged -= OnDataExchangeChanged;
                _application.Settings.SettingsChanged -= OnAppSettingsChanged;
                SystemEvents.TimeChanged -= OnSystemTimeChanged;


                // A load that is still running is detached from its handlers, so its completion no
                // longer touches this window.
                if (_loadRecordingWorker != null)
                {
                    _loadRecordingWorker.DoWork -= OnLoadRecordingAsync;
                    _loadRecordingWorker.RunWorkerCompleted -= OnLoadRecordingCompleted;
                    _loadRecordingWorker.Dispose();
                    _loadRecordingWorker = null;
                }

                // Window geometry and settings are saved only when this is the last workspace and
                // the close was not cancelled. Admin mode skips the window geometry.
                bool closeApp = (_application.Workspaces.Length == 0 && e.Cancel == false);

                if (closeApp)
                {
                    if (!Constants.Settings.AdminMode)
                    {
                        _application.Settings.SetIntValue("Width", Width);
                        _application.Settings.SetIntValue("Height", Height);
                        _application.Settings.SetIntValue("Top", Top);
                        _application.Settings.SetIntValue("Left", Left);
                        _application.Settings.SetStringValue("WindowState", WindowState.ToString());
                    }

                    // The application is closed before the settings are written, and the settings
                    // save runs inside a local-data transaction.
                    _application.Close();
                   

                    _application.LocalData.BeginTransaction();
                    _application.Settings.SaveSettings();
                    _application.LocalData.CommitTransaction();
                }

                // A cancelled close keeps the form instead of disposing it. Any exception in this
                // block is swallowed, so a failing step skips the ones after it without a message.
                if (e.Cancel) return;

                Dispose();
            }
            catch (Exception)
            {
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        bool CloseStatisSheets(bool forceClose)
        {
            // Dirty savable sheets are collected first and closed in a second loop, so the Sheets
            // collection is not changed while it is enumerated. With forceClose each sheet is
            // saved before closing; otherwise the workspace's close handling decides. Sheets with
            // IsSaveable false are skipped. The first sheet that refuses to close ends the loop
            // with false, and sheets closed before it stay closed.
            List<ISavableSheet> savableSheets = new List<ISavableSheet>();

            foreach (ISheet sheet in _workspace.Sheets)
            {
                ISavableSheet savable = sheet as ISavableSheet;
                if (savable != null && savable.IsDirty)
                {
                    savableSheets.Add(savable);
                }
            }

            foreach (ISavableSheet savable in savableSheets)
            {
                if (savable.IsSaveable)
                {
                    if (forceClose)
                    {
                        savable.Save();
                    }

                    bool closed = _workspace.Sheets.Close(savable);
                    if (!closed)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        void CorrectSoundPlayTime()
        {
            if (_soundPlayer != null)
            {
                DateTime syncTime = _workspace.SyncTime;
                // Audio follows the workspace sync time only while synchronized play is running
                // and the player accepts that time; in every other case it is stopped.
                if (_soundPlayer.IsValidTime(syncTime) && _workspace.SynchedPlaybackMode == PlayBackMode.Play)
                {
                    TimeSpan diff = _soundPlayer.CurrentTime - syncTime;
                    // A drift over 4 seconds, or a player that has not started yet, restarts audio
                    // half a second ahead of the sync time. With the player at 10:00:06 and sync
                    // at 10:00:01 the drift is 5 s, so audio restarts at 10:00:01.5.
                    if (_soundPlayer.CurrentTime == DateTime.MinValue || Math.Abs(diff.TotalSeconds) > 4)
                    {
                        _soundPlayer.Stop();
                        _soundPlayer.Start(syncTime + TimeSpan.FromSeconds(0.5));
                    }
                }
                else
                {
                    _soundPlayer.Stop();
                }
            }
        }

        void InternalCloseRecording(bool createNew, bool saveWorkspace)
        {
            try
            {
                // Online updates, playback and data timers and audio are stopped first, so nothing
                // reads the workspace while it closes.
                _onlineStatusUpdatePending = false;
                System.Windows.Forms.Application.Idle -= OnAppIdle;
                StopPlaybackTimer();
                StopUpdateDataTimer();

                if (_soundPlayer != null)
                {
                    _soundPlayer.Dispose();
                    _soundPlayer = null;
                }

                _currentProgress = null;
                
                // Kept so a replacement workspace can take over the same device further down.
                IDevice previousDevice = _workspace.CurrentDevice;
                if (_workspace.IsLoaded)
                {
                    try
                    {
                        // Changed recording info is saved unless the workspace is read-only. Any
                        // failure is ignored so the close continues.
                        if (_workspace.Recording.Info.NeedsSaving && _workspace.IsReadOnly == false)
                        {
                            _workspace.Recording.Info.Save(_workspace.Data);
                        }
                    }
                    catch { }
                    // A full-window label names what is happening: reverting, closing a read-only
                    // workspace, closing with save, or closing without save. DoEvents lets it
                    // paint before a save blocks the UI thread.
                    _tmpPanel = new Label();
                    _tmpPanel.ForeColor = SystemColors.GrayText;

                    if (saveWorkspace)
                    {
                        if (_isReverting)
                        {
                            _tmpPanel.Text = Resources.Strings.RevertingWorkspace;
                        }
                        else if (_workspace.IsReadOnly)
                        {
                            string closingWS = CommonStrings.Strings.ClosingWorkspace;
                            _tmpPanel.Text = closingWS;
                        }
                        else
                        {
                            string title = Resources.Strings.ClosingAndSavingWorkspace;
                            _tmpPanel.Text = title;
                        }
                    }
                    else
                    {
                        _tmpPanel.Text = Resources.Strings.ClosingWorkspace;
                    }

                    _tmpPanel.Font = new Font("Verdana", 16, FontStyle.Bold);
                    _tmpPanel.AutoSize = false;
                    _tmpPanel.UseCompatibleTextRendering = false;
                    _tmpPanel.TextAlign = ContentAlignment.MiddleCenter;
                    _tmpPanel.BackColor = Color.White;
                    _tmpPanel.Dock = DockStyle.Fill;
                    _tmpPanel.Parent = this;
                    _tmpPanel.BringToFront();

                    System.Windows.Forms.Application.DoEvents();

                    // A writable workspace is saved on a normal close. A revert or a close without
                    // saving clears the autosave copy instead.
                    if (_workspace != null && !_workspace.IsReadOnly)
                    {
                        // save pending changes of nessessary (running recording)
                        if (saveWorkspace && !_isReverting)
                        {
                            _workspace.Save();
                        }
                        else
                        {
                            _workspace.ClearAutoSave();
                        }
                    }
                }

                if (_loadRecordingWorker != null)
                {
                    // A background load that is still running is asked to cancel.
                    _loadRecordingWorker.CancelAsync();
                }

                if (_workspace == null)
                    return;

                // Closing is unhooked before Close so the workspace's own closing does not reach
                // OnWorkspaceClosing and close the form. If Close is refused, the handler is
                // hooked again in the else branch.
                _workspace.Closing -= this.OnWorkspaceClosing;
                if ( _workspace.Recording != null && _workspace.Recording.Signals != null)
                {
                    _workspace.Recording.Signals.SignalAdded -= new SignalChangeHandler(OnSignalAddedToRecording);
                    _workspace.Recording.Signals.SessionCreated -= new EventHandler(OnSessionCreated);
                }
                // Only when the workspace agrees to close are markers unhooked and all task
                // windows and tabs torn down.
                if (_workspace.Close())
                {
                    if (_markers != null)
                    {
                        _markers.MarkerAdded -= this.OnMarkerAdded;
                        _markers.MarkerDeleted -= this.OnMarkerDeleted;
                        _markers.MarkerModified -= new EventHandler<MarkerEventArgs>(OnMarkerModified);
                        _markers.QuerySourceChanged -= OnPerspectiveChanged;
                        _markers = null;
                    }

                    foreach (TaskWindowEntry entry in _rightTaskWindowContainer.Entries)
                    {
                        _rightTaskWindowContainer.Close(entry);
                    }
                    foreach (TaskWindowEntry entry in _bottomTaskWindowContainer.Entries)
                    {
                        _bottomTaskWindowContainer.Close(entry);
                    }

                    foreach (DockingTab tab in _dockingContainer.TabManager.Tabs)
                    {
                        tab.Sheet = null;
                        tab.Close();
                    }
                    _idToDockableWindows.Clear();

                    // With createNew, a new empty workspace replaces the closed one in this
                    // window. It gets static sheets, sheet events, services, commands, the data
                    // exchange menu state and default task windows. Its undo history is cleared,
                    // and it takes over the previous device. It is registered with the application
                    // through AddSilentyWorkspace.
                    if (createNew)
                    {
                        Workspace = new Workspace(false, _application);
                        _workspace = Workspace;

                        _workspace.AddStaticSheets();
                        _workspace.Sheets.SheetAdded += new EventHandler<SheetsArgs>(OnSheetAddedToWorkspace);
                        _workspace.Sheets.SheetRemoved += new EventHandler<SheetsArgs>(OnSheetRemovedFromWorkspace);

                        ((BraneRix.UI.Core.Application)_application).AddSilentyWorkspace(_workspace);

                        AddServices();
                        ConnectCommands();
                        UpdateDataexchangeMenu();

                        _dialogs.Workspace = _workspace;
                        
                        AddTaskWindows(_workspace.Application.TaskWindowPlugins.Plugins, true);

                        _workspace.ActionManager.Clear();
                        _workspace.CurrentDevice = previousDevice;
                    }
                    // The title and timers are reset whether or not a new workspace was created.
                    UpdateWindowTitle();
                    StopPlaybackTimer();
                    StopUpdateDataTimer();
                }
                else
                {
                    _workspace.Closing += OnWorkspaceClosing;
                }
            }
            catch (System.Exception e)
            {
                // Any failure is logged and swallowed, so callers cannot tell a failed close from
                // a successful one.
                _logger.Error( "Error when closing recording", e );
            }
        }

        void OnWorkspaceDeviceDownloadStatusChanged(object sender, DownloadEventArgs e)
        {
            // Raised from the device side, so all UI work is posted with BeginInvoke. A Completed
            // message marks the device idle. If the stored progress was already complete, the next
            // event clears it and redraws the title. Otherwise the title changes only when overall
            // progress moves by more than 0.001, so 0.5000 to 0.5004 is skipped but 0.5000 to
            // 0.5020 is shown.
            if (e.DownloadMessage == DownloadMessages.Completed)
            {
                BeginInvoke(new Action(SetDownloadStatusDone));
            }
            if (_currentProgress != null && (_currentProgress.DownloadMessage & DownloadMessages.Completed) == DownloadMessages.Completed)
            {
                _currentProgress = null;
                BeginInvoke(new Action(UpdateWindowTitle));
            }
            else if (_currentProgress == null || Math.Abs(_lastOverallProgress - e.OverallProgress) > 0.001)
            {
                _lastOverallProgress = e.OverallProgress;
                _currentProgress = e;
                BeginInvoke(new Action(UpdateWindowTitle));
            }
        }

        void OnWorkspaceSynchTimeChanged(object sender, EventArgs e)
        {
            // A jump in sync time may leave audio behind, so the sound player is resynchronized.
            CorrectSoundPlayTime();
        }

        void OnUpdateNewDataTimerTick(object sender, EventArgs args)
        {
            // While a device is active, each tick asks only visible, loaded playback sheets to
            // pull new data.
            if (_workspace != null && _workspace.DeviceStatus != DeviceStatus.Idle)
            {
                // visible playback sheets only
                foreach (ISheet sheet in _workspace.Sheets)
                {
                    IPlaybackSheet ps = sheet as IPlaybackSheet;
                    if (sheet.IsVisible && ps != null && sheet.IsLoaded)
                    {
                        ps.UpdateWithNewData();
                    }
                }
            }
        }

        void OnUpdateDataInfoTimerTick(object sender, EventArgs args)
        {
            if (_workspace != null )
            {
                // Refreshes the recording time in the status bar once a second while the info
                // timer runs.
                _statusCommand.UpdateRecordingTime(_workspace.ActiveSignalSheet);
            }
        }
        #endregion
        #region layout stuff
        void CreateDockingContainers()
        {
            _dockingContainer = new DockingContainer();
            _rightTaskWindowContainer = new TaskWindowContainer();
            _bottomTaskWindowContainer = new TaskWindowContainer();
            
            // Both task window strips start 23 pixels thick and share the central docking
            // container.
            _rightTaskWindowContainer.Dock = DockStyle.Right;
            _rightTaskWindowContainer.Orientation = BraneRix.Viewer.Docking.Orientation.Vertical;
            _rightTaskWindowContainer.Width = 23;
            _rightTaskWindowContainer.DockingContainer = _dockingContainer;

            _bottomTaskWindowContainer.Dock = DockStyle.Bottom;
            _bottomTaskWindowContainer.DockingContainer = _dockingContainer;
            _bottomTaskWindowContainer.Orientation = BraneRix.Viewer.Docking.Orientation.Horizontal;
            _bottomTaskWindowContainer.Height = 23;
            

            _dockingContainer.Dock = DockStyle.Fill;
            // Tab events drive sheet activation, sheet closing, the tab context menu and sheet
            // linking.
            _dockingContainer.TabManager.ActiveTabChanged += new EventHandler(OnWorkspaceActiveTabChanged);
            _dockingContainer.TabManager.TabClosed += new EventHandler(OnWorkspaceTabClosed);
            _dockingContainer.TabManager.ShowContextMenu += new TabContextHandler(OnTabManagerShowContextMenu);
            _dockingContainer.TabManager.TabLinkAdded += new EventHandler(OnTabManagerTabLinkAdded);
            _dockingContainer.TabManager.TabLinkRemoved += new EventHandler(OnTabManagerTabLinkRemoved);

            // Added to the content panel, which already holds the status strip from
            // InitializeComponent.
            toolStripContainer1.ContentPanel.Controls.Add(_dockingContainer);
            toolStripContainer1.ContentPanel.Controls.Add(_rightTaskWindowContainer);
            toolStripContainer1.ContentPanel.Controls.Add(_bottomTaskWindowContainer);
        }

        void OnTabManagerTabLinkRemoved(object sender, EventArgs e)
        {
            // Clears the link on a signal sheet when its tab is unlinked; tabs of other sheet
            // kinds are ignored.
            DockingTab tab = (DockingTab)sender;
            ISignalSheet signalSheet = tab.Sheet as ISignalSheet;

            if (signalSheet != null)
            {
                signalSheet.SheetLink = null;
            }
        }

        void OnTabManagerTabLinkAdded(object sender, EventArgs e)
        {
            // Records which tab the signal sheet is linked with and on which side, and starts the
            // split at 50 percent.
            DockingTab tab = (DockingTab)sender;
            ISignalSheet signalSheet = tab.Sheet as ISignalSheet;

            if (signalSheet != null)
            {
                signalSheet.SheetLink = new SheetLink()
                {
                    Right = tab.RightSideLink,
                    SheetId = tab.LinkedTab.Sheet.SheetGuid.ToString(),
                    SplitSizeInPercents = 0.5F,
                };
            }
        }

        void LoadWindow()
        {
            // Runs once per window after the form has loaded. Order matters: the application is
            // initialized and the docking containers exist before ConnectCommands and AddServices
            // use the tab panel, and static sheets exist before tabs are created for them.
            _application.Initialize(true);

            CreateDockingContainers();

            helpToolStripButton.Visible = false;
            ll.BringToFront();
            _configurationMenuItem.Text = CommonStrings.Strings.Configuration;
            // The configuration submenu, already placed in the Edit menu, receives five editing
            // items here.
            _configurationMenuItem.DropDownItems.AddRange(new ToolStripMenuItem[] { _keyboardmapperMenuCommand, _manageSheetsCommand, _editMarkerTypesAndGroupsMenuCommand, _editSignaltypesAndGroupsMenuItem, _editSignalMarkerMappingMenuCommand });
            _importMainMenuitem.Text = CommonStrings.Strings.Import;
            
            _importVideoCommandMenuitem.Text = CommonStrings.Strings.ImportVideo;
            _importVideoCommandMenuitem.Enabled = false;
            _importEventsCommandMenuitem.Text = CommonStrings.Strings.ImportScorings;
            _importEventsCommandMenuitem.Enabled = false;
            _importRecordingCommandMenuitem.Text = CommonStrings.Strings.ImportRecording;
            _importRecordingCommandMenuitem.Enabled = false;
            _importMainMenuitem.DropDownItems.AddRange(new ToolStripMenuItem[]{_importVideoCommandMenuitem, _importEventsCommandMenuitem});
   

            _closeRecordingButton.Image = BraneRix.Viewer.Properties.Resources.goHome;
            _singleClickScoringButton.Visible = true;
            _singleClickScoringButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _singleClickScoringButton.Image = BraneRix.Viewer.Properties.Resources.Markers1;
            _startImpedanceCheckButton.Visible = false;
            _startImpedanceCheckButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _startImpedanceCheckButton.Image = BraneRix.Viewer.Properties.Resources.omega;
            ConnectCommands();

            AddServices();

            _fitAllScaleAllMenuItem.Text = CommonStrings.Strings.FitAndScaleAllSignals;
            _panesLayoutButton.ToolTipText = _panesLayoutButton.Text;

            _t3deviceHelpMenuItem.Text = CommonStrings.Strings.T3DeviceManual;
            _keyboardShorcutHelpMenuItem.Text = CommonStrings.Strings.KeyboardShortcuts;
            _dalbevikManualMenuItem.Text = CommonStrings.Strings.DalbevikManual;
            _onlineTutorialsMenuItem.Text = CommonStrings.Strings.OnlineTutorials;
            _onlineHelpMenuItem.Text = CommonStrings.Strings.OnlineHelp;
             _externalHelpMenuItem.Text = CommonStrings.Strings.OtherDocuments;

          

            _dalbevikManualMenuItem.Image = BraneRix.Viewer.Properties.Resources.pdfsmall;
            _t3deviceHelpMenuItem.Image = BraneRix.Viewer.Properties.Resources.pdfsmall;
            _a1deviceHelpMenuItem.Image = BraneRix.Viewer.Properties.Resources.pdfsmall;
            _keyboardShorcutHelpMenuItem.Image = BraneRix.Viewer.Properties.Resources.pdfsmall;

            _onlineHelpMenuItem.Image = BraneRix.Viewer.Properties.Resources.webbrowser;
            _onlineTutorialsMenuItem.Image = BraneRix.Viewer.Properties.Resources.webbrowser;
            _viewPrintHookupCard.Image = BraneRix.Viewer.Properties.Resources.pdfsmall;

            _dalbevikManualMenuItem.ShortcutKeys = Keys.F1;
            _dalbevikManualMenuItem.ShowShortcutKeys = true;

            _workspace.AddStaticSheets();
            _workspace.ActionManager.Clear();

            _checkForUpdatesMenuItem.Visible = false;


            _pageSetupCommand.Visible = false;

            _navigateButton.Visible = false;

            _fitAllScaleAllMenuItem.ShortcutKeys = Keys.Shift | Keys.Space | Keys.Control;

            // A French UI culture replaces the about item's text with a fixed French caption.
            string currentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            if(currentCulture.StartsWith("fr"))
            {
                _aboutApplicationMenuItem.Text = "A propos de Dalbevik";
            }
            giveFeedbackToolStripMenuItem.Visible = false;

            _splitSheetRightMenuItem.Image = BraneRix.Viewer.Properties.Resources.vSplit;
            _splitSheetTopMenuItem.Image = BraneRix.Viewer.Properties.Resources.hSplit;
            _revertWorkspaceCommand.Text = Resources.Strings.RevertWorkspace;
            _revertWorkspaceCommand.Image = BraneRix.Viewer.Properties.Resources.SaveExclamation;

            _closeRecordingMenuItem.Image = BraneRix.Viewer.Properties.Resources.goHome;
            _mainMenu.Visible = true;
            _toolStrip.Visible = true;

            _splitSheetRightMenuItem.Visible = false;
            _splitSheetTopMenuItem.Visible = false;

            // A tab is created and activated for each sheet already in the workspace. Sheets added
            // later arrive through OnSheetAddedToWorkspace.
            if (_workspace.Sheets.Count > 0)
            {
                foreach (ISheet sheet in _workspace.Sheets)
                {
                    AddDocument(sheet, true);
                }

            }

            _workspace.Sheets.SheetAdded += OnSheetAddedToWorkspace;
            _workspace.Sheets.SheetRemoved += OnSheetRemovedFromWorkspace;

            // Only default task windows are added now; the rest follow in
            // OnWorkspaceLoadingFinished once a recording has loaded.
            AddTaskWindows(_workspace.Application.TaskWindowPlugins.Plugins, true );
            _application.OpenPending();

            
            // With the window built, the white drape and the splash are removed.
            if (_loadingDrapesPanel != null)
            {
                _loadingDrapesPanel.Dispose();
                _loadingDrapesPanel = null;
            }
            if (_splashControl != null)
            {
                _splashControl.Dispose();
                _splashControl = null;
            }
           
            // The device scan starts only while the initial scan has not completed, and only then
            // is removal of devices watched from this window.
            if (!_workspace.Application.DeviceManager.Devices.InitialScanComplete)
            {
                _application.DeviceManager.Devices.DeviceRemoved += new EventHandler<DeviceEventArgs>(OnDeviceRemoved);
                _workspace.Application.DeviceManager.Devices.ScanAsync();
            }
        }

        /// <summary>
        /// One-shot handler of the 500 ms timer from OnLoad. The timer is disposed and the shared
        /// field cleared before LoadWindow runs. The data exchange is told the application has
        /// loaded on the next idle, and new devices are watched from here on.
        /// </summary>
        void OnLoadWindow(object sender, EventArgs e)
        {
            _utilityTimer.Tick -= new EventHandler(OnLoadWindow);
            _utilityTimer.Dispose();
            _utilityTimer = null;

            LoadWindow();
            System.Windows.Forms.Application.Idle += DataExhangeLoaded;
            _application.DeviceManager.Devices.DeviceAdded += new EventHandler<DeviceEventArgs>(OnDeviceManagerNewDeviceAdded);
        }

        void OnDeviceManagerNewDeviceAdded(object sender, DeviceEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(delegate { OnDeviceManagerNewDeviceAdded(sender, e); }));
                return;
            }

            // Only download devices are handled. Workspaces are checked in order: the first one
            // with no device and nothing loaded takes the device and is activated, and a workspace
            // already holding a device with the same serial ends the search. When neither is
            // found, a new workspace is created for the device and activated.
            if (!(e.Device is IDownloadDevice))
            {
                return;
            }

            foreach (IWorkspace workspace in _application.Workspaces)
            {
                if (workspace.CurrentDevice == null && workspace.IsLoaded == false)
                {
                    workspace.CurrentDevice = e.Device;
                    _application.Activate(workspace);
                    return;
                }
                else if (workspace.CurrentDevice != null && workspace.CurrentDevice.Serial == e.Device.Serial)
                {
                    return;
                }
            }

            IWorkspace newWorkspace = _application.NewWorkspace(false);
            newWorkspace.CurrentDevice = e.Device;
            _application.Activate(newWorkspace);
        }

        void DataExhangeLoaded(object sender, EventArgs e)
        {
            // Runs once, on the first idle after LoadWindow, and then unhooks itself.
            System.Windows.Forms.Application.Idle -= DataExhangeLoaded;

            if (_application.DataExchange != null)
            {
                _application.DataExchange.ApplicationLoaded(_application);
            }
        }

        private void AddTaskWindows(ITaskWindowPlugin[] plugins, bool addOnlyDefaults)
        {
            try
            {
                // Drawing is suspended for the whole batch and resumed in finally, even when a
                // plugin throws.
                BraneRix.UI.Core.Utility.SuspendDrawing(this);

                List<ITaskWindowPlugin> taskWindowPluginsTop = new List<ITaskWindowPlugin>();
                List<ITaskWindowPlugin> taskWindowPluginsRight = new List<ITaskWindowPlugin>();

                foreach (ITaskWindowPlugin taskWindowPlugin in plugins)
                {
                    // With addOnlyDefaults only plugins marked Default are taken; otherwise all
                    // are. A plugin whose ID is already in the workspace's TaskWindows is skipped,
                    // so a later call adds only the missing ones.
                    bool setDefaults = taskWindowPlugin.Default;
                    if (setDefaults || addOnlyDefaults == false)
                    {

                        if (_workspace.TaskWindows.Contains(taskWindowPlugin.ID) == false)
                        {
                            if (taskWindowPlugin.Position == TaskWindowPosition.Right)
                                taskWindowPluginsRight.Add(taskWindowPlugin);
                            if (taskWindowPlugin.Position == TaskWindowPosition.Bottom)
                                taskWindowPluginsTop.Add(taskWindowPlugin);
                            _workspace.TaskWindows.Add(taskWindowPlugin.ID);
                        }
                    }
                }

                // Bottom-positioned plugins are added before right-positioned ones, and each gets
                // a control created for the current workspace.
                foreach (ITaskWindowPlugin taskWindowPlugin in taskWindowPluginsTop)
                {
                    _bottomTaskWindowContainer.AddEntry(taskWindowPlugin.Name, taskWindowPlugin.Image, taskWindowPlugin.CreateControl(_workspace));
                }
                foreach (ITaskWindowPlugin taskWindowPlugin in taskWindowPluginsRight)
                {
                    _rightTaskWindowContainer.AddEntry(taskWindowPlugin.Name, taskWindowPlugin.Image, taskWindowPlugin.CreateControl(_workspace));
                }
            }
            finally
            {
                BraneRix.UI.Core.Utility.ResumeDrawing(this);
            }
        }

        #endregion
        #region IWorkspaceApp members
        /// <summary>
        /// Gets/Sets The workspace for this UI
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set
            {
                // Assigning the same workspace does nothing. Otherwise every handler is removed
                // from the old workspace and added to the new one, so the two lists must be
                // changed together when a subscription is added.
                if (_workspace != value)
                {

                    if (_workspace != null)
                    {
                        _workspace.TaskWindows.UpdateVisibility -= new EventHandler<TaskWindowVisibilityArgs>(TaskWindows_UpdateVisibility);
                        _workspace.ActiveSheetChangedBegin -= OnWorkspaceActiveSheetChangedBegin;
                        _workspace.ActiveSheetChangedEnd -= OnWorkspaceActiveSheetChangedEnd;
                        _workspace.ActiveSheetChanged -= OnWorkspaceActiveSheetChanged;
                        _workspace.Closing -= OnWorkspaceClosing;
                        _workspace.Sheets.SheetAdded -= OnSheetAddedToWorkspace;
                        _workspace.Sheets.SheetRemoved -= OnSheetRemovedFromWorkspace;
                        _workspace.DeviceDownloadStatusChanged -= OnWorkspaceDeviceDownloadStatusChanged;
                        _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
                        _workspace.OnlineSatusChanged -= OnWorkspaceOnlineStatusChanged;
                        _workspace.SynchTimeChanged -= OnWorkspaceSynchTimeChanged;
                        _workspace.NewLayoutApplied -= OnNewLayoutApplied;
                    }

                    _workspace = value;

                    // Clearing the dialogs' workspace drops their reference to the old one.
                    if (_workspace == null)
                    {
                        // So that dialog is not holding ref to it...
                        _dialogs.Workspace = null;

                    }
                    // The window becomes the workspace's load logger, so LogAction receives its
                    // load messages.
                    if (_workspace != null)
                    {
                        ((BraneRix.UI.Core.Workspace)_workspace).LoadLogger = this;

                        // Once more than one workspace exists, the splash logo is hidden.
                        if (_application.Workspaces.Length > 1)
                        {
                            if (_splashControl != null)
                            {
                                _splashControl.HideLogo();
                            }
                        }

                        _workspace.TaskWindows.UpdateVisibility += new EventHandler<TaskWindowVisibilityArgs>(TaskWindows_UpdateVisibility);

                        _workspace.ActiveSheetChanged += new EventHandler<SheetChangedArgs>(OnWorkspaceActiveSheetChanged);
                        _workspace.ActiveSheetChangedBegin += OnWorkspaceActiveSheetChangedBegin;
                        _workspace.ActiveSheetChangedEnd += OnWorkspaceActiveSheetChangedEnd;
                        _workspace.Closing += OnWorkspaceClosing;
                        _workspace.OnlineSatusChanged += OnWorkspaceOnlineStatusChanged;
                        _workspace.NewLayoutApplied += OnNewLayoutApplied;
                        _workspace.LoadingFinished += OnWorkspaceLoadingFinished;

                        _workspace.DeviceDownloadStatusChanged += OnWorkspaceDeviceDownloadStatusChanged;
                        _workspace.SynchTimeChanged += OnWorkspaceSynchTimeChanged;
                    }
                }
            }
        }

        void OnNewLayoutApplied(object sender, EventArgs e)
        {
            try
            {
                // Refreshes tab links and layout, then labels the new-tab button with the label of
                // the perspective whose ID matches the workspace's; with several matches the last
                // one wins. Errors are swallowed.
                _dockingContainer.TabManager.TabPanel.UpdateLinks(_workspace);
                _dockingContainer.TabManager.TabPanel.UpdateLayout(false);

                foreach (WorkspacePerspective perspective in _application.WorkspacePerspectives.AllPerspectives)
                {
                    if (perspective.ID == _workspace.WorkspacePerspectiveId)
                    {
                        _dockingContainer.TabManager.TabPanel.NewTabButton.Text = perspective.Label;
                    }
                }
            }
            catch
            {

            }
        }
        void OnWorkspaceOnlineStatusChanged(object sender, EventArgs e)
        {
            /// caller is device driver so wait for GUI to become idle to prevent lockups/deadlocks
            /// 
            StartAppIdleOnlineStuffTimer();
        }

        private void StartAppIdleOnlineStuffTimer()
        {
            // Repeated calls while an Idle handler is pending do nothing. A call from another
            // thread posts itself to the UI thread, so the flag and the Idle subscription are
            // changed only there.
            if (_onlineStatusUpdatePending == false)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(StartAppIdleOnlineStuffTimer));
                    return;
                }
                _onlineStatusUpdatePending = true;
                System.Windows.Forms.Application.Idle += OnAppIdle;
            }
        }

        void OnAppIdle(object sender, EventArgs e)
        {
            // Unhooks itself, so it runs once per request. An active recording or an opened device
            // starts the periodic data timers. Otherwise every playback sheet gets one final
            // refresh and the timers stop.
            _onlineStatusUpdatePending = false;
            System.Windows.Forms.Application.Idle -= OnAppIdle;
            if (_workspace.Recording != null && _workspace.DeviceStatus == DeviceStatus.Recording || _workspace.DeviceStatus == DeviceStatus.Opened)
            {
                StartUpdateDataTimer();
            }
            else
            {
                UpdateSheetsWithNewData(true);
                StopUpdateDataTimer();
            }
        }

        void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            IRecording recording = _workspace.Recording;
            // Signal additions are always watched; session creation is watched only when a device
            // is attached.
            recording.Signals.SignalAdded += new SignalChangeHandler(OnSignalAddedToRecording);

            if (Workspace.CurrentDevice != null)
                recording.Signals.SessionCreated += new EventHandler(OnSessionCreated);

            // The active scorings become the marker source that this window forwards through its
            // own events. InternalCloseRecording unhooks them again.
            _markers = recording.Scorings.Active;
            recording.Info.InfoChanged += new EventHandler(OnRecordingInfoChanged);

            _markers.MarkerAdded += OnMarkerAdded;
            _markers.MarkerDeleted += OnMarkerDeleted;
            _markers.MarkerModified += new EventHandler<MarkerEventArgs>(OnMarkerModified);
            _markers.QuerySourceChanged += OnPerspectiveChanged;

            _workspace.ActionManager.Clear();

            if (_workspace.ActiveSignalSheet != null )
            {
                _workspace.ActiveSignalSheet.SignalCanvas.Focus();
            }

            UpdateWindowTitle();
           
            // Once a recording is loaded, all remaining task windows are added, not only the
            // defaults.
            AddTaskWindows(_workspace.Application.TaskWindowPlugins.Plugins, false);

        }
        void StartSignalAddedTimer()
        {
            _newSignalsTimer.Enabled = true;
        }

        void OnSignalAddedToRecording(object sender, SignalEventArgs e)
        {
            // May run off the UI thread: the signal is queued under the lock, and enabling the
            // timer is posted to the UI thread.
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

        void OnSessionCreated(object sender, EventArgs e)
        {
            // Debounces session creation: each call restarts a 2 s timer. Three sessions created
            // within one second therefore lead to a single UpdateSessions call, 2 s after the last
            // one.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnSessionCreated), sender, e);
                return;
            }

            if (_sessionCreatedTimer == null)
            {
                _sessionCreatedTimer = new System.Windows.Forms.Timer();
                _sessionCreatedTimer.Tick += new EventHandler(NewSessionCreatedTick);
                _sessionCreatedTimer.Interval = 2000;
            }
            _sessionCreatedTimer.Stop();
            _sessionCreatedTimer.Start();
        }
        void NewSessionCreatedTick(object sender, EventArgs e)
        {
            // Stopped first so the timer acts as one-shot; errors from UpdateSessions are ignored.
            _sessionCreatedTimer.Stop();
            try
            {
                if ( Workspace != null 
                    && Workspace.Recording != null 
                    && Workspace.Recording.Signals != null)
                {
                    Workspace.Recording.Signals.UpdateSessions();
                }
            }
            catch{}
        }

        void _newSignalsTimer_Tick(object sender, EventArgs e)
        {
            // Until the workspace is loaded, the timer keeps ticking and the queue keeps growing.
            // Once it is loaded, a snapshot taken under the lock goes to every signal sheet and
            // then to the workspace, and the queue is cleared under the lock.
            if (_workspace.IsLoaded)
            {
                _newSignalsTimer.Stop();
                IEnumerable<ISignal> newSignals = null;

                lock (_newSignals)
                {
                    newSignals = _newSignals.ToArray();
                }

                foreach (ISheet sheet in _workspace.Sheets)
                {
                    ISignalSheet ds = sheet as ISignalSheet;
                    if (ds != null)
                    {
                        ds.NewSignalsInRecording(newSignals);
                        
                    }
                }

                _workspace.NewSignalsInRecording(newSignals);
                
                lock (_newSignals)
                {
                    _newSignals.Clear();
                }
            }
        }

        /// <summary>
        /// Time of the first idle call seen by OnPosAddTaskWindows; MinValue means none has been
        /// seen yet.
        /// </summary>
        DateTime tmp = DateTime.MinValue;
        void OnPosAddTaskWindows(object sender, EventArgs e)
        {
            // Idle handler that waits until more than one second has passed since its first call,
            // then unhooks itself and adds all task windows.
            if (tmp == DateTime.MinValue)
            {
                tmp = DateTime.Now;
            }
            else if (DateTime.Now - tmp > TimeSpan.FromSeconds(1))
            {
                System.Windows.Forms.Application.Idle -= OnPosAddTaskWindows;
                AddTaskWindows(_workspace.Application.TaskWindowPlugins.Plugins, false);
            }
        }

        void OnSheetAddedToWorkspace(object sender, SheetsArgs args)
        {
            AddDocuments(args);
        }

        void OnSheetRemovedFromWorkspace(object sender, SheetsArgs args)
        {
            // Closes every tab whose sheet was removed and stops listening to that sheet's
            // renames.
            foreach (DockingTab tab in _dockingContainer.TabManager.Tabs)
            {
                foreach (ISheet sheet in args.Sheets)
                {
                    if (tab.Sheet == sheet)
                    {
                        sheet.NameChanged -= OnSheetNameChanged;
                        tab.Close();
                       
                    }
                }
            }
        }

        void OnWorkspaceActiveSheetChanged(object sender, SheetChangedArgs e)
        {
            // Mirrors a change of active sheet made on the workspace side onto the tab manager; a
            // sheet without a tab changes nothing.
            foreach (DockingTab tab in _dockingContainer.TabManager.Tabs)
            {
                ISheet sheet = tab.Sheet;
                if (sheet == e.NewSheet)
                {
                    _dockingContainer.TabManager.ActiveTab = tab;
                    break;
                }
            }
        }

        void OnSignalSheetNoMorePendingTasks(object sender, EventArgs e)
        {
            // Stops the pending-task poll and releases the shared timer field.
            if (_utilityTimer != null)
            {
                _utilityTimer.Tick -= new EventHandler(OnUpdateSignalSheetPendingTasks);
                _utilityTimer.Dispose();
                _utilityTimer = null;
            }
        }
        void OnSignalSheetPendingTaskAdded(object sender, EventArgs e)
        {
            // The first pending task starts a 1 s poll in the shared _utilityTimer field; calls
            // while the timer exists leave it alone.
            if (_utilityTimer == null)
            {
                _utilityTimer = new System.Windows.Forms.Timer();
                _utilityTimer.Interval = 1000;
                _utilityTimer.Enabled = true;
                _utilityTimer.Tick += new EventHandler(OnUpdateSignalSheetPendingTasks);
            }
        }

        void OnUpdateSignalSheetPendingTasks(object sender, EventArgs e)
        {
            // Each tick asks the active signal sheet to work through its pending tasks.
            ISignalSheet signalSheet = _workspace.ActiveSignalSheet;
            signalSheet.UpdatePendingTasks();
        }

        void OnWorkspaceActiveSheetChangedBegin(object sender, EventArgs e)
        {
            // While the workspace switches sheets, the real toolbar is frozen and hidden behind
            // the placeholder of the same height. OnWorkspaceActiveSheetChangedEnd reverses this
            // and repaints.
            BraneRix.UI.Forms.UI.SuspendControlPainting(_toolStrip);
            toolStripContainer1.SuspendLayout();
            _tmpToolstrip.Height = _toolStrip.Height;
            _tmpToolstrip.Visible = true;
            _toolStrip.Visible = false;
            toolStripContainer1.ResumeLayout();
        }

        void OnWorkspaceActiveSheetChangedEnd(object sender, EventArgs e)
        {
            toolStripContainer1.SuspendLayout();
            _tmpToolstrip.Visible = false;
            _toolStrip.Visible = true;
            
            toolStripContainer1.ResumeLayout();
            BraneRix.UI.Forms.UI.ResumeControlPainting(_toolStrip);
            _toolStrip.Refresh();

            // The new-data timer takes the new playback sheet's interval, and toggling Enabled
            // restarts a running timer so the interval applies at once.
            IPlaybackSheet playbackSheet = _workspace.ActiveSheet as IPlaybackSheet;
            if (playbackSheet != null && _updateNewDataTimer != null)
            {
                _updateNewDataTimer.Interval = playbackSheet.NewDataTimerInterval;
                if (_updateNewDataTimer.Enabled == true)
                {
                    _updateNewDataTimer.Enabled = false;
                    _updateNewDataTimer.Enabled = true;
                }
            }
        }

        void OnWorkspaceClosing(object sender, WorkspaceArgs args)
        {
            // Raised when the workspace itself closes: drops are disabled and the form closes.
            _dockingContainer.AllowDrop = false;
            Close();
        }

        public void ConnectCommands()
        {
            try
            {
                // Binds menu items and toolbar buttons to commands in the workspace's own command
                // manager. It runs from LoadWindow and again for each replacement workspace in
                // InternalCloseRecording. Any exception is swallowed and leaves the remaining
                // commands unbound.
                Workspace ws = (Workspace)_workspace;
                ws.CommandManager.Toolstrip = _toolStrip;

                ws.CommandManager.Add(new AddNewSheetCommand(_application, _dockingContainer.TabManager.TabPanel));
                ws.CommandManager.Add(new WorkspaceLayoutCommand(_dockingContainer.TabManager.TabPanel));
                ws.CommandManager.Add(new TimeSpanCommand(_timeStripCombo, _inWindowLabel, toolStripSeparator7));

                ws.CommandManager.Add(new AddSheetCommand(_application, _addSheetToolbarItem));
                
                ws.CommandManager.Add(new UndoCommand(_undoCommand, _undoButton, toolStripSeparator6, _workspace));
                ws.CommandManager.Add(new RedoCommand(_redoCommand, _redoButton, _workspace));
                ws.CommandManager.Add(new ScaleSignalsCommand(_scaleSignalsCommand, _scaleAllSignalsButtonCommand));
                ws.CommandManager.Add(new OpenRecordingCommand(_openRecordingMenuCommand));
                ws.CommandManager.Add(new BraneRix.UI.Forms.Commands.ExportSheetCommand(_exportSheetCommand));
                ws.CommandManager.Add(new BraneRix.UI.Forms.Commands.ExportRecordingCommand(_exportRecordingCommand));
                ws.CommandManager.Add(new BraneRix.UI.Forms.Commands.ImportVideoCommand(_importVideoCommandMenuitem));
                ws.CommandManager.Add(new ImportScoringsCommand(_importEventsCommandMenuitem));
                ws.CommandManager.Add(new BraneRix.UI.Forms.Commands.ImportRecordingCommand(_importRecordingCommandMenuitem));
                ws.CommandManager.Add(new CreateVirtualRecordingCommand(createVirtualRecordingToolStripMenuItem));
                ws.CommandManager.Add(new StartImpedanceCheckCommand(_workspace, _startImpedanceCheckButton));
                ws.CommandManager.Add(new RecordSignalsCommand(_workspace, _recordSignalsButton));
                ws.CommandManager.Add(new PlayFastCommand(_workspace, _playFastButton));
                ws.CommandManager.Add(new PlayRealTimeCommand(_workspace, _playButton));
                ws.CommandManager.Add(new PlayHalfPageCommand(_workspace, _playHalfPageButton));
                ws.CommandManager.Add(new PlayWithSwipeCommand(_workspace, _playWithSwipeButton));
                ws.CommandManager.Add(new StopPlayingCommand(_workspace, stopToolStripMenuItem));
                ws.CommandManager.Add(new SingleClickScoringCommand(_workspace, _toggleSingleClickScoring));
                ws.CommandManager.Add(new PrintSheetCommand(_printCommand));
                ws.CommandManager.Add(new PageSetupCommand(_pageSetupCommand));
                ws.CommandManager.Add(new NewSheetCommand( _newSheetMenu ) );
                ws.CommandManager.Add(new SettingsSheetCommand(_workspace, this._toolsOptionsMenuItemCommand));
                ws.CommandManager.Add(new ToolsPluginsCommand(this._toolsPluginsMenuItemCommand));
                ws.CommandManager.Add(new LockSheetLayoutCommand(null, _lockLayoutButton));

                // Kept in a field as well as registered; it also receives the close link label in
                // the corner.
                _closeRecordingCommand = new CloseRecordingCommand(_closeRecordingMenuItem, _closeRecordingButton, ll);
                ws.CommandManager.Add(_closeRecordingCommand);

                ws.CommandManager.Add(new ArrangeSignalsCommand(_arrangeSignalsCommand, _arrangeSignalsButton));
                ws.CommandManager.Add(new RemoveMarkerCommand(_deleteCommand));
                ws.CommandManager.Add(new CenterSignalsCommand(_centerSignalsCommand));
                ws.CommandManager.Add(new FitAllSignalsCommand(null, _fitAllButton));
                ws.CommandManager.Add(new AutoArrangeSignalsCommand(null, _autoArrangeButton));
                ws.CommandManager.Add(new CloseSheetCommand(_closeMenuCommand));
                ws.CommandManager.Add(new EditRecordingPropertiesCommand(_recordingPropertiesMenuItem, _editRecordingPropertiesButton));
                ws.CommandManager.Add(new EdiattachmentsCommand(_workspace, _attachmentsMenuItem, _attachementsButton));
                ws.CommandManager.Add(new SaveSheetCommand(_saveCommand, null));
                ws.CommandManager.Add(new SaveSheetAsCommand(_saveAsCommand));
                ws.CommandManager.Add(new AutoSaveWorkspaceCommand(_saveWorkspaceMenuItem, null));
                ws.CommandManager.Add(new BraneRix.UI.Forms.Commands.EditTagsCommand(_editTagsStatusItem));
                ws.CommandManager.Add(new ManageTemplatesCommand(_manageSheetsCommand));
                ws.CommandManager.Add(new BraneRix.UI.Forms.Commands.FitAllScaleAllCommand(_fitAllScaleAllMenuItem));
                ws.CommandManager.Add(new CopyCommand(_copyMenuCommand));
                ws.CommandManager.Add(new NewToolSheetCommand(_toolsMenu));
                ws.CommandManager.Add(new RunToolCommand(_toolsMenu, _ancorMenuStrip));
                ws.CommandManager.Add(new NewToolViewCommand(_viewMenu));
                ws.CommandManager.Add(new ScaleSignalCommand(_scaleSignalCommand));
                ws.CommandManager.Add(new ViewPrintT3HookupCard(_viewPrintHookupCard));
                ws.CommandManager.Add(new NewWorkspaceCommand(_newWorkspaceCommand));
                ws.CommandManager.Add(new ResetLibraryCommand(_resetLibraryCommand));
                ws.CommandManager.Add(new RevertWorkspaceCommand(_revertWorkspaceCommand));
                ws.CommandManager.Add(new AddToLibraryCommand(_addToLibraryCommand));
                ws.CommandManager.Add(new BraneRix.UI.Forms.Commands.FindInSheetCommand(_findInSheet, _findNextToolstripItem, _findPreviousToolstripItem, _searchBarToolstripItem.SearchControl, _findNextButton, _findPreviousButton));
                ws.CommandManager.Add(new RemoveSignalsCommand(_removeSignalMenuItem));
                ws.CommandManager.Add(new ShowUserManualCommand(_workspace, this, _dalbevikManualMenuItem, (ToolStripItem)helpToolStripButton));
                ws.CommandManager.Add(new ShowT3UserManualCommand(_workspace, this, _t3deviceHelpMenuItem, null));
                ws.CommandManager.Add(new ShowA1UserManualCommand(_workspace, this, _a1deviceHelpMenuItem, null));
                ws.CommandManager.Add(new ShowKeyboardShortcutCommand(_workspace, this, _keyboardShorcutHelpMenuItem, null));
                ws.CommandManager.Add(new ShowOnlineTutorialsCommand(_workspace, this, _onlineTutorialsMenuItem, null));
                ws.CommandManager.Add(new ShowOnlineHelpCommand(_workspace, this, _onlineHelpMenuItem, null));
                ws.CommandManager.Add(new ShowExternalHelpCommand(_workspace, _externalHelpMenuItem));
                ws.CommandManager.Add(new ShowKeyboardmapperCommand( _keyboardmapperMenuCommand, this ) );
                ws.CommandManager.Add(new CreateTemplateFromSheetMenuCommand(_createTemplateFromSheetMenuCommand));
                ws.CommandManager.Add(new EditMarkerTypesGroupsCommand(_editMarkerTypesAndGroupsMenuCommand));
                ws.CommandManager.Add(new EditSignalTypesCommand(_editSignaltypesAndGroupsMenuItem));
                ws.CommandManager.Add(new EditSignalMarkerMapping(_editSignalMarkerMappingMenuCommand));

                // Kept in _statusCommand so OnUpdateDataInfoTimerTick can update the recording
                // time.
                _statusCommand = new UpdateSignalStatusBarCommand(_workspace, _statusLabel, _signalStatusItem, _signalStartStatusItem, _signalSpanStatusItem, this._recordingPeriodDropdownButton);
                ws.CommandManager.Add(_statusCommand);
                ws.CommandManager.Add(new IncreaseSignalScalingCommand(this._increasePenDeflationToolStripMenuItem));
                ws.CommandManager.Add(new DecreaseSignalScalingCommand(this._decreasePenDeflationToolStripMenuItem));
                ws.CommandManager.Add(new GotoPreviousSignalMenuItem(this._gotoPreviousSignalMenuItem));
                ws.CommandManager.Add(new GotoNextSignalMenuItem(this._gotoNextSignalMenuItem));
                ws.CommandManager.Add(new ShiftSignalDownCommand(this._moveSignalDownMenuItem));
                ws.CommandManager.Add(new ShiftSignalUpCommand(this._moveSignalUpMenuItem));
                ws.CommandManager.Add(new PublishDataExchangeCommand(this.publishRecordingToolStripMenuItem));
                ws.CommandManager.Add(new CheckIncomingDataExchangeCommand(this.checkIncomingToolStripMenuItem));
                ws.CommandManager.Add(new ToggleTopViewPaneCommnad(_workspace, _toggleTopPaneButton));
                ws.CommandManager.Add(new ToggleBottomViewPane(_workspace, _toggleBottomPaneButton,toolStripSeparator20));
                ws.CommandManager.Add(new BorderedSignalLayoutCommand(this._panesLayoutButton));
               
                ws.CommandManager.Add(new VerticalSplitSheetCommand(_splitSheetRightMenuItem));
                ws.CommandManager.Add(new HorizontalplitSheetCommand(_splitSheetTopMenuItem));
                ws.CommandManager.Add(new LayoutDropDownCommand(_layoutDropDownButton,toolStripSeparator10));
                
                ws.CommandManager.Add(new ScoringCommand(_singleClickScoringButton, toolStripSeparator13));

                // When the reports menu text equals one fixed caption, it is replaced by another
                // fixed caption.
                if (_reportsMenu.Text == "Analyses")
                    _reportsMenu.Text = "Rapports";
            }
            catch
            {
            }
        }

        #endregion
        #region Scale all signals
        public void ScaleAllSignalsInProgress(ISignalSheet sheet)
        {
            try
            {
                // Flags the sheet's canvas as scaling for one second. Calls while a scale timer
                // exists are ignored, and errors are swallowed.
                if (_scaleTimer == null)
                {
                    _scaleSheet = sheet;
                    _scaleSheet.SignalCanvas.ScaleAllInProgress = true;
                    _scaleTimer = new System.Windows.Forms.Timer();
                    _scaleTimer.Interval = 1000;
                    _scaleTimer.Enabled = true;
                    _scaleTimer.Tick += new EventHandler(OnScaleTimerTick);
                }
            }
            catch
            {
            }
        }

        void OnScaleTimerTick(object sender, EventArgs e)
        {
            try
            {
                // One-shot: clears the flag and disposes the timer, so a later call can start a
                // new one.
                _scaleSheet.SignalCanvas.ScaleAllInProgress = false;
                _scaleTimer.Enabled = false;
                _scaleTimer.Dispose();
                _scaleTimer = null;
                _scaleSheet = null;
            }
            catch
            {
            }
        }
        #endregion
        #region document management
        void AddDocuments(SheetsArgs args)
        {
            // Only the sheet named as SheetToActivate has its tab activated.
            foreach (ISheet sheet in args.Sheets)
            {
                AddDocument(sheet, args.SheetToActivate == sheet);
            }
        }

        void AddDocument(ISheet sheet, bool activate)
        {
            DockingTab tab = new DockingTab();
            tab.Title = sheet.DisplayName;
            DockingTabColors colors = new DockingTabColors();
            colors.BackgroundSouth = sheet.SheetTabColor;
            tab.Colors = colors;
            tab.Sheet = sheet;

            // Tabs for static sheets, or for plugins that forbid closing, cannot be moved, closed
            // or split.
            if (sheet.Plugin != null && sheet.Plugin.Category == SheetCategory.Static || !sheet.Plugin.AllowClose)
            {
                tab.CanMove = false;
                tab.CanClose = false;
                tab.CanSplit = false;
            }

            Control sheetUI = sheet.CreateUI();
            sheetUI.Margin = new Padding(0);
            sheetUI.Dock = DockStyle.Fill;

            tab.ContentControl = sheetUI;

            // A creation template is applied after the sheet's UI exists, and the title is read
            // again from the sheet afterwards.
            if (sheet.CreateTemplate != null)
            {
                sheet.CreateTemplate.Apply(sheet);
                tab.Title = sheet.DisplayName;
            }
            sheet.NameChanged += new EventHandler<SheetNameChangeArgs>(OnSheetNameChanged);
            tab.UserClosingTab += new DockClosingHandler(OnUserClosingTab);
            tab.TabChanged += new TabChangedHandler(OnTabPropertyChanged);
            tab.Category = sheet.GroupCategory;

            _dockingContainer.TabManager.AddTab(tab, activate);

            // Adding a tab removes the closing overlay left by InternalCloseRecording.
            if (_tmpPanel != null)
            {
                _tmpPanel.Dispose();
                _tmpPanel = null;
            }
        }

        void OnTabPropertyChanged(DockingTab tab, string property)
        {
            // Keeps the sheet's IsVisible in step with the tab's Visible property; other property
            // changes are ignored.
            if (property == "Visible" && tab.Sheet != null )
            {
                tab.Sheet.IsVisible = tab.Visible;
            }
        }

        void OnUserClosingTab(DockingTab tab, DockClosingEventArgs args)
        {
            ISheet sheet = tab.Sheet;

            // The tab closes only if the workspace agrees to close the sheet; on success this
            // handler is removed from the tab.
            args.Cancel = !_workspace.Sheets.Close(sheet);
            if (!args.Cancel)
            {
                tab.UserClosingTab -= new DockClosingHandler(OnUserClosingTab);
            }
        }

        void OnSheetNameChanged(object sender, SheetNameChangeArgs args)
        {
            // Every tab showing the renamed sheet takes its new display name.
            foreach (DockingTab tab in _dockingContainer.TabManager.Tabs)
            {
                if (tab.Sheet == args.Sheet)
                {
                    tab.Title = args.Sheet.DisplayName;
                }
            }
        }
        #endregion
        #region OnLayout, OnLoad
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_statusStrip != null)
            {
                // The status strip takes half the form's width at the bottom right of its parent.
                // A 1266-pixel form gives a 633-pixel strip whose left edge is the parent's width
                // minus 633.
                _statusStrip.Width = Width/2;
                _statusStrip.Top = _statusStrip.Parent.Height - _statusStrip.Height;
                _statusStrip.Left = _statusStrip.Parent.Width - _statusStrip.Width;
            }
        }


        /// <summary>
        /// Small close link in the top-right corner, handed to CloseRecordingCommand in
        /// ConnectCommands.
        /// </summary>
        LinkLabel ll = new LinkLabel();
        protected override void OnLoad(EventArgs e)
        {
            // The controls are created here and not in the constructor; LoadWindow and
            // ConnectCommands depend on them.
            InitializeComponent();

            ll.Text = "x";
            ll.Font = new Font("Tahoma",14F, FontStyle.Bold);
            ll.BackColor = Color.White;
            ll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ll.Parent = this;
            ll.LinkColor = Color.Gray;
            ll.AutoSize = true;
            ll.LinkBehavior = LinkBehavior.NeverUnderline;
            // Placed 18 pixels in from the form's right edge, at the top.
            ll.Location = new Point(Right - ll.Width - 18, 0);
            ToolTip tt = new ToolTip();
            tt.ShowAlways = true;
            tt.SetToolTip(ll, "Close & Save Workspace");

            _tmpToolstrip.Visible = false;
            
            // The toolbar, its placeholder and the main menu share the top panel.
            toolStripContainer1.TopToolStripPanel.Controls.Add(_toolStrip);
            toolStripContainer1.TopToolStripPanel.Controls.Add(_tmpToolstrip);
            toolStripContainer1.TopToolStripPanel.Controls.Add(_mainMenu);
            
            _lockLayoutButton.Text = CommonStrings.Strings.LockLayout;
            _lockLayoutButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

            _panesLayoutButton.Text = CommonStrings.Strings.PanesView;
            _panesLayoutButton.Image = BraneRix.Viewer.Properties.Resources.panelLayout;
            _panesLayoutButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _panesLayoutButton.Text = CommonStrings.Strings.PanesViewLayout;

            _notesEditorButton.ToolTipText = CommonStrings.Strings.EditInterpretationNotes;
            _notesEditorButton.Visible = false;

            _editRecordingPropertiesButton.ToolTipText = CommonStrings.Strings.EditRecordingProperties;

            _toggleTopPaneButton.Text = CommonStrings.Strings.ToogleTopViewPane;
            _toggleBottomPaneButton.Text = CommonStrings.Strings.ToogleBottomViewPane;

            _attachementsButton.Text = CommonStrings.Strings.Documents;
            _attachmentsMenuItem.Text = CommonStrings.Strings.Documents;
            _attachementsButton.Image = BraneRix.Viewer.Properties.Resources.documentAttatchment;
            _attachmentsMenuItem.Image = BraneRix.Viewer.Properties.Resources.documentAttatchment;

            // Restores the saved size, position and state before the form is first shown.
            LoadWindowState();

            _findPreviousButton.Text += " (Tab)";
            _findNextButton.Text += " (Shift + Tab)";

            _findNextToolstripItem.ShortcutKeyDisplayString = CommonStrings.Strings.KeyboardTab;
            _findPreviousToolstripItem.ShortcutKeyDisplayString = CommonStrings.Strings.KeyboardShiftTab;

            _autoArrangeButton.Image = BraneRix.Viewer.Properties.Resources.AutoArrange;
            _arrangeSignalsButton.Image = _autoArrangeButton.Image;
            _autoArrangeButton.Text = CommonStrings.Strings.AutoArrangeSignals;
            _arrangeSignalsButton.Text = CommonStrings.Strings.Arrange;

            Icon = BraneRix.Viewer.Properties.Resources.SignalWorkshop;
            _statusStrip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            _statusStrip.Renderer = new ToolstripRenderer();

            // move to front to serialize button clicks
            if (_splashControl != null)
            {
                _splashControl.BringToFront();
            }

            // The first workspace defers LoadWindow by 500 ms through a one-shot timer while the
            // splash is up. Further workspaces load at once.
            if ((_application.Workspaces.Length == 1))
            {
                _utilityTimer = new System.Windows.Forms.Timer();
                _utilityTimer.Interval = 500;
                _utilityTimer.Enabled = false;
                _utilityTimer.Tick += new EventHandler(OnLoadWindow);
                _utilityTimer.Enabled = true;
            }
            else
            {
                LoadWindow();
            }
            UpdateAutoSaveTimer();
            base.OnLoad(e);
        }

        void AddServices()
        {
            // Registers this window under each UI service interface it implements and the dialogs
            // helper under IDialogs, then points the dialogs at the same workspace. It runs again
            // for every replacement workspace.
            _workspace.AddService(typeof(IMenuService), this);
            _workspace.AddService(typeof(IRecordingBrowser), this);
            _workspace.AddService(typeof(IAppService), this);
            _workspace.AddService(typeof(INotifyAsynchWorkDone), this);
            _workspace.AddService(typeof(IDialogs), _dialogs);
            _workspace.AddService(typeof(IMarkerChangedService), this);
            _workspace.AddService(typeof(IWin32Window), this );
            _workspace.AddService(typeof(IPlaybackTimerService), this );
            _workspace.AddService(typeof(IRecordingLibraryUIServices), this);
            _workspace.AddService(typeof(IDispatcher),this);
            _dialogs.Workspace = _workspace;
        }

        void UpdateAutoSaveTimer()
        {
            ///autosave timer
            TimeSpan timerValue = TimeSpan.FromMinutes(_application.Settings.GetIntValue("AutoSaveInterval", 10));
            // The interval is stored in minutes, so the default of 10 gives 600000 ms. The timer
            // runs only while AutoSaveActive is true, which is also the default.
            _autoSaveTimer.Interval = (int)timerValue.TotalMilliseconds;
            _autoSaveTimer.Enabled = _application.Settings.GetBoolValue("AutoSaveActive", true);
        }

        void OnLoadRecordingAsync(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on the worker thread, so the thread's UI culture is set to the
                // application's language first. An argument of any other type cancels the load.
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(AppUtilities.GetLanguageID());

                if (e.Argument is Pair<IWorkspace, IScanResult>)
                {
                    Pair<IWorkspace, IScanResult> data = 
                        (Pair<IWorkspace, IScanResult>)e.Argument;

                    this.LoadAsync(data, e);

                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed loading recording", ex);

                // A LicenseException is rethrown, so the worker reports it in Error and the
                // completion handler shows the licence message. Other errors are logged to the
                // workspace and become a cancellation, which closes the recording and shows the
                // message for the workspace's OpenStatus.
                if (ex is LicenseException)
                {
                    e.Cancel = true;
                    throw ex;
                }
                else
                {
                    this.Workspace.Logger.Error(ex.Message, "workspace", (object)ex.StackTrace);
                    e.Cancel = true;
                }
            }
        }

        private void LoadAsync(Pair<IWorkspace, IScanResult> data, DoWorkEventArgs e)
        {
            // Runs on the worker thread: the LoadManager loads and validates the recording, the
            // recording becomes the worker's result, and two progress messages go to the load
            // logger.
            LoadManager manager = new LoadManager(data.Second, _workspace, true);
            manager.RecordingPeriodIsDefinedBySignalsOnly = _application.Settings.RecordingPeriodIsDefinedBySignalsOnly;
            manager.Load();
            manager.Validate();

            e.Result = manager.Recording;

            _workspace.LoadLogger.LogAction(Resources.Strings.IndexingRecording);
            _workspace.LoadLogger.LogAction(Resources.Strings.InitalizingUI);
        }

        void OnLoadRecordingCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker is unhooked and released first, so LoadRecordingObject accepts a new load
            // afterwards.
            _loadRecordingWorker.DoWork -= new DoWorkEventHandler(OnLoadRecordingAsync);
            _loadRecordingWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(OnLoadRecordingCompleted);
            _loadRecordingWorker.Dispose();
            _loadRecordingWorker = null;

            _markers = null;
            
            // On success the workspace finishes loading with the recording and tab links are
            // refreshed; the status check still runs, with no exception. On an error or
            // cancellation the recording is closed, a fresh workspace replaces it, and the error
            // is reported.
            if (e.Cancelled == false && e.Error == null)
            {
                IRecording recording = (IRecording)e.Result;

                Workspace workspace = (Workspace)_workspace;

                if (recording != null)
                {
                    workspace.EndLoad(recording);
                    _dockingContainer.TabManager.TabPanel.UpdateLinks(_workspace);
                }
                ShowLoadingFailureMessageBox(null);
            }
            else
            {
                CloseRecordingAndCreateNew();
                ShowLoadingFailureMessageBox(e.Error);
            }
        }


        void OnRecordingInfoChanged(object sender, EventArgs e)
        {
            // Recording info edits can change the subject name shown in the title.
            UpdateWindowTitle();
        }

        void CloseAllNoneStaticSheets()
        {
            // Iterates over a copy because closing removes sheets from the collection; static
            // sheets stay open.
            foreach (ISheet sheet in _workspace.Sheets.ToArray())
            {
                if(sheet.Plugin.Category != SheetCategory.Static)
                {
                    _workspace.Sheets.Close(sheet);
                }
            }
        }

        void ShowLoadingFailureMessageBox(Exception ex)
        {
            // A licence error takes precedence over the workspace's OpenStatus. Otherwise the
            // status picks the message: Revovered only informs, and ReadOnlyMedia warns but keeps
            // the sheets. Corrupt, RecordingLocked, LoadError and every other status except
            // ReadSuccess close the non-static sheets before warning. ReadSuccess shows nothing.
            if (ex is LicenseException)
            {
                CloseAllNoneStaticSheets();
                System.Windows.Forms.MessageBox.Show(this,
                    CommonStrings.Strings.Invalid_Licence_ + ex.Message,
                    CommonStrings.Strings.InvalidLicence,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                if (_workspace.OpenStatus == OpenStatus.Revovered)
                {
                    MessageBox.Show(this,
                        CommonStrings.Strings.WorkspaceRecoveredContent + "!",
                        CommonStrings.Strings.WorkspaceRecoveredTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (_workspace.OpenStatus == OpenStatus.Corrupt)
                {
                    CloseAllNoneStaticSheets();
                    MessageBox.Show(this,
                        CommonStrings.Strings.WorkspaceAppearsToBeCorrupt,
                        CommonStrings.Strings.CorruptWorkspace,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if(_workspace.OpenStatus == OpenStatus.RecordingLocked )
                {
                    CloseAllNoneStaticSheets();
                    MessageBox.Show(this,
                        CommonStrings.Strings.CantOpenRecordingBecauseInUseElseWhere,
                        CommonStrings.Strings.CantOpenRecording,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if(_workspace.OpenStatus == OpenStatus.LoadError )
                {
                    CloseAllNoneStaticSheets();
                    MessageBox.Show(this, 
                        CommonStrings.Strings.LoadRecordingFailed,
                        CommonStrings.Strings.LoadREcordingFailedCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                   
                }
                else if (_workspace.OpenStatus == OpenStatus.ReadOnlyMedia)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.Strings.RecordingOnReadOnlyMedia,
                                Resources.Strings.ReadOnlyMedia,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                }
                else if (_workspace.OpenStatus != OpenStatus.ReadSuccess)
                {
                    CloseAllNoneStaticSheets();
                    System.Windows.Forms.MessageBox.Show(Resources.Strings.CouldNotOpenRecording,
                        CommonStrings.Strings.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
        }

        public void LoadRecording(IWorkspace workspace, IScanResult result)
        {
            // Public entry point that pairs the workspace with the scan result for the worker.
            LoadRecordingObject(new Pair<IWorkspace, IScanResult>(workspace, result));
        }

        void LoadRecordingObject(Pair<IWorkspace, IScanResult> data)
        {
            // Only one load can run at a time; a request while the worker exists is dropped
            // without notice. The scan result logs its progress to this window.
            if (_loadRecordingWorker == null)
            {
                data.Second.LoadLogger = this;
                _loadRecordingWorker = new BackgroundWorker();
                _loadRecordingWorker.WorkerSupportsCancellation = true;
                _loadRecordingWorker.DoWork += new DoWorkEventHandler(OnLoadRecordingAsync);
                _loadRecordingWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnLoadRecordingCompleted);
                try
                {           
                    _loadRecordingWorker.RunWorkerAsync(data);
                }
                catch (Exception e)
                {
                    _logger.Error("Load recording thread threw an exception", e);
                }
            }
        }

        public IScanResult BrowseForRecording()
        {
            // Returns null unless the dialog closes with OK.
            using (OpenRecordingDialog dlg = new OpenRecordingDialog())
            {
                dlg.Workspace = _workspace;

                IScanResult result = null;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    result = dlg.Result;
                }
                return result;
            }
        }

        void OnWorkspaceTabClosed(object sender, EventArgs e)
        {
            // Closing a tab closes its sheet in the workspace.
            DockingTab tab = (DockingTab)sender;
            if (tab != null)
            {
                _workspace.Sheets.Close(tab.Sheet);
            }
        }

        void OnWorkspaceActiveTabChanged(object sender, EventArgs e)
        {
            // Tab activation sets the workspace's active sheet; when no tab is active, there is no
            // active sheet.
            if (_dockingContainer.TabManager.ActiveTab != null)
            {
                ISheet sheet = _dockingContainer.TabManager.ActiveTab.Sheet;
                _workspace.ActiveSheet = sheet;
            }
            else
            {
                _workspace.ActiveSheet = null;
            }
        }

        void OnTabManagerShowContextMenu(TabPanel control, Point position)
        {
            ISheet sheet = _workspace.ActiveSheet;
            if (sheet != null)
            {
                // Built afresh each time: Close, Close Others, Help only for sheets with a
                // positive HelpID, Rename, and then items from the sheet itself. It is shown only
                // when it has items.
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add(new ToolStripMenuItem(BraneRix.Viewer.Resources.Strings.Close, null, OnCloseActiveSheet));
                menu.Items.Add(new ToolStripMenuItem(BraneRix.Viewer.Resources.Strings.CloseOthers, null, OnCloseOtherSheets));
                if (sheet.HelpID > 0)
                {
                    menu.Items.Add(new ToolStripMenuItem(BraneRix.Viewer.Resources.Strings.Help, BraneRix.Viewer.Properties.Resources.Help_Blue_16_n_p, OnHelp));
                }
                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(new ToolStripMenuItem(BraneRix.Viewer.Resources.Strings.RenameSheet, null, new EventHandler(OnRenameSheet)));
                 menu.Items.Add(new ToolStripSeparator());
                _workspace.ActiveSheet.AddContextMenuItems(menu.Items);

                if (menu.Items.Count > 0)
                {
                    menu.Show((Control)control, position);
                }
            }
        }

        void OnHelp(object sender, EventArgs args)
        {
            if (_workspace != null && _workspace.ActiveSheet != null)
                AppUtilities.ShowHelp(_workspace.ActiveSheet.HelpID, this);
        }

        void OnRenameSheet(object sender, EventArgs args)
        {
            // Renames the active sheet only when the dialog returns OK; the new name reaches the
            // tab through OnSheetNameChanged.
            using (RenameSheetDialog dlg = new RenameSheetDialog())
            {
                dlg.SheetName = _workspace.ActiveSheet.Name;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _workspace.ActiveSheet.Name = dlg.SheetName;
                }
            }
        }

        void OnCloseActiveSheet(object sender, EventArgs args)
        {
            // Static sheets are not closed from the context menu.
            ISheet sheet = _dockingContainer.TabManager.ActiveTab.Sheet;
            if (sheet.Plugin.Category != SheetCategory.Static && null != sheet)
            {
                _dockingContainer.TabManager.ActiveTab.Close();
            }
        }

        void OnCloseOtherSheets(object sender, EventArgs args)
        {
            // Tabs are collected first and closed afterwards, so the tab collection is not changed
            // while it is enumerated. Static sheets and the active tab stay open.
            List<DockingTab> tabsToClose = new List<DockingTab>();
            foreach (DockingTab tab in _dockingContainer.TabManager.Tabs)
            {
                ISheet sheet = tab.Sheet;
                if (sheet.Plugin.Category != SheetCategory.Static && null != sheet && tab != _dockingContainer.TabManager.ActiveTab)
                {
                    tabsToClose.Add(tab);
                }
            }

            foreach (DockingTab tab in tabsToClose)
            {
               tab.Close();
            }
        }

        void OnExit(object sender, EventArgs e)
        {
            // Exit from the File menu. A device still recording after StopRecording aborts the
            // exit. This window's recording is closed first. Then each other workspace is
            // activated and asked to close through its IAppService, and any refusal stops the
            // exit. When no workspaces remain, the application is closed before the message loop
            // ends.
            if (_workspace.IsLoaded &&  _workspace.DeviceStatus == DeviceStatus.Recording)
            {
                IDeviceUIHandler deviceUI = ((IServiceProvider)_workspace).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                deviceUI.StopRecording( _workspace, _workspace.CurrentDevice, false );
                if (_workspace.CurrentDevice.IsRecording())
                    return;
            }
            IWorkspace myWS = _workspace;
            if (!CloseRecording())
            {
                return;
            }
            foreach (IWorkspace ws in _application.Workspaces)
            {
                if (ws != myWS)
                {
                    _application.Activate(ws);
                    IAppService uiws = (IAppService)((IServiceProvider)ws).GetService(typeof(IAppService));
                    if (!uiws.CloseRecording())
                    {
                        return;
                    }
                }
            }
            if ( _application.Workspaces.Length == 0 )
                _application.Close();
            System.Windows.Forms.Application.Exit();
        }

        void OnToolbarNewClick(object sender, EventArgs e)
        {
            // Toolbar buttons run the same command objects that ConnectCommands registered, found
            // by their type.
            Workspace ws = (Workspace)_workspace;
            NewWorkspaceCommand cmd = (NewWorkspaceCommand)ws.CommandManager.FindCommand(typeof(NewWorkspaceCommand));
            cmd.Invoke();
        }

        void OnOpenRecordingCommand(object sender, EventArgs e)
        {
            Workspace ws = (Workspace)_workspace;
            OpenRecordingCommand cmd = (OpenRecordingCommand)ws.CommandManager.FindCommand(typeof(OpenRecordingCommand));
            cmd.Invoke();
        }

        void OnSaveSheetCommand(object sender, EventArgs e)
        {
            Workspace ws = (Workspace)_workspace;
            SaveSheetCommand cmd = (SaveSheetCommand)ws.CommandManager.FindCommand(typeof(SaveSheetCommand));
            cmd.Invoke();
        }

        void OnSetttingsClick(object sender, EventArgs e)
        {
            // Opens the user settings dialog through the workspace's dialogs.
            _workspace.Dialogs.Show(DialogID.UserSettings);
        }

        private void _openToolStripButton_Click(object sender, EventArgs e)
        {
            Workspace ws = (Workspace)_workspace;
            Command cmd = ws.CommandManager.FindCommand(typeof(OpenRecordingCommand));
            cmd.Invoke();
        }

        #endregion
        #region INotifyAsynchWorkDone Members

        public void NotifyWorkDone(IWorkDone workDone, object workItem)
        {
            // Completes background work on the UI thread. Calls from other threads are posted to
            // it, and nothing runs once the form is disposed. Exceptions from WorkDone are
            // swallowed.
            if (IsDisposed) return;
            try
            {
                if (InvokeRequired)
                {
                    if (IsDisposed) return;
                    BeginInvoke(new Action<IWorkDone, object>(NotifyWorkDone), workDone, workItem);
                }
                else
                {
                    workDone.WorkDone(workItem);
                }
            }
            catch
            {

            }
        }

        void TaskWindows_UpdateVisibility(object sender, TaskWindowVisibilityArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<TaskWindowVisibilityArgs>(TaskWindows_UpdateVisibility), sender, e);
                return;
            }

            // A ReadOnly visibility option opens the docked window and any other option closes it.
            // Unknown IDs are ignored.
            if (_idToDockableWindows.ContainsKey(e.ID))
            {
                DockableWindow control = _idToDockableWindows[e.ID];
                if (control != null)
                {
                    if (e.VisibilityOption == TaskWindowVisibilityOption.ReadOnly)
                    {
                        control.Open(WindowOpenMethod.OnScreenActivate);
                    }
                    else
                    {
                        control.Close();
                    }
                }
            }
        }
        #endregion

        #region Layout

        private bool IsVisibleOnAnyScreen(Rectangle rect)
        {
            // True when any part of the rectangle overlaps some screen's working area.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(rect))
                {
                    return true;
                }
            }
            return false;
        }

        void LoadWindowState()
        {
            try
            {
                // An empty saved state counts as Normal. An unknown name makes Enum.Parse throw,
                // and the catch logs it.
                string windowStateString = _application.Settings.GetStringValue("WindowState", FormWindowState.Normal.ToString());
                if (windowStateString == string.Empty)
                {
                    windowStateString = FormWindowState.Normal.ToString();
                }
                FormWindowState windowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), windowStateString);

                // Only a Normal window restores saved bounds. A Minimized or Maximized state
                // places the window at (20,20) and then applies the state.
                if (windowState != FormWindowState.Minimized && windowState != FormWindowState.Maximized)
                {
                    WindowState = FormWindowState.Normal;
                    Rectangle bounds = new Rectangle();
                    bounds.Width = _application.Settings.GetIntValue("Width", 1266);
                    bounds.Height = _application.Settings.GetIntValue("Height", 828);
                    int top = _application.Settings.GetIntValue("Top", 20);
                    int left = _application.Settings.GetIntValue("Left", 20);
                    bounds.Location = new Point(left, top);

                    bool allOnScreen = false;
                    bool atleastPartiallyOnScreen = false;
                    Screen currentScreen = null;

                    // The first screen that fully contains the bounds ends the search. Failing
                    // that, a screen that overlaps them and is at least as large ends it and marks
                    // a partial fit.
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        currentScreen = screen;
                        if (screen.Bounds.Contains(bounds))
                        {
                            allOnScreen = true;
                            break;
                        }
                        else if (screen.Bounds.IntersectsWith(bounds))
                        {
                            if (bounds.Width <= screen.Bounds.Width &&
                                bounds.Height <= screen.Bounds.Height)
                            {
                                atleastPartiallyOnScreen = true;
                                break;
                            }
                        }
                    }
                    if (!allOnScreen)
                    {
                        if (atleastPartiallyOnScreen)
                        {
                            // try to move size in
                            int rightDiff = currentScreen.Bounds.Right - bounds.Right;
                            int bottomDiff = currentScreen.Bounds.Bottom - bounds.Bottom;

                            // A window with X 1000 and width 1266 on a 1920-wide screen at the
                            // origin ends at 2266, so rightDiff is -346 and X moves to 654. The
                            // bottom edge is handled the same way.
                            if (rightDiff < 0)
                                bounds.X += rightDiff;
                            if (bottomDiff < 0)
                                bounds.Y += bottomDiff;
                        }
                        else
                        {
                            ///completely off-screen. To see whats the problem reset size and position to default.

                            bounds.Location = new Point(10, 10);
                            bounds.Width = _application.Settings.GetIntValue("Width", 1266);
                            bounds.Height = _application.Settings.GetIntValue("Height", 828);
                        }
                    }
                    // The 600 by 600 minimum size is set only in this Normal branch.
                    Bounds = bounds;
                    MinimumSize = new Size(600, 600);
                }
                else
                {
                    Location = new Point(20, 20);
                    WindowState = windowState;
                }
            }
            catch (Exception ee)
            {
                ((IDataFactory)_application).Logger.Error(ee.Message, "application", (object)ee.StackTrace);
            }
        }
        #endregion
        #region IMenuService Members

        /// <summary>
        /// The menu properties give plugins and commands access to the top-level menus through
        /// IMenuService.
        /// </summary>
        public MenuStrip MainMenu
        {
            get { return _mainMenu; }
        }

        public ToolStripMenuItem FileMenu
        {
            get { return _fileMenu; }
        }

        public ToolStripMenuItem EditMenu
        {
            get { return _editMenu; }
        }

        public ToolStripMenuItem ViewMenu
        {
            get { return _viewMenu; }
        }

        public ToolStripMenuItem ReportsMenu
        {
            get { return _reportsMenu; }
        }

        public ToolStripMenuItem ToolsMenu
        {
            get { return _toolsMenu; }
        }

        public ToolStripMenuItem HelpMenu
        {
            get { return _helpMenu; }
        }

        public bool IsShortcutUsed(Keys key)
        {
            // Searches the whole main menu tree, depth first, for an item already using the key.
            foreach (ToolStripItem item in _mainMenu.Items)
            {
                if (item != null)
                {
                    ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                    if (IsShortcutUsed(key, menuItem))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool IsShortcutUsed(Keys key, ToolStripMenuItem item)
        {
            // Checks the item itself, then recurses into its submenu items; separators and other
            // non-menu items are skipped.
            if (item.ShortcutKeys == key)
            {
                return true;
            }

            if (item != null)
            {
                foreach (ToolStripItem child in item.DropDownItems)
                {
                    if (child is ToolStripMenuItem)
                    {
                        ToolStripMenuItem childMenuItem = (ToolStripMenuItem)child;
                        if (IsShortcutUsed(key, childMenuItem))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void _aboutApplicationMenuItem_Click(object sender, EventArgs e)
        {
            // The about dialog can ask for a restart, which restarts the whole application.
            EventHandler restartHandler = delegate(object s, EventArgs ex)
            {
                System.Windows.Forms.Application.Restart();
            };

            using (LorvitorAboutDialog dlg = new LorvitorAboutDialog())
            {
                dlg.RestartRequired += restartHandler;
                dlg.ShowDialog();
                dlg.Dispose();
            }
        }
        #endregion
        #region IMarkerChangedService Members

        void OnMarkerModified(object sender, MarkerEventArgs e)
        {
            // Marker events can come from other threads. Each handler here posts itself to the UI
            // thread and re-raises the event with this window as sender, so subscribers always see
            // this window.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<MarkerEventArgs>(OnMarkerModified), this, e);
                return;
            }

            if (MarkerModified != null)
            {
                MarkerModified(this, e);
            }
        }

        void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<MarkerEventArgs>(OnMarkerAdded), this, e);
                return;
            }

            if (MarkerAdded != null)
            {
                MarkerAdded(this, e);
            }
        }

        void OnMarkerDeleted(object sender, MarkerEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<MarkerEventArgs>(OnMarkerDeleted), this, e);
                return;
            }

            if (MarkerRemoved != null)
            {
                MarkerRemoved(this, e);
            }
        }

        void OnPerspectiveChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<MarkerQuerySourceChangeEventArgs>(OnPerspectiveChanged), this, e);
                return;
            }

            if (ActiveQueryChanged != null)
            {
                ActiveQueryChanged(this, e);
            }
        }
        #endregion
        #region Release resources

        protected override void Dispose(bool disposing)
        {
            // Releases the components container, which holds the autosave and device timers.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Designer
        private ToolStripSeparator toolStripSeparator20 = new ToolStripSeparator();

        /// <summary>
        /// Creates the menus, toolbar, status strip and timers, and applies localized resources;
        /// OnLoad calls it. The autosave timer starts with a 10-minute interval that
        /// UpdateAutoSaveTimer replaces from settings. The device timer is built for
        /// OnDeviceVolumeChanged and starts only when a volume changes.
        /// </summary>
        private void InitializeComponent()
        {
            ToolStripSeparator Separator = new ToolStripSeparator();
            Separator.Alignment = ToolStripItemAlignment.Right;

            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceWindow));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this._statusStrip = new System.Windows.Forms.StatusStrip();
            this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this._signalStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
            this._dateStatusSeperator = new System.Windows.Forms.ToolStripSeparator();
            this._signalStartStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
            this._signalSpanStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
            this._wholeStudyStatusSepator = new System.Windows.Forms.ToolStripSeparator();
            this._recordingPeriodDropdownButton = new BraneRix.Viewer.Controls.PeriodDropdownButton();
            this._editRecordingPropertiesButton = new System.Windows.Forms.ToolStripButton();
            this._notesEditorButton = new System.Windows.Forms.ToolStripButton();
            this._attachementsButton = new System.Windows.Forms.ToolStripButton();
            this._tagsStatusSeperator = new System.Windows.Forms.ToolStripSeparator();
            this._editTagsStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
            this._mainMenu = new BraneRix.Viewer.AppMenu();
            this._fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._newWorkspaceCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._openRecordingMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this._closeRecordingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveWorkspaceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._newSheetMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.emptyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._closeMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._exportSheetCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this._saveCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._saveAsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._exportRecordingCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._importMainMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this._importVideoCommandMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this._importEventsCommandMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this._importRecordingCommandMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this.createVirtualRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._recordingPropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._attachmentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._addToLibraryCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._resetLibraryCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._revertWorkspaceCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this._printCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._pageSetupCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._exitCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._undoCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._redoCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._copyMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._deleteCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._removeSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._keyboardmapperMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._manageSheetsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._createTemplateFromSheetMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
            this._editMarkerTypesAndGroupsMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._editSignaltypesAndGroupsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._editSignalMarkerMappingMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this._findInSheet = new System.Windows.Forms.ToolStripMenuItem();
            this._findNextToolstripItem = new System.Windows.Forms.ToolStripMenuItem();
            this._findPreviousToolstripItem = new System.Windows.Forms.ToolStripMenuItem();
            this._viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this._scaleSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._scaleSignalCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._centerSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._arrangeSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this._increasePenDeflationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._decreasePenDeflationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._moveSignalUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._moveSignalDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._gotoPreviousSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._gotoNextSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._fitAllScaleAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.measureXYToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.valueToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this._reportsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.dataExchangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.publishRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkIncomingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._toolsPluginsMenuItemCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._ancorMenuStrip = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this._toolsOptionsMenuItemCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._dalbevikManualMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._onlineHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._externalHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._onlineTutorialsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._t3deviceHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._a1deviceHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._keyboardShorcutHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._trainingVideosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.giveFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._checkForUpdatesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._aboutApplicationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStrip = new BraneRix.UI.Forms.ToolStripEx();
            this._navigateButton = new BraneRix.Viewer.NavigateButton();
            this._addSheetToolbarItem = new System.Windows.Forms.ToolStripDropDownButton();
            this._layoutDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this._workspaceLayoutDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this._singleClickScoringButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this._newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._closeRecordingButton = new System.Windows.Forms.ToolStripButton();
            this._openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this._undoButton = new System.Windows.Forms.ToolStripButton();
            this._redoButton = new System.Windows.Forms.ToolStripButton();
            this._toggleTopPaneButton = new System.Windows.Forms.ToolStripButton();
            this._toggleBottomPaneButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this._inWindowLabel = new System.Windows.Forms.ToolStripLabel();
            this._timeStripCombo = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this._lockLayoutButton = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this._arrangeSignalsButton = new System.Windows.Forms.ToolStripButton();
            this._autoArrangeButton = new System.Windows.Forms.ToolStripMenuItem();
            this._fitAllButton = new System.Windows.Forms.ToolStripButton();
            this._scaleAllSignalsButtonCommand = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this._findNextButton = new System.Windows.Forms.ToolStripButton();
            this._findPreviousButton = new System.Windows.Forms.ToolStripButton();
            this._searchBarToolstripItem = new BraneRix.UI.Forms.Controls.ToolStripSearchBox();
            this._playButton = new System.Windows.Forms.ToolStripButton();
            this._playFastButton = new System.Windows.Forms.ToolStripButton();
            this._toggleSingleClickScoring = new System.Windows.Forms.ToolStripButton();
            this._recordSignalsButton = new System.Windows.Forms.ToolStripButton();
            this._startImpedanceCheckButton = new System.Windows.Forms.ToolStripButton();
            this._playHalfPageButton = new System.Windows.Forms.ToolStripButton();
            this._playWithSwipeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this._autoArrangeSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._autoSaveTimer = new System.Windows.Forms.Timer(this.components);
            this._newDeviceTimer = new System.Windows.Forms.Timer(this.components);
            this._viewPrintHookupCard = new System.Windows.Forms.ToolStripMenuItem();
            this._splitSheetRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._splitSheetTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this._statusStrip.SuspendLayout();
            this._mainMenu.SuspendLayout();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(153)))), ((int)(((byte)(174)))));
            this.toolStripContainer1.ContentPanel.Controls.Add(this._statusStrip);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // _statusStrip
            // 
            resources.ApplyResources(this._statusStrip, "_statusStrip");
            this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._statusLabel,
            this.toolStripStatusLabel1,
            this.toolStripSeparator16,
            this._signalStatusItem,
            this._dateStatusSeperator,
            this._signalStartStatusItem,
            this._signalSpanStatusItem,
            this._wholeStudyStatusSepator,
            this._recordingPeriodDropdownButton,
            this._tagsStatusSeperator,
            this._editTagsStatusItem});
            this._statusStrip.Name = "_statusStrip";
            this._statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // _statusLabel
            // 
            this._statusLabel.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this._statusLabel, "_statusLabel");
            this._statusLabel.Margin = new System.Windows.Forms.Padding(0);
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Spring = true;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            
            toolStripStatusLabel1.Spring = true;
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // _signalStatusItem
            // 
            this._signalStatusItem.BackColor = Color.White;
            resources.ApplyResources(this._signalStatusItem, "_signalStatusItem");
            this._signalStatusItem.ForeColor = System.Drawing.Color.Black;
            this._signalStatusItem.Image = BraneRix.Viewer.Properties.Resources.smallSignal;
            this._signalStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._signalStatusItem.Name = "_signalStatusItem";
            this._signalStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);

            // 
            // _dateStatusSeperator
            // 
            this._dateStatusSeperator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._dateStatusSeperator.Name = "_dateStatusSeperator";
            resources.ApplyResources(this._dateStatusSeperator, "_dateStatusSeperator");
            // 
            // _signalStartStatusItem
            // 
            this._signalStartStatusItem.ForeColor = System.Drawing.Color.Black;
            this._signalStartStatusItem.Image = BraneRix.Viewer.Properties.Resources.calendar;
            resources.ApplyResources(this._signalStartStatusItem, "_signalStartStatusItem");
            this._signalStartStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._signalStartStatusItem.Name = "_signalStartStatusItem";
            this._signalStartStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // _signalSpanStatusItem
            // 
            this._signalSpanStatusItem.ForeColor = System.Drawing.Color.Black;
            this._signalSpanStatusItem.Image = BraneRix.Viewer.Properties.Resources.clock;
            resources.ApplyResources(this._signalSpanStatusItem, "_signalSpanStatusItem");
            this._signalSpanStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._signalSpanStatusItem.Name = "_signalSpanStatusItem";
            this._signalSpanStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // _wholeStudyStatusSepator
            // 
            this._wholeStudyStatusSepator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._wholeStudyStatusSepator.Name = "_wholeStudyStatusSepator";
            resources.ApplyResources(this._wholeStudyStatusSepator, "_wholeStudyStatusSepator");
            // 
            // _recordingPeriodDropdownButton
            // 
            this._recordingPeriodDropdownButton.AutoToolTip = false;
            this._recordingPeriodDropdownButton.ForeColor = Color.Black;
          
            this._recordingPeriodDropdownButton.Image = BraneRix.Viewer.Properties.Resources.periods;
            resources.ApplyResources(this._recordingPeriodDropdownButton, "_recordingPeriodDropdownButton");
            this._recordingPeriodDropdownButton.Margin = new System.Windows.Forms.Padding(0);
            this._recordingPeriodDropdownButton.Name = "_recordingPeriodDropdownButton";
            this._recordingPeriodDropdownButton.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._recordingPeriodDropdownButton.Workspace = null;
            // 
            // _tagsStatusSeperator
            // 
            this._tagsStatusSeperator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._tagsStatusSeperator.Name = "_tagsStatusSeperator";
            resources.ApplyResources(this._tagsStatusSeperator, "_tagsStatusSeperator");

            // 
            // _editTagsStatusItem
            // 
            
            this._editTagsStatusItem.Image = BraneRix.Viewer.Properties.Resources.tags;
            resources.ApplyResources(this._editTagsStatusItem, "_editTagsStatusItem");
            this._editTagsStatusItem.IsLink = true;
            this._editTagsStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._editTagsStatusItem.Name = "_editTagsStatusItem";
            this._editTagsStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // _mainMenu
            // 
            this._mainMenu.ClickThrough = true;
            resources.ApplyResources(this._mainMenu, "_mainMenu");
            this._mainMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileMenu,
            this._editMenu,
            this._viewMenu,
            this._reportsMenu,
            this.dataExchangeToolStripMenuItem,
            this._toolsMenu,
            this._helpMenu});
            this._mainMenu.Name = "_mainMenu";
            this._mainMenu.Dock = DockStyle.None;
            // 
            // _fileMenu
            // 
            this._fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newWorkspaceCommand,
            this._openRecordingMenuCommand,
            this.toolStripMenuItem10,
            this._closeRecordingMenuItem,
            this._saveWorkspaceMenuItem,
            this.toolStripSeparator,
            this._newSheetMenu,
            this._closeMenuCommand,
            this._exportSheetCommand,
            this.toolStripMenuItem11,
            this._saveCommand,
            this._saveAsCommand,
            this._exportRecordingCommand,
            this._importMainMenuitem,
            this.createVirtualRecordingToolStripMenuItem,
            this._recordingPropertiesMenuItem,
            this._attachmentsMenuItem,
            this._printCommand,
            this._pageSetupCommand,
            this.toolStripSeparator1,
            this._addToLibraryCommand,
            this._resetLibraryCommand,
            this._revertWorkspaceCommand,
            this.toolStripMenuItem12,
            this._exitCommand});
            this._fileMenu.Name = "_fileMenu";
            resources.ApplyResources(this._fileMenu, "_fileMenu");
            // 
            // _newWorkspaceCommand
            // 
            this._newWorkspaceCommand.Image = BraneRix.Viewer.Properties.Resources.BraneRixWorkspace_16x16;
            this._newWorkspaceCommand.Name = "_newWorkspaceCommand";
            resources.ApplyResources(this._newWorkspaceCommand, "_newWorkspaceCommand");
            // 
            // _openRecordingMenuCommand
            // 
            this._openRecordingMenuCommand.Image = BraneRix.Viewer.Properties.Resources.BraneRixFolder_16x16;
            this._openRecordingMenuCommand.Name = "_openRecordingMenuCommand";
            resources.ApplyResources(this._openRecordingMenuCommand, "_openRecordingMenuCommand");
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            // 
            // _closeRecordingMenuItem
            // 
            this._closeRecordingMenuItem.Name = "_closeRecordingMenuItem";
            resources.ApplyResources(this._closeRecordingMenuItem, "_closeRecordingMenuItem");
            // 
            // _saveWorkspaceMenuItem
            // 
            resources.ApplyResources(this._saveWorkspaceMenuItem, "_saveWorkspaceMenuItem");
            this._saveWorkspaceMenuItem.Name = "_saveWorkspaceMenuItem";
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // _newSheetMenu
            // 
            this._newSheetMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emptyToolStripMenuItem});
            resources.ApplyResources(this._newSheetMenu, "_newSheetMenu");
            this._newSheetMenu.Name = "_newSheetMenu";
            // 
            // emptyToolStripMenuItem
            // 
            this.emptyToolStripMenuItem.Name = "emptyToolStripMenuItem";
            resources.ApplyResources(this.emptyToolStripMenuItem, "emptyToolStripMenuItem");
            // 
            // _closeMenuCommand
            // 
            this._closeMenuCommand.Name = "_closeMenuCommand";
            resources.ApplyResources(this._closeMenuCommand, "_closeMenuCommand");
            // 
            // _exportSheetCommand
            // 
            this._exportSheetCommand.Name = "_exportSheetCommand";
            resources.ApplyResources(this._exportSheetCommand, "_exportSheetCommand");
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            // 
            // _saveCommand
            // 
            resources.ApplyResources(this._saveCommand, "_saveCommand");
            this._saveCommand.Name = "_saveCommand";
            // 
            // _saveAsCommand
            // 
            this._saveAsCommand.Name = "_saveAsCommand";
            resources.ApplyResources(this._saveAsCommand, "_saveAsCommand");
            // 
            // _exportRecordingCommand
            // 
            this._exportRecordingCommand.Name = "_exportRecordingCommand";
            resources.ApplyResources(this._exportRecordingCommand, "_exportRecordingCommand");
            // 
            // createVirtualRecordingToolStripMenuItem
            // 
            this.createVirtualRecordingToolStripMenuItem.Name = "createVirtualRecordingToolStripMenuItem";
            resources.ApplyResources(this.createVirtualRecordingToolStripMenuItem, "createVirtualRecordingToolStripMenuItem");
            // 
            // _recordingPropertiesMenuItem
            // 
            this._recordingPropertiesMenuItem.Name = "_recordingPropertiesMenuItem";
            resources.ApplyResources(this._recordingPropertiesMenuItem, "_recordingPropertiesMenuItem");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // _addToLibraryCommand
            // 
            this._addToLibraryCommand.Name = "_addToLibraryCommand";
            resources.ApplyResources(this._addToLibraryCommand, "_addToLibraryCommand");
            // 
            // _resetLibraryCommand
            // 
            this._resetLibraryCommand.Name = "_resetLibraryCommand";
            resources.ApplyResources(this._resetLibraryCommand, "_resetLibraryCommand");
            // 
            // _revertWorkspaceCommand
            // 
            this._revertWorkspaceCommand.Name = "_revertWorkspaceCommand";
            resources.ApplyResources(this._revertWorkspaceCommand, "_revertWorkspaceCommand");
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            // 
            // _printCommand
            // 
            resources.ApplyResources(this._printCommand, "_printCommand");
            this._printCommand.Name = "_printCommand";
            // 
            // _pageSetupCommand
            // 
            resources.ApplyResources(this._pageSetupCommand, "_pageSetupCommand");
            this._pageSetupCommand.Name = "_pageSetupCommand";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // _exitCommand
            // 
            this._exitCommand.Name = "_exitCommand";
            resources.ApplyResources(this._exitCommand, "_exitCommand");
            this._exitCommand.Click += new System.EventHandler(this.OnExit);
            // 
            // _editMenu
            // 
            this._editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._undoCommand,
            this._redoCommand,
            this._copyMenuCommand,
            this.toolStripSeparator4,
            this._deleteCommand,
            this._removeSignalMenuItem,
            this.toolStripMenuItem7,
            this._findInSheet,
            this._findNextToolstripItem,
            this._findPreviousToolstripItem,
            this.toolStripMenuItem15, _configurationMenuItem});
            this._editMenu.Name = "_editMenu";
            resources.ApplyResources(this._editMenu, "_editMenu");
            // 
            // _undoCommand
            // 
            this._undoCommand.Image = BraneRix.Viewer.Properties.Resources.Undo;
            this._undoCommand.Name = "_undoCommand";
            resources.ApplyResources(this._undoCommand, "_undoCommand");
            // 
            // _redoCommand
            // 
            this._redoCommand.Image = BraneRix.Viewer.Properties.Resources.redo;
            this._redoCommand.Name = "_redoCommand";
            resources.ApplyResources(this._redoCommand, "_redoCommand");
            // 
            // _copyMenuCommand
            // 
            resources.ApplyResources(this._copyMenuCommand, "_copyMenuCommand");
            this._copyMenuCommand.Name = "_copyMenuCommand";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // _deleteCommand
            // 
            this._deleteCommand.Name = "_deleteCommand";
            resources.ApplyResources(this._deleteCommand, "_deleteCommand");
            // 
            // _removeSignalMenuItem
            // 
            this._removeSignalMenuItem.Name = "_removeSignalMenuItem";
            resources.ApplyResources(this._removeSignalMenuItem, "_removeSignalMenuItem");
            // 
            // _keyboardmapperMenuCommand
            // 
            this._keyboardmapperMenuCommand.Name = "_keyboardmapperMenuCommand";
            resources.ApplyResources(this._keyboardmapperMenuCommand, "_keyboardmapperMenuCommand");

            // 
            // _manageSheetsCommand
            // 
            this._manageSheetsCommand.Name = "_manageSheetsCommand";
            resources.ApplyResources(this._manageSheetsCommand, "_manageSheetsCommand");
            // 
            // _createTemplateFromSheetMenuCommand
            // 
            resources.ApplyResources(this._createTemplateFromSheetMenuCommand, "_createTemplateFromSheetMenuCommand");
            this._createTemplateFromSheetMenuCommand.Name = "_createTemplateFromSheetMenuCommand";
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            resources.ApplyResources(this.toolStripMenuItem15, "toolStripMenuItem15");
            // 
            // _editMarkerTypesAndGroupsMenuCommand
            // 
            this._editMarkerTypesAndGroupsMenuCommand.Name = "_editMarkerTypesAndGroupsMenuCommand";
            resources.ApplyResources(this._editMarkerTypesAndGroupsMenuCommand, "_editMarkerTypesAndGroupsMenuCommand");
            // 
            // _editSignaltypesAndGroupsMenuItem
            // 
            this._editSignaltypesAndGroupsMenuItem.Name = "_editSignaltypesAndGroupsMenuItem";
            resources.ApplyResources(this._editSignaltypesAndGroupsMenuItem, "_editSignaltypesAndGroupsMenuItem");
            // 
            // _editSignalMarkerMappingMenuCommand
            // 
            this._editSignalMarkerMappingMenuCommand.Name = "_editSignalMarkerMappingMenuCommand";
            resources.ApplyResources(this._editSignalMarkerMappingMenuCommand, "_editSignalMarkerMappingMenuCommand");
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // _findInSheet
            // 
            this._findInSheet.Name = "_findInSheet";
            resources.ApplyResources(this._findInSheet, "_findInSheet");
            // 
            // _findNextToolstripItem
            // 
            this._findNextToolstripItem.Image = BraneRix.Viewer.Properties.Resources.Search_Next_2_16_n_p;
            this._findNextToolstripItem.Name = "_findNextToolstripItem";
            resources.ApplyResources(this._findNextToolstripItem, "_findNextToolstripItem");
            // 
            // _findPreviousToolstripItem
            // 
            this._findPreviousToolstripItem.Image = BraneRix.Viewer.Properties.Resources.Search_Previous_2_16_n_p;
            this._findPreviousToolstripItem.Name = "_findPreviousToolstripItem";
            resources.ApplyResources(this._findPreviousToolstripItem, "_findPreviousToolstripItem");
            // 
            // _viewMenu
            // 
            this._viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._scaleSignalsCommand,
            this._scaleSignalCommand,
            this._centerSignalsCommand,
            this._arrangeSignalsCommand,
            this.toolStripMenuItem2,
            this._increasePenDeflationToolStripMenuItem,
            this._decreasePenDeflationToolStripMenuItem,
            this._moveSignalUpMenuItem,
            this._moveSignalDownMenuItem,
            this._gotoPreviousSignalMenuItem,
            this._gotoNextSignalMenuItem,
            this._fitAllScaleAllMenuItem,
            this.toolStripMenuItem1,
            this.measureXYToolToolStripMenuItem,
            this.valueToolToolStripMenuItem,
            this.toolStripMenuItem3});
            this._viewMenu.Name = "_viewMenu";
            resources.ApplyResources(this._viewMenu, "_viewMenu");
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // _scaleSignalsCommand
            // 
            
            this._scaleSignalsCommand.Name = "_scaleSignalsCommand";
            resources.ApplyResources(this._scaleSignalsCommand, "_scaleSignalsCommand");
            // 
            // _scaleSignalCommand
            // 
            this._scaleSignalCommand.Name = "_scaleSignalCommand";
            resources.ApplyResources(this._scaleSignalCommand, "_scaleSignalCommand");
            // 
            // _centerSignalsCommand
            // 
            this._centerSignalsCommand.Name = "_centerSignalsCommand";
            resources.ApplyResources(this._centerSignalsCommand, "_centerSignalsCommand");
            // 
            // _arrangeSignalsCommand
            // 
            this._arrangeSignalsCommand.Name = "_arrangeSignalsCommand";
            resources.ApplyResources(this._arrangeSignalsCommand, "_arrangeSignalsCommand");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // _increasePenDeflationToolStripMenuItem
            // 
            resources.ApplyResources(this._increasePenDeflationToolStripMenuItem, "_increasePenDeflationToolStripMenuItem");
            this._increasePenDeflationToolStripMenuItem.Name = "_increasePenDeflationToolStripMenuItem";
            // 
            // _decreasePenDeflationToolStripMenuItem
            // 
            resources.ApplyResources(this._decreasePenDeflationToolStripMenuItem, "_decreasePenDeflationToolStripMenuItem");
            this._decreasePenDeflationToolStripMenuItem.Name = "_decreasePenDeflationToolStripMenuItem";
            // 
            // _moveSignalUpMenuItem
            // 
            resources.ApplyResources(this._moveSignalUpMenuItem, "_moveSignalUpMenuItem");
            this._moveSignalUpMenuItem.Name = "_moveSignalUpMenuItem";
            // 
            // _moveSignalDownMenuItem
            // 
            resources.ApplyResources(this._moveSignalDownMenuItem, "_moveSignalDownMenuItem");
            this._moveSignalDownMenuItem.Name = "_moveSignalDownMenuItem";
           // 
            // _gotoPreviousSignalMenuItem
            // 
            resources.ApplyResources(this._gotoPreviousSignalMenuItem, "_gotoPreviousSignalMenuItem");
            this._gotoPreviousSignalMenuItem.Name = "_gotoPreviousSignalMenuItem";
            // 
            // _gotoNextSignalMenuItem
            // 
            resources.ApplyResources(this._gotoNextSignalMenuItem, "_gotoNextSignalMenuItem");
            this._gotoNextSignalMenuItem.Name = "_gotoNextSignalMenuItem";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Image = BraneRix.Viewer.Properties.Resources.stopPlay;
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            resources.ApplyResources(this.stopToolStripMenuItem, "stopToolStripMenuItem");
            // 
            // measureXYToolToolStripMenuItem
            // 
            this.measureXYToolToolStripMenuItem.Image = BraneRix.Viewer.Properties.Resources.Rulers_16_n_p;
            this.measureXYToolToolStripMenuItem.Name = "measureXYToolToolStripMenuItem";
            resources.ApplyResources(this.measureXYToolToolStripMenuItem, "measureXYToolToolStripMenuItem");
            // 
            // valueToolToolStripMenuItem
            // 
            this.valueToolToolStripMenuItem.Image = BraneRix.Viewer.Properties.Resources.Measure_16_n_p;
            this.valueToolToolStripMenuItem.Name = "valueToolToolStripMenuItem";
            resources.ApplyResources(this.valueToolToolStripMenuItem, "valueToolToolStripMenuItem");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // _reportsMenu
            // 
            this._reportsMenu.Name = "_reportsMenu";
            resources.ApplyResources(this._reportsMenu, "_reportsMenu");
            // 
            // dataExchangeToolStripMenuItem
            // 
            this.dataExchangeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkIncomingToolStripMenuItem,
            this.publishRecordingToolStripMenuItem});
            this.dataExchangeToolStripMenuItem.Name = "dataExchangeToolStripMenuItem";
            resources.ApplyResources(this.dataExchangeToolStripMenuItem, "dataExchangeToolStripMenuItem");
            // 
            // publishRecordingToolStripMenuItem
            // 
            this.publishRecordingToolStripMenuItem.Name = "publishRecordingToolStripMenuItem";
            resources.ApplyResources(this.publishRecordingToolStripMenuItem, "publishRecordingToolStripMenuItem");
            // 
            // checkIncomingToolStripMenuItem
            // 
            this.checkIncomingToolStripMenuItem.Name = "checkIncomingToolStripMenuItem";
            resources.ApplyResources(this.checkIncomingToolStripMenuItem, "checkIncomingToolStripMenuItem");
            // 
            // _toolsMenu
            // 
            this._toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._toolsPluginsMenuItemCommand,
            this._ancorMenuStrip,
            this.toolStripMenuItem13,
            this._toolsOptionsMenuItemCommand});
            this._toolsMenu.Name = "_toolsMenu";
            resources.ApplyResources(this._toolsMenu, "_toolsMenu");
            // 
            // _toolsPluginsMenuItemCommand
            // 
            this._toolsPluginsMenuItemCommand.Name = "_toolsPluginsMenuItemCommand";
            resources.ApplyResources(this._toolsPluginsMenuItemCommand, "_toolsPluginsMenuItemCommand");
            // 
            // _ancorMenuStrip
            // 
            this._ancorMenuStrip.Name = "_ancorMenuStrip";
            resources.ApplyResources(this._ancorMenuStrip, "_ancorMenuStrip");
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
            // 
            // _toolsOptionsMenuItemCommand
            // 
            this._toolsOptionsMenuItemCommand.Image = BraneRix.Viewer.Properties.Resources.Options;
            this._toolsOptionsMenuItemCommand.Name = "_toolsOptionsMenuItemCommand";
            resources.ApplyResources(this._toolsOptionsMenuItemCommand, "_toolsOptionsMenuItemCommand");
            // 
            // _helpMenu
            // 
            this._helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._dalbevikManualMenuItem,
            this._t3deviceHelpMenuItem,
            this._a1deviceHelpMenuItem,
            this._keyboardShorcutHelpMenuItem,
            this._viewPrintHookupCard,
            this._onlineTutorialsMenuItem,
            this._onlineHelpMenuItem,
            this._trainingVideosMenuItem,
            this._checkForUpdatesMenuItem,
            this.giveFeedbackToolStripMenuItem,
            this._externalHelpMenuItem,
            this.toolStripSeparator5,
            this._aboutApplicationMenuItem});
            this._helpMenu.Name = "_helpMenu";
            resources.ApplyResources(this._helpMenu, "_helpMenu");
            // 
            // _dalbevikManualMenuItem
            // 
            resources.ApplyResources(this._dalbevikManualMenuItem, "_helpMenuItem");
            this._dalbevikManualMenuItem.Image = BraneRix.Viewer.Properties.Resources.helpToolStripButton_Image;
            this._dalbevikManualMenuItem.Name = "_helpMenuItem";
            this._dalbevikManualMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            // 
            // _trainingVideosMenuItem
            // 
            resources.ApplyResources(this._trainingVideosMenuItem, "_trainingVideosMenuItem");
            this._trainingVideosMenuItem.Name = "_trainingVideosMenuItem";
            // 
            // giveFeedbackToolStripMenuItem
            // 
            this.giveFeedbackToolStripMenuItem.Image = BraneRix.Viewer.Properties.Resources.sendMail;
            this.giveFeedbackToolStripMenuItem.Name = "giveFeedbackToolStripMenuItem";
            resources.ApplyResources(this.giveFeedbackToolStripMenuItem, "giveFeedbackToolStripMenuItem");
            // 
            // _checkForUpdatesMenuItem
            // 
            this._checkForUpdatesMenuItem.Image = BraneRix.Viewer.Properties.Resources.Download_from_Web_16_n_p;
            this._checkForUpdatesMenuItem.Name = "_checkForUpdatesMenuItem";
            resources.ApplyResources(this._checkForUpdatesMenuItem, "_checkForUpdatesMenuItem");
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // _aboutApplicationMenuItem
            // 
            this._aboutApplicationMenuItem.Name = "_aboutApplicationMenuItem";
            resources.ApplyResources(this._aboutApplicationMenuItem, "_aboutApplicationMenuItem");
            this._aboutApplicationMenuItem.Click += new System.EventHandler(this._aboutApplicationMenuItem_Click);
            // 
            // _toolStrip
            // 
            this._toolStrip.ClickThrough = true;
            resources.ApplyResources(this._toolStrip, "_toolStrip");
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._navigateButton,
            this._closeRecordingButton,
            this._newToolStripButton,
            this._openToolStripButton,
            this._editRecordingPropertiesButton,
            this._notesEditorButton,
            this._attachementsButton,
            this._undoButton,
            this._inWindowLabel,
            this._timeStripCombo,
            this._fitAllButton,
            this._scaleAllSignalsButtonCommand,
            this._arrangeSignalsButton,
            this._layoutDropDownButton,
            _toggleTopPaneButton,
            _toggleBottomPaneButton,
            this._recordSignalsButton,
            this._startImpedanceCheckButton,
            this._playButton,
            this._playFastButton,
            this._playHalfPageButton,
            this._playWithSwipeButton,
            this._singleClickScoringButton,
            this._toggleSingleClickScoring,
            this.helpToolStripButton,
            this._findNextButton,
            this._findPreviousButton,
            _searchBarToolstripItem});
            this._toolStrip.ManagedFocus = false;
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Stretch = true;
            // 
            // _navigateButton
            // 
            resources.ApplyResources(this._navigateButton, "_navigateButton");
            this._navigateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._navigateButton.Name = "_navigateButton";
            // 
            // _layoutDropDownButton
            // 
            this._layoutDropDownButton.Image = BraneRix.Viewer.Properties.Resources.sheetlayout;
            this._layoutDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

            this._layoutDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{
                this._lockLayoutButton,
                this._autoArrangeButton,
                this._panesLayoutButton,this._splitSheetRightMenuItem,this._splitSheetTopMenuItem
            });
            this._workspaceLayoutDropDownButton.Image = BraneRix.Viewer.Properties.Resources.workspacelayout;
            // 
            // _addSheetToolbarItem
            // 
           this._addSheetToolbarItem.Image = ((System.Drawing.Image)(BraneRix.Viewer.Properties.Resources.AddDocument));
            resources.ApplyResources(this._addSheetToolbarItem, "_addSheetToolbarItem");
            this._addSheetToolbarItem.Name = "_addSheetToolbarItem";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // _newToolStripButton
            // 
            resources.ApplyResources(this._newToolStripButton, "_newToolStripButton");
            this._newToolStripButton.Name = "_newToolStripButton";
            this._newToolStripButton.Click += new System.EventHandler(this.OnToolbarNewClick);
            // 
            // _openToolStripButton
            // 
            this._openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this._openToolStripButton, "_openToolStripButton");
            this._openToolStripButton.Name = "_openToolStripButton";
            this._openToolStripButton.Click += new System.EventHandler(this._openToolStripButton_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // _editRecordingPropertiesButton
            // 
            this._editRecordingPropertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._editRecordingPropertiesButton.Image = BraneRix.Viewer.Properties.Resources.user;
            // 
            // _notesEditorButton
            // 
            this._notesEditorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._notesEditorButton.Image = BraneRix.Viewer.Properties.Resources.sticky_note__pencil;
            // 
            // _attachementsButton
            // 
            this._attachementsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            // 
            // _undoButton
            // 
            this._undoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._undoButton.Image = BraneRix.Viewer.Properties.Resources.Undo;
            resources.ApplyResources(this._undoButton, "_undoButton");
            this._undoButton.Name = "_undoButton";
            // 
            // _toggleTopPaneButton
            // 
            this._toggleTopPaneButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toggleTopPaneButton.Image = BraneRix.Viewer.Properties.Resources.dockTop;
            

            // 
            // _toggleBottomPaneButton
            // 
            this._toggleBottomPaneButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._toggleBottomPaneButton.Image = BraneRix.Viewer.Properties.Resources.DockBottom;

            //// 
            //// toolStripSeparator6
            //// 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // _inWindowLabel
            // 
            this._inWindowLabel.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this._inWindowLabel.Name = "_inWindowLabel";
            resources.ApplyResources(this._inWindowLabel, "_inWindowLabel");

            // 
            // _timeStripCombo
            // 
            this._timeStripCombo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._timeStripCombo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this._timeStripCombo, "_timeStripCombo");
            this._timeStripCombo.DropDownWidth = 50;
            this._timeStripCombo.Name = "_timeStripCombo";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // _lockLayoutButton
            // 
            this._lockLayoutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._lockLayoutButton.Image = BraneRix.Viewer.Properties.Resources.LockedLayout;

            resources.ApplyResources(this._lockLayoutButton, "_lockLayoutButton");
            
            this._lockLayoutButton.Name = "_lockLayoutButton";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // _arrangeSignalsButton
            // 
            resources.ApplyResources(this._arrangeSignalsButton, "_arrangeSignalsButton");
            this._arrangeSignalsButton.Name = "_arrangeSignalsButton";
            // 
            // _autoArrangeButton
            // 
            this._autoArrangeButton.Name = "_autoArrangeButton";
            resources.ApplyResources(this._autoArrangeButton, "_autoArrangeButton");
            // 
            // _fitAllButton
            // 
            this._fitAllButton.Image = BraneRix.Viewer.Properties.Resources.t2;
            resources.ApplyResources(this._fitAllButton, "_fitAllButton");
            this._fitAllButton.Name = "_fitAllButton";
            // 
            // _scaleAllSignalsButtonCommand
            // 
            resources.ApplyResources(this._scaleAllSignalsButtonCommand, "_scaleAllSignalsButtonCommand");
            this._scaleAllSignalsButtonCommand.Image = BraneRix.Viewer.Properties.Resources.ScaleToFit;
            this._scaleAllSignalsButtonCommand.Name = "_scaleAllSignalsButtonCommand";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // _findNextButton
            // 
            this._findNextButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._findNextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this._findNextButton, "_findNextButton");
            this._findNextButton.Image = BraneRix.Viewer.Properties.Resources.Search_Next_2_16_n_p;
            this._findNextButton.Name = "_findNextButton";
            this._findNextButton.Text = Viewer.Resources.Strings.FindNext;
            // 
            // _findPreviousButton
            // 
            this._findPreviousButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._findPreviousButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this._findPreviousButton, "_findPreviousButton");
            this._findPreviousButton.Image = BraneRix.Viewer.Properties.Resources.Search_Previous_2_16_n_p;
            this._findPreviousButton.Name = "_findPreviousButton";
            this._findPreviousButton.Text = Viewer.Resources.Strings.FindPrevious;
            // 
            // _searchBarToolstripItem
            //
            this._searchBarToolstripItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._searchBarToolstripItem.BackColor = System.Drawing.Color.Transparent;
            this._searchBarToolstripItem.Name = "SearchBox";
            resources.ApplyResources(this._searchBarToolstripItem, "_searchBarToolstripItem");

            this._recordSignalsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

            this._recordSignalsButton.Image = BraneRix.Viewer.Properties.Resources.control_record;
            resources.ApplyResources(this._recordSignalsButton, "_recordSignalsButton");
            this._recordSignalsButton.Name = "_recordSignalsButton";

            this._toggleSingleClickScoring.DisplayStyle = ToolStripItemDisplayStyle.Image;

            this._toggleSingleClickScoring.Image = BraneRix.Viewer.Properties.Resources.userClick;
            resources.ApplyResources(this._playFastButton, "_toggleSingleClickScoring");
            this._toggleSingleClickScoring.Name = "_toggleSingleClickScoring";
            // 
            // _playButton
            // 
            this._playButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._playButton.Image = BraneRix.Viewer.Properties.Resources.play_realtime;
            resources.ApplyResources(this._playButton, "_playButton");
            this._playButton.Name = "_playButton";
            // 
            // _playFastButton
            // 
            this._playFastButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._playFastButton.Image = BraneRix.Viewer.Properties.Resources.play_fast;
            resources.ApplyResources(this._playFastButton, "_playFastButton");
            this._playFastButton.Name = "_playFastButton";

            // 
            // _playWithSwipeButton
            // 
            this._playWithSwipeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._playWithSwipeButton.Image = BraneRix.Viewer.Properties.Resources.play_withSwipe;
            resources.ApplyResources(this._playWithSwipeButton, "_playWithSwipeButton");
            this._playButton.Name = "_playWithSwipeButton";

            // 
            // _playHalfPageButton
            // 
            this._playHalfPageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._playHalfPageButton.Image = BraneRix.Viewer.Properties.Resources.play_halfPage;
            resources.ApplyResources(this._playButton, "_playHalfPageButton");
            this._playButton.Name = "_playHalfPageButton";

            this._startImpedanceCheckButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._startImpedanceCheckButton.Image = BraneRix.Viewer.Properties.Resources.omega;
            resources.ApplyResources(this._startImpedanceCheckButton, "_verifyButton");
            this._startImpedanceCheckButton.Name = "_verifyButton";

            //
            // toolStripSeparator13
            
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = BraneRix.Viewer.Properties.Resources.helpToolStripButton_Image;
            resources.ApplyResources(this.helpToolStripButton, "helpToolStripButton");
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Alignment = ToolStripItemAlignment.Right;
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // _autoArrangeSignalsCommand
            // 
            this._autoArrangeSignalsCommand.Name = "_autoArrangeSignalsCommand";
            resources.ApplyResources(this._autoArrangeSignalsCommand, "_autoArrangeSignalsCommand");
            // 
            // _autoSaveTimer
            // 
            this._autoSaveTimer.Enabled = true;
            this._autoSaveTimer.Interval = 600000;
            this._autoSaveTimer.Tick += new System.EventHandler(this.OnAutoSaveWorkpad);
            // 
            // _newDeviceTimer
            // 
            this._newDeviceTimer.Interval = 2000;
            this._newDeviceTimer.Tick += new System.EventHandler(this._newDeviceTimer_Tick);
            // 
            // _viewPrintHookupCard
            // 
            this._viewPrintHookupCard.Name = "_viewPrintHookupCard";
            resources.ApplyResources(this._viewPrintHookupCard, "_viewPrintHookupCard");
           // 
            // _splitSheetTopMenuItem
            // 
            this._splitSheetTopMenuItem.Text = "Split Horizontally";
            //
            // _splitSheetRightMenuItem
            // 
            this._splitSheetRightMenuItem.Text = "Split Vertically";

            // 
            // WorkspaceWindow
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer1);
            this.MainMenuStrip = this._mainMenu;
            this.Name = "WorkspaceWindow";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this._statusStrip.ResumeLayout(false);
            this._statusStrip.PerformLayout();
            this._mainMenu.ResumeLayout(false);
            this._mainMenu.PerformLayout();
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Central tab area with one tab per sheet; it is created in CreateDockingContainers, not
        /// in InitializeComponent.
        /// </summary>
        private DockingContainer _dockingContainer;
        private TaskWindowContainer _bottomTaskWindowContainer;
        private TaskWindowContainer _rightTaskWindowContainer;
        private ToolStripContainer toolStripContainer1;
        private ToolStripMenuItem _fileMenu;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem _saveCommand;
        private ToolStripMenuItem _saveAsCommand;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _printCommand;
        private ToolStripMenuItem _pageSetupCommand;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem _exitCommand;
        private ToolStripMenuItem _editMenu;
        private ToolStripMenuItem _undoCommand;
        private ToolStripMenuItem _redoCommand;
        private ToolStripMenuItem _copyMenuCommand;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem _helpMenu;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem _aboutApplicationMenuItem;
        private ToolStripMenuItem _viewMenu;
        private BraneRix.UI.Forms.ToolStripEx _toolStrip;
        private ToolStripComboBox _timeStripCombo;
        private ToolStripDropDownButton _addSheetToolbarItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem _deleteCommand;
        private ToolStripMenuItem _manageSheetsCommand;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem _addToLibraryCommand;
        private ToolStripMenuItem _resetLibraryCommand;
        private ToolStripMenuItem _revertWorkspaceCommand;
        private ToolStripMenuItem _closeMenuCommand;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton _newToolStripButton;
        private ToolStripButton _closeRecordingButton;
        private ToolStripButton _openToolStripButton;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripLabel helpToolStripButton;
        private ToolStripButton _findNextButton;
        private ToolStripButton _findPreviousButton;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem _findInSheet;
        private ToolStripMenuItem _findNextToolstripItem;
        private ToolStripMenuItem _findPreviousToolstripItem;
        private ToolStripMenuItem _lockLayoutButton;
        private ToolStripButton _scaleAllSignalsButtonCommand;
        private ToolStripLabel _inWindowLabel;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripButton _arrangeSignalsButton;
        private ToolStripMenuItem _toolsMenu;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripMenuItem _scaleSignalsCommand;
        private ToolStripMenuItem _centerSignalsCommand;
        private ToolStripMenuItem _arrangeSignalsCommand;
        private ToolStripMenuItem _autoArrangeSignalsCommand;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem _increasePenDeflationToolStripMenuItem;
        private ToolStripMenuItem _decreasePenDeflationToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripButton _fitAllButton;
        private ToolStripMenuItem _reportsMenu;
        private ToolStripMenuItem _toolsOptionsMenuItemCommand;
        private ToolStripSeparator _ancorMenuStrip;
        private ToolStripSeparator toolStripMenuItem12;
        private ToolStripMenuItem _recordingPropertiesMenuItem;
        private ToolStripMenuItem _attachmentsMenuItem;
        private ToolStripMenuItem _newWorkspaceCommand;
        private ToolStripMenuItem _openRecordingMenuCommand;
        private ToolStripMenuItem _dalbevikManualMenuItem;
        private ToolStripMenuItem _onlineTutorialsMenuItem;
        private ToolStripMenuItem _onlineHelpMenuItem;
        private ToolStripMenuItem _externalHelpMenuItem;
        private ToolStripMenuItem _t3deviceHelpMenuItem;
        private ToolStripMenuItem _a1deviceHelpMenuItem;
        private ToolStripMenuItem _keyboardShorcutHelpMenuItem;
        private ToolStripMenuItem _trainingVideosMenuItem;
        private ToolStripMenuItem _exportSheetCommand;
        private ToolStripMenuItem _exportRecordingCommand;
        private ToolStripMenuItem _importMainMenuitem;
        private ToolStripMenuItem _importVideoCommandMenuitem;
        private ToolStripMenuItem _importEventsCommandMenuitem;
        private ToolStripMenuItem _importRecordingCommandMenuitem;
        private ToolStripMenuItem _removeSignalMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem measureXYToolToolStripMenuItem;
        private ToolStripMenuItem valueToolToolStripMenuItem;
        private ToolStripMenuItem stopToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem _newSheetMenu;
        private ToolStripMenuItem emptyToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripSeparator toolStripMenuItem11;
        private BraneRix.UI.Forms.Controls.ToolStripSearchBox _searchBarToolstripItem;
        private ToolStripMenuItem _autoArrangeButton;
        private ToolStripMenuItem _toolsPluginsMenuItemCommand;
        private ToolStripMenuItem _saveWorkspaceMenuItem;
        /// <summary>
        /// Created in the components container; each tick calls OnAutoSaveWorkpad.
        /// </summary>
        private System.Windows.Forms.Timer _autoSaveTimer;
        private ToolStripSeparator toolStripMenuItem13;
        private ToolStripMenuItem _checkForUpdatesMenuItem;
        private ToolStripMenuItem _keyboardmapperMenuCommand;
        private ToolStripMenuItem _createTemplateFromSheetMenuCommand;
        private ToolStripSeparator toolStripMenuItem15;
        private ToolStripMenuItem _editMarkerTypesAndGroupsMenuCommand;
        private ToolStripMenuItem _editSignaltypesAndGroupsMenuItem;
        private ToolStripMenuItem _editSignalMarkerMappingMenuCommand;
        private StatusStrip _statusStrip;
        private ToolStripStatusLabel _signalStartStatusItem;
        private ToolStripStatusLabel _signalSpanStatusItem;
        private ToolStripStatusLabel _signalStatusItem;
        private ToolStripStatusLabel _editTagsStatusItem;
        private ToolStripMenuItem _closeRecordingMenuItem;
        private ToolStripMenuItem giveFeedbackToolStripMenuItem;
        private ToolStripStatusLabel _statusLabel;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton _playFastButton;
        private ToolStripButton _recordSignalsButton;
        private ToolStripButton _startImpedanceCheckButton;
        private ToolStripButton _toggleSingleClickScoring;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSeparator toolStripSeparator12;
        private BraneRix.Viewer.Controls.PeriodDropdownButton _recordingPeriodDropdownButton;
        /// <summary>
        /// Defers device volume events. Its Tag carries the event args waiting to be raised.
        /// </summary>
        private System.Windows.Forms.Timer _newDeviceTimer;
        private ToolStripSeparator _dateStatusSeperator;
        private ToolStripSeparator _tagsStatusSeperator;
        private ToolStripSeparator _wholeStudyStatusSepator;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem _moveSignalUpMenuItem;
        private ToolStripMenuItem _moveSignalDownMenuItem;
        private ToolStripMenuItem _fitAllScaleAllMenuItem;
        private ToolStripMenuItem _gotoPreviousSignalMenuItem;
        private ToolStripMenuItem _gotoNextSignalMenuItem;
        private ToolStripMenuItem _scaleSignalCommand;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton _undoButton;
        private ToolStripButton _redoButton;
        private ToolStripButton _toggleTopPaneButton;
        private ToolStripButton _toggleBottomPaneButton;
        private ToolStripButton _editRecordingPropertiesButton;
        private ToolStripButton _notesEditorButton;
        private ToolStripButton _attachementsButton;
        private NavigateButton _navigateButton;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripButton _playButton;
        private ToolStripButton _playWithSwipeButton;
        private ToolStripButton _playHalfPageButton;
        private ToolStripMenuItem createVirtualRecordingToolStripMenuItem;
        private AppMenu _mainMenu;
        private ToolStripMenuItem dataExchangeToolStripMenuItem;
        private ToolStripMenuItem checkIncomingToolStripMenuItem;
        private ToolStripMenuItem publishRecordingToolStripMenuItem;
        private ToolStripMenuItem _viewPrintHookupCard;
        private ToolStripDropDownButton _layoutDropDownButton;
        private ToolStripDropDownButton _workspaceLayoutDropDownButton;
        private ToolStripDropDownButton _singleClickScoringButton;
        private ToolStripMenuItem _splitSheetRightMenuItem;
        private ToolStripMenuItem _splitSheetTopMenuItem;

        #endregion

        /// <summary>
        /// Exposes the form's Invoke and BeginInvoke through IDispatcher, so workspace code can run
        /// delegates on this window's thread.
        /// </summary>
        object IDispatcher.Invoke(Delegate c)
        {
            return base.Invoke(c);
        }

        IAsyncResult IDispatcher.BeginInvoke(Delegate c)
        {
            return base.BeginInvoke(c);
        }
        #region Autosave
        void OnAutoSaveWorkpad(object sender, EventArgs e)
        {

            // Autosaves only while a recording is loaded.
            if (_workspace != null && _workspace.IsLoaded)
            {
                _workspace.AutoSave();
            }
        }
        #endregion
        #region recording browser
        public void AddDirectoryToLibrary(string dir)
        {
            // Adds a folder to the library by running an AddToLibraryCommand against this window's
            // workspace.
            var cmd = new AddToLibraryCommand(dir);
            cmd.Run(_workspace);
        }
        #endregion
        #region ILoadLogger Members
        public void LogAction(string action)
        {
            try
            {
                // Load messages from any thread are posted to the UI thread and handed to each
                // sheet control that is itself a load logger. Errors are swallowed, so a logging
                // failure does not stop a load.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string>(LogAction), action);
                    return;
                }

                foreach (DockingTab tab in _dockingContainer.TabManager.Tabs)
                {
                    ISheet sheet = tab.Sheet;
                    if (sheet != null && sheet.Control is ILoadLogger)
                    {
                        ((ILoadLogger)sheet.Control).LogAction(action);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
        #region IDeviceMonitor Members

        System.Windows.Forms.Form IAppService.MainForm
        {
            get
            {
                // IAppService hands out this window as the main form.
                return this;
            }
        }


        #endregion
        #region IAppService Members
        public void ConnectionLost()
        {
            // On a lost connection, recording is stopped and restarted on the same device through
            // the workspace's device UI handler, on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ConnectionLost));
                return;
            }
            IDeviceUIHandler deviceUIHandler = ((IServiceProvider)Workspace).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            deviceUIHandler.StopRecording( Workspace, Workspace.CurrentDevice, true );
            deviceUIHandler.StartRecording( Workspace, Workspace.CurrentDevice, true );
        }

        public void RecordingStopped(string message)
        {
            // Stops recording and then shows the user the given message, on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(RecordingStopped), message);
                return;
            }
            IDeviceUIHandler deviceUIHandler = ((IServiceProvider)Workspace).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            deviceUIHandler.StopRecording( Workspace, Workspace.CurrentDevice, true );
            System.Windows.Forms.MessageBox.Show( this, message, 
                BraneRix.Viewer.Properties.Resources.RecordingStopped, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public bool AskUserIfHeWantsToCloseOnlineRecording()
        {
            // With NeverAskUser set, the answer is yes without a dialog. Otherwise the close goes
            // ahead only when the close button is chosen; Cancel or a dismissed dialog returns
            // false.
            if (_workspace.NeverAskUser == false)
            {
                TaskButton saveTaskButton = new TaskButton(BraneRix.Viewer.Properties.Resources.MenuFileCloseIcon,
                    BraneRix.Viewer.Resources.Strings.CloseTheRecording,
                   BraneRix.Viewer.Resources.Strings.ClosingTheRecordingWhileDownloadingActionText);

                TaskButton cancelTaskButton = TaskButton.Cancel;
                TaskButton result = TaskDialog.Show(this,
                   BraneRix.Viewer.Properties.Resources.WarningIcon.ImageToIcon(),
                   BraneRix.Viewer.Resources.Strings.CloseTheRecording,
                   null,
                   BraneRix.Viewer.Resources.Strings.CloseRecordingWhileDownloadingDialogActionText,

                   new TaskButton[]
                   {
                        saveTaskButton,
                        cancelTaskButton
                   },

                   cancelTaskButton,
                   cancelTaskButton);

                if (result == cancelTaskButton || result == null)
                {
                    return false;
                }
            }
            return true;
        }

        public bool AskUserIfHeWantsToCloseAndSaveWorkspace()
        {
            // Save returns true. Close without saving needs a second confirmation: yes reverts the
            // recording, closing it without saving and installing a new workspace, and returns
            // true, while no returns false. Cancel or a dismissed dialog returns false.
            TaskButton saveTaskButton = new TaskButton(BraneRix.Viewer.Properties.Resources.saveImage,
                BraneRix.Viewer.Resources.Strings.CloseAndSaveTitle,
                BraneRix.Viewer.Resources.Strings.CloseAndSavingActionText);

            TaskButton exitWithoutSaveTaskButton = new TaskButton(BraneRix.Viewer.Properties.Resources.SaveExclamation,
                Viewer.Resources.Strings.CloseWithoutSavingTitle,
                BraneRix.Viewer.Resources.Strings.CloseWitthoutSavingActionText);

            TaskButton cancelTaskButton = TaskButton.Cancel;

            TaskButton result = TaskDialog.Show(this,
                BraneRix.Viewer.Properties.Resources.WarningIcon.ImageToIcon(),
                Resources.Strings.ClosingTheWorkspaceDialogTitle,
                null,
                Resources.Strings.ClosingWorkspaceDialogActionText,
                new TaskButton[]
                {
                    saveTaskButton, 
                    exitWithoutSaveTaskButton, 
                    cancelTaskButton
                },
                cancelTaskButton,
                cancelTaskButton);

            if (result == saveTaskButton)
            {
                return true;
            }

            else if (result == exitWithoutSaveTaskButton)
            {
                if (MessageBox.Show(this, CommonStrings.Strings.ExitWithoutSavingAndLoseAllChanges,
                    CommonStrings.Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
                else
                {
                    RevertRecording();
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public bool CloseRecording()
        {
            return CloseRecording(false);
        }

        public bool CloseRecordingAndCreateNew()
        {
            return CloseRecording(true);
        }

        bool CloseRecording(bool createNew)
        {


            // A loaded workspace that is not already closing can veto the close, and so can any
            // dirty savable sheet that refuses to close.
            if (_workspace != null && _workspace.IsLoaded && !_workspace.IsClosing &&
                !_workspace.CanClose())
            {
                return false;
            }

            if (!CloseStatisSheets(false))
            {
                return false;
            }
            bool canClose = true;
            bool closeAndSave = true;

            if (canClose)
            {
                if (_workspace != null && _workspace.IsLoaded)
                {
                    // Recording info changes stop updating the title before the recording goes
                    // away.
                    _workspace.Recording.Info.InfoChanged -= new EventHandler(OnRecordingInfoChanged);
                }
                
                InternalCloseRecording(createNew, closeAndSave);
                
                // Without createNew the window closes with no workspace. With createNew, the
                // replacement workspace's sheets get tabs below.
                if (!createNew)
                {
                    _workspace = null;
                    Close();
                }
                if (_workspace != null && _workspace.Sheets.Count > 0)
                {
                    foreach (ISheet sheet in _workspace.Sheets)
                    {
                        AddDocument(sheet, true);
                    }
                }

            }
            return true;
        }

        public void RevertRecording()
        {
            // Both flags are set around the close, so InternalCloseRecording shows the revert text
            // and clears autosave instead of saving.
            _isReverting = true;
            ((Workspace)_workspace).IsReverting = true;
            this.CloseRecordingAndCreateNew();
            ((Workspace)_workspace).IsReverting = false;
            _isReverting = false;
        }

        
        public override bool OnDeviceVolumeChanged(string volume, bool added)
        {

            // Defers the volume event to a timer tick with a 1 ms interval, so it is raised from
            // the UI message loop. A second change before the tick replaces the first one in Tag.
            // The method returns false in every case.
            if (_workspace != null)
            {
                DeviceVolumeEventArgs args = new DeviceVolumeEventArgs(added ? DeviceAction.PlugIn : DeviceAction.Remove, volume);
                _newDeviceTimer.Tag = args;
                _newDeviceTimer.Interval = 1;
                _newDeviceTimer.Start();
            }

            return false;
        }
       
 
        private void _newDeviceTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: raises the stored event through the application and then clears Tag.
            _newDeviceTimer.Stop();
            DeviceVolumeEventArgs devArgs = _newDeviceTimer.Tag as DeviceVolumeEventArgs;
            if (devArgs != null)
            {
                ((BraneRix.UI.Core.Application)_workspace.Application).RaiseDeviceVolumeEvent(devArgs);
            }
            _newDeviceTimer.Tag = null;
        }


        void SetDownloadStatusDone()
        {
            // Posted when a download completes; marks the device idle.
            _workspace.DeviceStatus = DeviceStatus.Idle;
        }

        void UpdateWindowTitle()
        {
            try
            {
                bool readonlyNTF = false;

                
                
                string title = string.Empty;

                // The subject's full name is used, else its ID, else an untitled string, followed
                // by the recording's start date unless the workspace is closing. With no loaded
                // recording the title part stays empty.
                if (_workspace != null && _workspace.IsLoaded)
                {
                    readonlyNTF = _workspace.IsReadOnly;
                    title = _workspace.Recording.Info.SubjectInfo.FullName;
                    if (title.Length == 0)
                    {
                        title = _workspace.Recording.Info.SubjectInfo.ID;
                    }
                    if (title.Length == 0)
                    {
                        title = Resources.Strings.Untitled;
                    }

                    if(!_workspace.IsClosing)
                        title += " (" + _workspace.Recording.StartTime.ToLongDateString() + ") ";
                }

                if (title.Length > 0)
                {
                    title += " - ";
                }

                string downloadStatus;

                // During a download, the title shows audio or data progress in place of the
                // application name: a progress of 0.4567 shows as 45.7 followed by the percent
                // unit. With neither flag set, only the title part remains.
                if (_currentProgress != null && _workspace.IsLoaded)
                {
                    downloadStatus = string.Empty;
                    if ((_currentProgress.DownloadMessage & DownloadMessages.Audio) == DownloadMessages.Audio)
                    {
                        downloadStatus = string.Concat(Resources.Strings.DownloadingAudio, " ", Math.Round(_currentProgress.Progress * 100, 1), CommonStrings.Strings.Unit_Percent);
                    }
                    else if ((_currentProgress.DownloadMessage & DownloadMessages.Data) == DownloadMessages.Data)
                    {
                        downloadStatus = string.Concat(Resources.Strings.DownloadingData, " ", Math.Round(_currentProgress.Progress * 100, 1), CommonStrings.Strings.Unit_Percent);
                    }
                    Text = title + downloadStatus;
                }
                else
                {
                    // Otherwise the application name follows, with read-only and admin markers
                    // when they apply. An error leaves the previous text.
                    if (readonlyNTF)
                    {
                        Text = title + Constants.SupplierInfo.ApplicationNameWithVersion + " (" + Resources.Strings.ReadOnly + ")";
                    }
                    else
                    {
                        Text = title + Constants.SupplierInfo.ApplicationNameWithVersion;
                    }
                    if (Constants.Settings.AdminMode)
                    {
                        Text += " (" + CommonStrings.Strings.AdminMode + ")";
                    }
                }
            }
            catch { }
        }

        #endregion
        #region IMenuManager Members
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only Ctrl+T reaches the template loop. Every sheet template whose shortcut is Ctrl+T
            // creates and adds a sheet, so two such templates add two sheets. The key is still
            // passed on to the base handling.
            if (keyData == (Keys.T | Keys.Control) && _workspace != null && _workspace.IsLoaded)
            {
                foreach (ISheetTemplate template in this._application.Templates.SheetTemplates)
                {
                    if (template.ShortcutKeys == keyData)
                    {
                        ISheet sheet = template.CreateSheet(this._workspace);
                        if (sheet != null)
                        {
                            sheet.Name = template.Name;
                            sheet.CreateTemplate = template;
                            _workspace.Sheets.Add(sheet, true);
                        }
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Playback keys apply only while a loaded, visible playback sheet is active. Escape
            // idles either the shared synchronized playback or only this sheet, and still goes to
            // the base handler. Space toggles pause only while the sheet's control has focus, and
            // it is consumed.
            if (_workspace.IsLoaded == true
                        && _workspace.ActiveSheet != null
                        && _workspace.ActiveSheet.IsVisible
                        && _workspace.ActiveSheet is IPlaybackSheet)
            {
                IPlaybackSheet sheet = _workspace.ActiveSheet as IPlaybackSheet;
                if (sheet != null)
                {
                    if (keyData == (Keys.Escape))
                    {
                        if (sheet.IsTimeSynched)
                        {
                            _workspace.ActiveSheet.Workspace.SynchedPlaybackMode = PlayBackMode.Idle;
                        }
                        else
                        {
                            sheet.PlayBackMode = PlayBackMode.Idle;
                        }
                    }
                    if (keyData == Keys.Space && _workspace.ActiveSheet != null && _workspace.ActiveSheet.Control != null && _workspace.ActiveSheet.Control.ContainsFocus)
                    {
                        sheet.TogglePlaybackPause();
                        return true;
                    }
                }
            }

            return base.ProcessDialogKey(keyData);
        }

        #region IPlaybackTimerService Members

        public int PlaybackInterval
        {
            get { return this._scrollTimerInterval; }

            set
            {
                // On a single-processor machine the stored interval is doubled plus 10 ms, so 30
                // becomes 70. The value is used by the next StartPlaybackTimer.
                if (Environment.ProcessorCount > 1)
                    this._scrollTimerInterval = value;
                else
                    this._scrollTimerInterval = (value * 2) + 10;
            }
        }

        public void StopPlaybackTimer()
        {
            // The scroll timer and audio are torn down only when no playback sheet is still
            // playing; otherwise the call does nothing. Calls from other threads are posted to the
            // UI thread.
            if (_scrollTimer != null)
            {

                if (InvokeRequired)
                {
                    BeginInvoke(new Action(StopPlaybackTimer));
                    return;
                }

                bool areThereStillPlaybackSheetToStop = false;

                foreach(ISheet sheet in _workspace.Sheets)
                {
                    IPlaybackSheet playBackSheet = sheet as IPlaybackSheet;
                    if(playBackSheet != null && playBackSheet.PlayBackMode != PlayBackMode.Idle)
                    {
                        areThereStillPlaybackSheetToStop = true;
                        break;
                    }
                }

                if(areThereStillPlaybackSheetToStop == false)
                {

                _scrollTimer.Tick -= new EventHandler(OnScrollTimerTick);
                _scrollTimer.Stop();
                _scrollTimer.Dispose();
                _scrollTimer = null;
                if(_scrollingDiffStopwatch != null)
                {
                    _scrollingDiffStopwatch.Stop();
                    _scrollingDiffStopwatch = null;
                }

                    if (_soundPlayer != null)
                    {
                        _soundPlayer.Dispose();
                        _soundPlayer = null;
                    }
                }
            }

        }

        void OnScrollTimerTick(object sender, EventArgs args)
        {
            // The first tick starts a stopwatch and scrolls by zero. Each later tick scrolls by
            // the real time since the previous tick: 95 ms elapsed after a previous 60 ms gives 35
            // ms, so scrolling keeps pace even when ticks arrive late.
            TimeSpan timeDiff = TimeSpan.Zero;
            if (_scrollingDiffStopwatch == null)
            {
                _scrollingDiffStopwatch = new Stopwatch();
                _scrollingDiffStopwatch.Start();
                _workspace.UpdatePlaybackScrolling(TimeSpan.Zero);

            }
            else
            {
                timeDiff = _scrollingDiffStopwatch.Elapsed;
                TimeSpan scrollingTimeDiff = timeDiff - _lastScrollTime;
                
                _workspace.UpdatePlaybackScrolling(scrollingTimeDiff);
            }

            _lastScrollTime = timeDiff;
        }

        public bool MoveRecordings(List<ComponentModel.RecordingEntry> recordings, DataLocation location)
        {
            // Puts the indexer into update mode and shows a modal progress dialog that moves the
            // recordings; true means the dialog ended with OK.
            this._application.RecordingIndexer.BeginUpdate();
            Form dialog = new ArchiveMoveProgressDialog(this.Workspace.Application, recordings.ToArray(), location, false, true, false, false, "[folder]", string.Empty);
            return dialog.ShowDialog() == DialogResult.OK;
        }

        public bool AskUserWeatherToMoveRecordingsToLocation(StudyLibrarySet location)
        {
            // Asks whether to move recordings to the chosen library location; only the move button
            // returns true.
            TaskButton moveSignalsTaskButton = new TaskButton(BraneRix.Viewer.Properties.Resources.folder_import,
                CommonStrings.Strings.YesMoveRecordingsToThisLocation,
                CommonStrings.Strings.MoveTheRecordingsBeweenLocations);

            TaskButton doNothingButton = TaskButton.Cancel;
            doNothingButton.ExplanationText = CommonStrings.Strings.NoDontMoveTheRecordingsBetweenLocations;

            TaskButton moveTheRecordingsQuestion = TaskDialog.Show(this,
                null,
                CommonStrings.Strings.MoveTheRecordingsQuestion,
                null,
                CommonStrings.Strings.AreYouSureYouWantToMoveToThisnLocations,

                new TaskButton[]
                {
                     moveSignalsTaskButton,
                     doNothingButton
                },

                doNothingButton,
                doNothingButton);

            if(moveTheRecordingsQuestion == doNothingButton || moveTheRecordingsQuestion == null)
                return false;

            return true;
        }

        public void StartPlaybackTimer(IPlaybackSheet sheet)
        {
            // Replaces any running scroll timer with a new one at the current PlaybackInterval.
            // Audio starts at the sync time only when no player exists and the device is not
            // recording live.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<IPlaybackSheet>( StartPlaybackTimer ), sheet );
                return;
            }

            if (_scrollTimer != null)
            {
                _scrollTimer.Tick -= new EventHandler(OnScrollTimerTick);
                _scrollTimer.Stop();
                _scrollTimer.Dispose();
                _scrollTimer = null;

            }

            _scrollTimer = new System.Windows.Forms.Timer() { Interval = this._scrollTimerInterval, };

            _scrollTimer.Start();
            _scrollTimer.Tick += new EventHandler(OnScrollTimerTick);

            if (_soundPlayer == null && (_workspace.CurrentDevice == null || !_workspace.CurrentDevice.IsRecording()))
            {
                _soundPlayer = new SoundPlayer(_workspace.Recording.Signals);
                _soundPlayer.Start(_workspace.SyncTime);
            }
        }

        #endregion

        #endregion
        #region Update new data timer
        public void StartUpdateDataTimer() 
        {
            // Starts the new-data timer, using the active playback sheet's interval or 300 ms
            // otherwise, and a 1 s timer that refreshes the status bar's recording time.
            if ( _updateDataInfoTimer == null ) 
            {
                _updateNewDataTimer = new System.Windows.Forms.Timer();

                if (_workspace.ActiveSheet is IPlaybackSheet)
                {
                    this._updateNewDataTimer.Interval = ((IPlaybackSheet)this._workspace.ActiveSheet).NewDataTimerInterval;
                }
                else
                {
                    this._updateNewDataTimer.Interval = 300;
                }

                _updateNewDataTimer.Tick += new EventHandler(OnUpdateNewDataTimerTick);
                _updateNewDataTimer.Enabled = true;
            }
            
            if( _updateDataInfoTimer == null ) 
            {
                _updateDataInfoTimer = new System.Windows.Forms.Timer(); 
                _updateDataInfoTimer.Interval = 1000; 
                _updateDataInfoTimer.Tick += new EventHandler(OnUpdateDataInfoTimerTick); 
                _updateDataInfoTimer.Enabled = true; 
            }
        }

        public void StopUpdateDataTimer() 
        {
            // Unhooks and disposes both timers; stopping the new-data timer also tries to stop
            // playback.
            if (_updateNewDataTimer != null)
            {
                _updateNewDataTimer.Tick -= new EventHandler(OnUpdateNewDataTimerTick);
                _updateNewDataTimer.Enabled = false;
                _updateNewDataTimer.Dispose();
                _updateNewDataTimer = null;
                StopPlaybackTimer();
            }
            
            if (_updateDataInfoTimer != null) 
            {
                _updateDataInfoTimer.Tick -= new EventHandler(OnUpdateDataInfoTimerTick); 
                _updateDataInfoTimer.Enabled = false; 
                _updateDataInfoTimer.Dispose(); 
                _updateDataInfoTimer = null;
            } 
        }

        public bool AskUserIfWantsToDeleteRecordingsFromDisk()
        {
            // True only when the user answers Yes.
            return MessageBox.Show(this, CommonStrings.Strings.AreYouSureYouWantToDeleteRecordings, CommonStrings.Strings.DeleteRecordingsQuestion,
                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        #endregion
        #region IRecordingBrowser Members

        public IRecordingIndexer Indexer
        {
            // Gives the recording browser the application's shared recording indexer.
            get { return this._application.RecordingIndexer; }
        }

        #endregion
        #region online stuff
        private void UpdateSheetsWithNewData(bool allSheets)
        {
            // With allSheets every playback sheet refreshes; otherwise only the visible ones do.
            if (_workspace != null)
            {
                foreach (ISheet sheet in _workspace.Sheets)
                {
                    IPlaybackSheet ps = sheet as IPlaybackSheet;
                    if (allSheets || sheet.IsVisible)
                    {
                        if( ps != null )
                            ps.UpdateWithNewData();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Exposes the scoring drop-down button built in InitializeComponent.
        /// </summary>
        public ToolStripDropDownButton SingleClickScoringButton 
        { get { return _singleClickScoringButton; } }

        /// <summary>
        /// Professional renderer with border drawing left empty; the status strip uses it, so the
        /// strip is drawn without an outline.
        /// </summary>
        public class ToolstripRenderer : ToolStripProfessionalRenderer
        {
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
            }
        }

        private enum CloseAction
        {
            DontClose = 0,
            CloseAndSave = 1,
            CloseWithoutSaving = 2,
        }
    }
}
