using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BraneRix.Statistics;
using BraneRix.Statistics.Periods;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.ComponentModel.UI;
using Lorvitor.DataManagement;
using Lorvitor.DataManagementFW;
using Analysis = BraneRix.AnalysisEngine.Analysis;
using PeriodInfo = Lorvitor.ComponentModel.PeriodInfo;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// The workspace of one recording: its sheets, undo history, commands, statistics, periods and
    /// services. A recording is opened through the program's loader (LoadManager over the scan result) and its
    /// own data wrapper (scorings writer, workspace properties); a window that registered an IAppService does the load
    /// itself and hands the recording back through EndLoad.
    /// </summary>
    public class Workspace : IWorkspace
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(Workspace));

        readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();
        readonly PeriodInfo _activePeriod = new PeriodInfo();
        readonly Sheets _sheets;
        ISheet _activeSheet;
        ISignalSheet _activeSignalSheet;
        IRecordingDataWrapper _dataWrapper;
        Analysis _analysis;
        ICustomDerivedSignalsManager _customDerivedSignals;
        IInterpreter _interpreter;
        TimeSpan _epochSize = TimeSpan.FromSeconds(30);
        IDevice _currentDevice;
        DeviceStatus _deviceStatus;
        DownloadDeviceInformation _selectedDownloadDeviceInfo;
        long _markerChangeId;

        public Workspace(bool isAutomatic, IApplication application)
        {
            IsAutomatic = isAutomatic;
            Application = application;
            _sheets = new Sheets(this);
            _sheets.SheetRemoved += OnSheetRemoved;
            ActionManager = new ActionManager(this);
            CommandManager = new CommandManager(this);
            TaskWindows = new TaskWindows();
            ToolViews = new ToolViews();
            Statistics = new StatisticsManager(_activePeriod);
            Periods = new PeriodsManager(_activePeriod);
            OpenStatus = OpenStatus.NotOpen;
        }

        #region Events

        public event EventHandler<SheetChangedArgs> ActiveSheetChanged;
        public event EventHandler ActiveSheetChangedBegin;
        public event EventHandler ActiveSheetChangedEnd;
        public event EventHandler LoadingStarted;
        public event EventHandler<RecordingArgs> LoadingFinished;
        public event EventHandler<CancelEventArgs> CanOpenRecording;
        public event EventHandler WorkflowSet;
        private BraneRix.ComponentModel.IWorkflowRunner _workflowInstance;
        public BraneRix.ComponentModel.IWorkflowRunner WorkflowInstance
        {
            get => _workflowInstance;
            set { _workflowInstance = value; WorkflowSet?.Invoke(this, EventArgs.Empty); }
        }
        private BraneRix.ComponentModel.CoveredIntervals _coveredIntervals;
        // the older workspace's review coverage: over the open recording's span (a new one for another recording)
        public BraneRix.ComponentModel.ICoveredIntervals CoveredIntervals
        {
            get
            {
                if (_coveredIntervals == null || Recording != null && _coveredIntervals.RecordingStart != Recording.StartTime)
                    _coveredIntervals = Recording == null ? new BraneRix.ComponentModel.CoveredIntervals()
                        : new BraneRix.ComponentModel.CoveredIntervals(Recording.StartTime, Recording.StopTime);
                return _coveredIntervals;
            }
        }
        public event EventHandler<WorkspaceArgs> Closing;
        public event EventHandler<WorkspaceArgs> TryingToClose;
        public event EventHandler ConnectToUI;
        public event EventHandler SignalSheetModelLoadingStarted;
        public event EventHandler EpochSizeChanged;
        public event EventHandler<DeviceEventArgs> CurrentDeviceChanged;
        public event EventHandler<DeviceInformationEventArgs> DeviceSelected;
        public event EventHandler SynchTimeChanged;
        public event EventHandler OnlineStatusChanged;
        public event EventHandler<OnlineStatusChangeEventArgs> RecordingStatusChanged;
        public event EventHandler NewLayoutApplied;
        public event EventHandler DeviceStatusChanged;
        public event EventHandler RoomsChanged;
        public event EventHandler<SignalsArgs> NewSignalsAddedToRecording;
        public event EventHandler<DownloadEventArgs> DeviceDownloadStatusChanged;
        public event EventHandler<DiskSpaceWarningEventArgs> OnlineRecordingDiskspaceLow;
        public event EventHandler LayoutSuspended;
        public event EventHandler LayoutResumed;

        #endregion

        #region Opening and closing

        /// <summary>
        /// The path is scanned by the application; the first result is opened.
        /// </summary>
        public async Task<bool> Open(string recordingPath)
        {
            var result = Application.Scan(recordingPath).FirstOrDefault();
            return result != null && await Open(result);
        }

        public async Task Open(RecordingEntry entry, Action<IWorkspace> onRecordingOpenedDelegate = null)
        {
            var result = Application.Scan(entry.Path).FirstOrDefault();
            if (result != null)
                await Open(result, onRecordingOpenedDelegate);
        }

        /// <summary>
        /// Opens the recording's data (scorings writer, workspace properties), then loads it: through the window's
        /// IAppService when one is registered (it calls EndLoad), else here through LoadManager. False when the
        /// load fails; OpenStatus then says Failed.
        /// </summary>
        public async Task<bool> Open(IScanResult result, Action<IWorkspace> onRecordingOpenedDelegate = null)
        {
            if (result == null || IsLoaded)
                return false;

            // a cloud recording's signal download, once its setup has started it, is shown while the load waits for it
            var cloud = result as Lorvitor.ComponentModel.Cloud.ICloudConnectedScanResult;
            LoadingStarted?.Invoke(this, cloud != null && await cloud.IsSetupComplete
                ? new Lorvitor.ComponentModel.Cloud.DownloadSignalsProgressBarArgs(result.Info?.SubjectInfo?.ID, cloud.SignalDownloadTask, cloud.SignalDownloadProgress as Progress<double>)
                : EventArgs.Empty);
            try
            {
                if (result.HasALocalDatabase)
                    _dataWrapper = Application.CreateLocalRecordingDataWrapper(result.StoragePath);
                // its data (scorings, layout, notes) goes to the server; a failed download leaves no signals, and the load fails
                if (cloud != null)
                {
                    await cloud.IsDataReady;
                    _dataWrapper = cloud.CreateDataWrapper();
                }
                if (LoadLogger != null)
                    result.LoadLogger = LoadLogger;

                if (GetService(typeof(IAppService)) is IAppService appService)
                {
                    await appService.LoadRecording(this, result, onRecordingOpenedDelegate);
                    return IsLoaded;
                }

                var loadManager = new LoadManager(result, Properties, Application.DefaultWritableFileFormat, Application.Plugins, true)
                {
                    RecordingPeriodIsDefinedBySignalsOnly = Application.Settings != null && Application.Settings.RecordingPeriodIsDefinedBySignalsOnly
                };
                await loadManager.Load(CancellationToken.None);
                loadManager.Validate();
                await EndLoad(loadManager.Recording);
            }
            catch (LicenseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.Error("Failed loading recording", ex);
                OpenStatus = OpenStatus.Failed;
                _dataWrapper?.Dispose();
                _dataWrapper = null;
                return false;
            }

            onRecordingOpenedDelegate?.Invoke(this);
            return true;
        }

        /// <summary>
        /// An already-opened recording; the named perspective (a Guid string, may be null) is applied after it.
        /// </summary>
        public async Task<bool> Open(IRecording recording, string activePerspectiveID)
        {
            if (recording == null || IsLoaded)
                return false;

            LoadingStarted?.Invoke(this, EventArgs.Empty);
            if (recording.HasALocalDatabase)
                _dataWrapper = Application.CreateLocalRecordingDataWrapper(recording.Storage.StoragePath);
            await EndLoad(recording);
            if (Guid.TryParse(activePerspectiveID, out var id))
                SetWorkspacePerspective(id, true);
            return true;
        }

        public Task<bool> Open()
        {
            return Task.FromResult(IsLoaded);
        }

        /// <summary>
        /// Takes in a loaded recording: a local one's saved scorings are loaded, statistics, periods and analysis are
        /// bound to it, a cloud one's bookmark manager is initialized, the library is told of it (unless AddToLibrary is
        /// off), the workspace saved with it is restored, and LoadingFinished is raised, then ConnectToUI.
        /// </summary>
        public async Task EndLoad(IRecording recording)
        {
            // a local recording's scorings, saved to its own database (ScoringWriter), come back with it
            if (_dataWrapper is LocalRecordingDataWrapper local)
                await recording.Scorings.Load(local.ScoringReader, CancellationToken.None);
            Recording = recording;
            // the sheets start at the recording's start
            SyncTime = recording.StartTime;
            OpenStatus = recording.IsReadOnly ? OpenStatus.OpenReadOnly : OpenStatus.Open;
            Statistics.Initialize(recording, GetSignal);
            await Periods.Initialize(recording, Statistics);
            _analysis = new Analysis(recording, Application.SignalTypes, Application.Plugins?.Items ?? new IPlugin[0], !IsAutomatic, Application.Language ?? "en");
            recording.Scorings.Active.MarkerAdded += OnMarkersChanged;
            recording.Scorings.Active.MarkerDeleted += OnMarkersChanged;
            recording.Scorings.Active.MarkerModified += OnMarkersChanged;

            if (recording is Lorvitor.ComponentModel.Cloud.ICloudConnectedRecording cloud)
            {
                var bookmarks = cloud.CreateBookmarkManager();
                AddService(typeof(IBookmarks), bookmarks);
                await bookmarks.Initialize();
            }

            if (AddToLibrary)
                Application.RecordingIndexer?.Index(recording.Info, null);
            if (Data != null)
                OpenRecordingLog();
            if (Data != null && WorkspaceModel.ContainsSavedData(Data))
                Restore(WorkspaceModel.Load(await _dataWrapper.GetWorkspaceLayoutBytes(), null, Application.SheetPlugins?.Sheets ?? new ISheetPlugin[0]));

            LoadingFinished?.Invoke(this, new RecordingArgs(recording));
            // then the views made before the load connect to it
            ConnectToUI?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The saved workspace's sheets that the workspace lacks are made by their plugins, then the model restores them,
        /// its perspective, periods, sync time and epoch size; its active sheet becomes the active one.
        /// </summary>
        void Restore(WorkspaceModel model)
        {
            if (model == null)
                return;
            foreach (var sheet in model.Sheets.Where(m => _sheets[m.SheetGuid] == null).Select(m => m.CreateSheet(this, false)).Where(s => s != null))
                _sheets.Add(sheet, false);
            model.Restore(this);
            ActiveSheet = _sheets[model.ActiveSheetName] ?? ActiveSheet;
        }

        ISignal GetSignal(SignalLocation location)
        {
            if (location.DescribesGroup)
                return Recording.Signals.GetSignalFromMainOrSubType(location.GroupName).FirstOrDefault();
            return Recording.Signals[location.TypeName];
        }

        void OnMarkersChanged(object sender, EventArgs e)
        {
            Interlocked.Increment(ref _markerChangeId);
        }

        public bool CanClose()
        {
            return !IsClosing && !AnalysisRunning;
        }

        /// <summary>
        /// Closes every sheet (a sheet's Cancel stops the close), then the recording and its data; Closing is raised
        /// last (when RaiseClose).
        /// </summary>
        public virtual Task<bool> Close()
        {
            TryingToClose?.Invoke(this, new WorkspaceArgs(this));
            if (!CanClose())
                return Task.FromResult(false);

            IsClosing = true;
            foreach (var sheet in _sheets.ToArray())
            {
                if (!((ISheets)_sheets).Close(sheet))
                {
                    IsClosing = false;
                    return Task.FromResult(false);
                }
            }

            CommandManager.Close();
            ActionManager.Clear();
            // statistics and periods let go of the recording's scorings before the recording closes them
            Periods.Dispose();
            Statistics.Dispose();
            if (Recording != null)
            {
                Recording.Scorings.Active.MarkerAdded -= OnMarkersChanged;
                Recording.Scorings.Active.MarkerDeleted -= OnMarkersChanged;
                Recording.Scorings.Active.MarkerModified -= OnMarkersChanged;
                CloseRecordingLog();
                Recording.Close();
            }
            _dataWrapper?.Dispose();
            _dataWrapper = null;
            _services.Remove(typeof(IBookmarks));
            Recording = null;
            OpenStatus = OpenStatus.NotOpen;

            if (RaiseClose)
                Closing?.Invoke(this, new WorkspaceArgs(this));
            return Task.FromResult(true);
        }

        #endregion

        #region Recording log

        const string RecordingLogId = "workspace";
        RecordingLogAppender _logAppender;

        static log4net.Repository.Hierarchy.Hierarchy LogRepository => (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(Workspace).Assembly);

        /// <summary>
        /// The recording's log, read back by the log viewer from the recording's data: a DbLogger registered in the
        /// log manager (unbuffered: no flushing thread to wait for when the workspace closes), fed the program's log4net
        /// events from Info up while the recording is open.
        /// </summary>
        void OpenRecordingLog()
        {
            var logs = ((IWorkspace)this).LogManager;
            var logger = new BraneRix.Logging.Loggers.DbLogger(Data, Application.Security?.Identity) { IsBufferingEnabled = false };
            logger.Open();
            if (!logs.RegisterLogger(RecordingLogId, logger))
                return;
            _logAppender = new RecordingLogAppender(logs.Logger) { Threshold = log4net.Core.Level.Info };
            LogRepository.Root.AddAppender(_logAppender);
        }

        void CloseRecordingLog()
        {
            if (_logAppender != null)
                LogRepository.Root.RemoveAppender(_logAppender);
            _logAppender = null;
            ((IWorkspace)this).LogManager.UnregisterLogger(RecordingLogId, true);
        }

        /// <summary>Hands log4net's events to the log manager's logger (category: the log4net logger's name); an event
        /// raised while one is written on the same thread is dropped.</summary>
        class RecordingLogAppender : log4net.Appender.AppenderSkeleton
        {
            [ThreadStatic] static bool _writing;
            readonly BraneRix.ComponentModel.ILogger _logger;

            public RecordingLogAppender(BraneRix.ComponentModel.ILogger logger)
            {
                _logger = logger;
            }

            protected override void Append(log4net.Core.LoggingEvent e)
            {
                if (_writing)
                    return;
                _writing = true;
                try
                {
                    var data = e.ExceptionObject?.ToString();
                    if (e.Level >= log4net.Core.Level.Error)
                        _logger.Error(e.RenderedMessage, e.LoggerName, data);
                    else if (e.Level >= log4net.Core.Level.Warn)
                        _logger.Warning(e.RenderedMessage, e.LoggerName, data);
                    else
                        _logger.Info(e.RenderedMessage, e.LoggerName, data);
                }
                finally
                {
                    _writing = false;
                }
            }
        }

        #endregion

        #region Saving

        /// <summary>
        /// Saves the scorings, the workspace model, the dirty sheets, the recording's properties and the workspace
        /// properties, then drops the auto-saved temporary scoring.
        /// </summary>
        public async Task Save()
        {
            if (!IsLoaded || IsReadOnly)
                return;

            if (ScoringWriter != null)
                (Recording.Scorings as Lorvitor.ScoringEngine.Scorings)?.Save(ScoringWriter);
            if (_dataWrapper != null)
                await _dataWrapper.SaveWorkspaceLayoutBlob(new WorkspaceModel(this).GetBinarySerializedData(), false);
            foreach (var sheet in _sheets.ToArray().OfType<ISavableSheet>().Where(s => s.IsDirty))
                sheet.Save();
            SaveAllRecordingProperties();
            Properties?.Save();
            await ClearAutoSaveAsync();
        }

        /// <summary>The scorings and the workspace model to the recording's temporary store.</summary>
        public async Task AutoSave()
        {
            if (!IsLoaded || IsReadOnly || ScoringWriter == null)
                return;
            Recording.Scorings.AutoSave(ScoringWriter);
            await _dataWrapper.SaveWorkspaceLayoutBlob(new WorkspaceModel(this).GetBinarySerializedData(), true);
        }

        /// <summary>Drops the auto-saved scorings and workspace layout from the recording's temporary store.</summary>
        public async Task ClearAutoSaveAsync()
        {
            if (_dataWrapper == null)
                return;
            await _dataWrapper.ClearTemporaryScoring();
            await _dataWrapper.DeleteTempWorkspaceLayout();
        }

        public void PersistData()
        {
            SaveSubjectInfo();
            SaveAllRecordingProperties();
        }

        public void SaveSubjectInfo()
        {
            if (SubjectInfo != null)
                _dataWrapper?.SaveSubjectInfo(SubjectInfo);
        }

        public void SaveAllRecordingProperties()
        {
            if (Recording != null)
                _dataWrapper?.SaveAllProperties(Recording.Info);
        }

        /// <summary>
        /// Writes the recording's info to its database; with lockRecording the recording is locked there for the user.
        /// </summary>
        public void UpdateRecordingDatabase(bool lockRecording)
        {
            if (Recording != null)
                _dataWrapper?.SaveRecordingInfo(Recording.Info);
            if (lockRecording)
                Data?.LockRecording(Application.Security?.Identity?.Name);
        }

        public RecordingLock GetOriginalLock(string path)
        {
            using (var wrapper = Application.CreateLocalRecordingDataWrapper(path, true))
                return wrapper.GetActiveLock();
        }

        #endregion

        #region Services

        public void AddService(Type serviceType, object service)
        {
            _services[serviceType] = service;
        }

        public object GetService(Type serviceType)
        {
            return _services.TryGetValue(serviceType, out var service) ? service : null;
        }

        public IDialogs Dialogs => GetService(typeof(IDialogs)) as IDialogs;
        public IBookmarks Bookmarks => GetService(typeof(IBookmarks)) as IBookmarks;

        #endregion

        #region Sheets

        public ISheets Sheets => _sheets;

        /// <summary>
        /// A plugin that allows only one instance gets its open sheet back (activated when asked).
        /// </summary>
        public ISheet AddNewSheet(ISheetPlugin plugin, bool activate)
        {
            return AddSheet(plugin, () => plugin.CreateSheet(this), activate);
        }

        public ISheet AddNewSheet(ISheetPlugin plugin, object value, bool activate)
        {
            return AddSheet(plugin, () => plugin.CreateSheet(this, plugin.Name, value), activate);
        }

        ISheet AddSheet(ISheetPlugin plugin, Func<ISheet> create, bool activate)
        {
            var sheet = plugin.InstanceCount == InstanceCount.OnlyOne
                            ? _sheets.ToArray().FirstOrDefault(s => s.Plugin?.ID == plugin.ID)
                            : null;
            if (sheet == null)
            {
                sheet = create();
                _sheets.Add(sheet, activate);
            }
            if (activate)
                ActiveSheet = sheet;
            return sheet;
        }

        public void LoadSheet(ISheetPlugin plugin)
        {
            AddNewSheet(plugin, false);
        }

        /// <summary>
        /// The static sheets (the application's sheet plugins of category Static) and the chosen start page, not activated.
        /// </summary>
        public void AddStaticSheets()
        {
            var plugins = Application.SheetPlugins?.Sheets ?? new ISheetPlugin[0];
            foreach (var plugin in plugins.Where(p => p.Category == SheetCategory.Static))
                AddNewSheet(plugin, false);
            // the start page that the command line chose
            var start = Application.SheetPlugins?.FindSheet(Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet);
            if (start != null)
                AddNewSheet(start, false);
        }

        public ISheet DisplayReport(IReportDescription report, RecordingPeriod period, bool activate)
        {
            return DisplayReportValue(period == null ? (object)report : new KeyValuePair<IReportDescription, RecordingPeriod>(report, period), activate);
        }

        public ISheet DisplayReport(IReportDescription report, bool activate)
        {
            return DisplayReportValue(report, activate);
        }

        public ISheet DisplayReport(string reportPath, bool activate)
        {
            return DisplayReportValue(reportPath, activate);
        }

        // the report viewer sheet shows the report handed to it as its value
        ISheet DisplayReportValue(object value, bool activate)
        {
            var plugin = Application.SheetPlugins?.FindSheet(ReportViewerId);
            return plugin == null ? null : AddSheet(plugin, () => plugin.CreateSheet(this, plugin.Name, value), activate);
        }

        const string ReportViewerId = "BraneRix.ReportViewer";

        /// <summary>
        /// Deactivates the old sheet, activates the new one, and raises Begin, Changed and End in that order. A signal
        /// sheet also becomes the active signal sheet.
        /// </summary>
        public ISheet ActiveSheet
        {
            get => _activeSheet;
            set
            {
                if (ReferenceEquals(_activeSheet, value))
                    return;

                ActiveSheetChangedBegin?.Invoke(this, EventArgs.Empty);
                var old = _activeSheet;
                old?.Deactivated();
                _activeSheet = value;
                if (value is ISignalSheet signalSheet)
                    _activeSignalSheet = signalSheet;
                value?.Activated();
                ActiveSheetChanged?.Invoke(this, new SheetChangedArgs(value, old));
                ActiveSheetChangedEnd?.Invoke(this, EventArgs.Empty);
            }
        }

        public ISignalSheet ActiveSignalSheet
        {
            get => _activeSignalSheet;
            set => _activeSignalSheet = value;
        }

        void OnSheetRemoved(object sender, SheetsArgs e)
        {
            foreach (var sheet in e.Sheets)
            {
                if (ReferenceEquals(sheet, _activeSignalSheet))
                    _activeSignalSheet = null;
                if (ReferenceEquals(sheet, _activeSheet))
                    ActiveSheet = null;
            }
        }

        public ShouldSave AskUserIfHeWantsToSaveSheet(ISheet sheet)
        {
            if (NeverAskUser || IsAutomatic || !(sheet is ISavableSheet savable) || !savable.IsDirty)
                return ShouldSave.No;
            return savable.AskUserIfHeWantsToSaveSheet();
        }

        #endregion

        #region Layout

        public Guid WorkspacePerspectiveId { get; private set; }
        public WorkspacePerspective LoadedPerspective { get; set; }

        /// <summary>
        /// Remembers the perspective; when asked, its sheets are added from the application's layout manager.
        /// </summary>
        public void SetWorkspacePerspective(Guid id, bool applyNewPerspective)
        {
            WorkspacePerspectiveId = id;
            LoadedPerspective = Application.WorkspaceLayoutManager.Get(id);
            if (applyNewPerspective && LoadedPerspective != null)
                Application.WorkspaceLayoutManager.AddLayoutSheetsToWorkspace(id, Application.SheetPlugins.Sheets, this, false);
        }

        public void SaveWorkspaceLayout()
        {
            Application.WorkspaceLayoutManager.Save(WorkspacePerspectiveId, Sheets);
        }

        public void RaiseNewLayoutApplied()
        {
            NewLayoutApplied?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Epochs and time

        public TimeSpan EpochSize
        {
            get => _epochSize;
            set
            {
                if (_epochSize == value)
                    return;
                _epochSize = value;
                EpochSizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The recording's start (DateTime.MinValue with no recording).
        /// </summary>
        public DateTime EpochStartDate => Recording?.StartTime ?? DateTime.MinValue;

        public DateTime ConstraintToEpochSize(DateTime date)
        {
            return EpochToDate(DateToEpoch(date));
        }

        public DateTime EpochToDate(int epochIdx)
        {
            return EpochStartDate + TimeSpan.FromTicks(EpochSize.Ticks * epochIdx);
        }

        /// <summary>
        /// Whole epochs from EpochStartDate; a date before it gives a negative index (rounded down).
        /// </summary>
        public int DateToEpoch(DateTime date)
        {
            return (int)Math.Floor((double)(date - EpochStartDate).Ticks / EpochSize.Ticks);
        }

        public DateTime SyncTime { get; private set; }

        public void SetSyncTime(ISheet sheet, DateTime syncTime)
        {
            if (SyncTime == syncTime)
                return;
            SyncTime = syncTime;
            SynchTimeChanged?.Invoke(sheet, EventArgs.Empty);
        }

        PlayBackMode _synchedPlaybackMode;

        /// <summary>
        /// The playback mode of the time-synched sheets: each of them takes it.
        /// </summary>
        public PlayBackMode SynchedPlaybackMode
        {
            get => _synchedPlaybackMode;
            set
            {
                _synchedPlaybackMode = value;
                foreach (var sheet in Sheets.OfType<IPlaybackSheet>().Where(s => s.IsTimeSynched).ToList())
                    sheet.PlayBackMode = value;
            }
        }

        public PlayBackMode ResumePlayBackMode { get; set; }

        /// <summary>
        /// While a sheet plays, the playback time becomes the workspace's sync time (the timer's clock) and each
        /// playing sheet scrolls to it.
        /// </summary>
        public void UpdatePlaybackScrolling(DateTime now)
        {
            var playing = Sheets.OfType<IPlaybackSheet>().Where(s => s.PlayBackMode != PlayBackMode.Stopped).ToList();
            if (playing.Count == 0)
                return;
            SetSyncTime(ActiveSheet, now);
            foreach (var sheet in playing)
                sheet.UpdatePlaybackScrolling(now);
        }

        #endregion

        #region Devices

        public IDevice CurrentDevice
        {
            get => _currentDevice;
            set
            {
                if (ReferenceEquals(_currentDevice, value))
                    return;
                _currentDevice = value;
                CurrentDeviceChanged?.Invoke(this, new DeviceEventArgs(value));
            }
        }

        public DeviceStatus DeviceStatus
        {
            get => _deviceStatus;
            set
            {
                if (_deviceStatus == value)
                    return;
                _deviceStatus = value;
                DeviceStatusChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public DownloadDeviceInformation SelectedDownloadDeviceInfo
        {
            get => _selectedDownloadDeviceInfo;
            set
            {
                _selectedDownloadDeviceInfo = value;
                DeviceSelected?.Invoke(this, new DeviceInformationEventArgs(value));
            }
        }

        public List<DeviceInformation> ConnectedRecordingDevicesAtStartup { get; set; }

        /// <summary>
        /// Ejects and resets the selected download device through the device UI handler that the devices plugin registered.
        /// </summary>
        public Task EjectDevice(bool checkPressureCalibration)
        {
            var handler = GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            return handler != null ? handler.EjectDeviceAsync(this, checkPressureCalibration) : Task.FromResult(false);
        }

        public bool ResetDevice()
        {
            var handler = GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            return handler != null && handler.ResetDevice(this);
        }

        public void NewSignalsInRecording(IEnumerable<ISignal> signal)
        {
            NewSignalsAddedToRecording?.Invoke(this, new SignalsArgs(signal));
        }

        public void RoomsUpdated()
        {
            RoomsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void LowOnlineDiskspace(object sender, DiskSpaceWarningEventArgs e)
        {
            OnlineRecordingDiskspaceLow?.Invoke(sender, e);
        }

        public void OnSettingsTabRequested(object sender, SettingsTabRequestedEventArgs e)
        {
        }

        #endregion

        #region State

        public IRecording Recording { get; private set; }

        public ISubjectInfo SubjectInfo
        {
            get => Recording?.Info?.SubjectInfo;
            set
            {
                if (Recording?.Info != null)
                    Recording.Info.SubjectInfo = value;
            }
        }

        public IScoringWriter ScoringWriter => _dataWrapper?.ScoringWriter;
        public IWorkspaceProperties Properties => _dataWrapper?.WorkspaceProperties;
        public OpenStatus OpenStatus { get; private set; }
        public bool IsEmpty => Recording == null;
        public bool IsLoaded => Recording != null;
        public bool IsReadOnly => Recording != null && Recording.IsReadOnly;
        public bool IsClosing { get; private set; }
        public bool IsAutomatic { get; }

        /// <summary>
        /// Whether the active scoring holds sleep markers (Types.Sleep).
        /// </summary>
        public bool IsSleepScoringAvailable =>
            Recording != null && Recording.Scorings.Active.MarkerKeys.Any(k => k.Matches(Types.Sleep));

        public bool NeverAskUser { get; set; }
        public IApplication Application { get; }
        public IAnalysis Analysis => _analysis;
        public bool AnalysisRunning => _analysis != null && _analysis.Status == AnalysisEngineStatus.Running;

        public ICustomDerivedSignalsManager CustomDerivedSignals =>
            _customDerivedSignals ?? (_customDerivedSignals = new CustomDerivedSignalsManager(Application.Plugins?.Items ?? new IPlugin[0]));

        public IInterpreter Interpreter => _interpreter ?? (_interpreter = new WorkspaceInterpreter(this));

        /// <summary>
        /// The given period's statistics (in analysis) interpreted, then the workspace definitions.
        /// </summary>
        public IInterpreter StatsInterpreterIn(Period period)
        {
            return new Lorvitor.ParameterLibrary.Core.CompositeInterpreter(new PeriodStatsInterpreter(Statistics.In(period).InAnalysis, period), Interpreter);
        }

        public IInterpreter StatsInterpreterIn(Lorvitor.ComponentModel.Periods periods)
        {
            return new Lorvitor.ParameterLibrary.Core.CompositeInterpreter(new PeriodStatsInterpreter(Statistics.RecordingStats[periods].InAnalysis(), periods.Enclosing), Interpreter);
        }

        public long MarkerChangeID => Interlocked.Read(ref _markerChangeId);
        public object Tag { get; set; }
        public ILoadLogger LoadLogger { get; set; }
        BraneRix.ComponentModel.ILogManager IWorkspace.LogManager { get; } = new BraneRix.Logging.LogManager();
        public IData Data => (_dataWrapper as LocalRecordingDataWrapper)?.Data;
        public IActionManager ActionManager { get; }
        public CommandManager CommandManager { get; }
        public bool ActivateLoadedSheets { get; set; } = true;
        public bool AddToLibrary { get; set; } = true;
        public bool ListenToSheetNameChanged { get; set; } = true;
        public ITaskWindows TaskWindows { get; }
        public PeriodsManager Periods { get; }
        public StatisticsManager Statistics { get; }
        public ColorPalettes ColorPalettes { get; } = new ColorPalettes();
        // The arousal rules of the loaded recording: one manager per recording, none without one.
        private Associations.Engine.AssociationRuleManager _arousalManager;
        private IRecording _arousalRecording;
        public Associations.Engine.AssociationRuleManager ArousalManager
        {
            get
            {
                if (Recording != null && Recording != _arousalRecording)
                {
                    _arousalManager?.Dispose();
                    _arousalManager = new Associations.Engine.AssociationRuleManager(Statistics.Active.Unfiltered, Recording.Scorings);
                    _arousalRecording = Recording;
                }
                return Recording == null ? null : _arousalManager;
            }
        }
        // The PLM tool's manager: the loaded recording's active scoring and signals, the user's PLM settings.
        public Associations.Engine.PLMAssociationManager PLMManager => Recording == null ? null : new Associations.Engine.PLMAssociationManager(
            Recording.Scorings.Active, Enumerable.Range(0, Recording.Signals.Count).Select(i => Recording.Signals[i]), PLMToolSettings.Default);
        public bool RaiseClose { get; set; } = true;
        public bool HasBeenArchived { get; set; }
        public bool RecordingOpenedFromFileSystem { get; set; }
        public Dictionary<string, object> ExtraProperties { get; } = new Dictionary<string, object>();
        public IToolViewPlugins ToolViews { get; }
        public bool IsReverting { get; set; }

        /// <summary>
        /// Refreshes the commands' state.
        /// </summary>
        public void UpdateStatus()
        {
            CommandManager.UpdateCommands();
        }

        #endregion
    }
}
