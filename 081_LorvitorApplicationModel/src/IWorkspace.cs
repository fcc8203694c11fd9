/*
 * Central contract for a recording session. It opens a recording asynchronously from a path, a
 * library entry, a scan result or a recording object, and it closes and saves the same way. Once
 * loaded it exposes the sheets, the active sheet and signal sheet, tool views, analysis,
 * bookmarks, periods and statistics. It is also an IServiceProvider, and AddService registers more
 * services. A shared sync time, playback modes and an epoch size coordinate sheets in time, and
 * many events report loading, closing, device, online and layout changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.ComponentModel.UI;

namespace Lorvitor.ApplicationModel
{
    public interface IWorkspace : IServiceProvider
    {
        /// <summary>
        /// Of the three active-sheet events, only ActiveSheetChanged carries data, in
        /// SheetChangedArgs; the Begin and End events use plain EventHandler.
        /// </summary>
        event EventHandler<SheetChangedArgs> ActiveSheetChanged;
        event EventHandler ActiveSheetChangedBegin;
        event EventHandler ActiveSheetChangedEnd;
        // the older workspace's workflow members, which the batch and workflow sheets use
        event EventHandler<System.ComponentModel.CancelEventArgs> CanOpenRecording;
        /// <summary>
        /// WorkflowSet carries no arguments, so the runner is reachable only by reading
        /// WorkflowInstance.
        /// </summary>
        event EventHandler WorkflowSet;
        BraneRix.ComponentModel.IWorkflowRunner WorkflowInstance { get; set; }
        // the older workspace's review coverage, which the manual-score and review steps track
        BraneRix.ComponentModel.ICoveredIntervals CoveredIntervals { get; }
        event EventHandler LoadingStarted;
        event EventHandler<RecordingArgs> LoadingFinished;
        /// <summary>
        /// Closing and TryingToClose both carry WorkspaceArgs, so handlers of either receive the
        /// same argument type.
        /// </summary>
        event EventHandler<WorkspaceArgs> Closing;
        event EventHandler<WorkspaceArgs> TryingToClose;
        event EventHandler ConnectToUI;
        event EventHandler SignalSheetModelLoadingStarted;
        event EventHandler EpochSizeChanged;
        event EventHandler<DeviceEventArgs> CurrentDeviceChanged;
        event EventHandler<DeviceInformationEventArgs> DeviceSelected;
        event EventHandler SynchTimeChanged;
        event EventHandler OnlineStatusChanged;
        event EventHandler<OnlineStatusChangeEventArgs> RecordingStatusChanged;
        event EventHandler NewLayoutApplied;
        event EventHandler DeviceStatusChanged;
        event EventHandler RoomsChanged;
        event EventHandler<SignalsArgs> NewSignalsAddedToRecording;
        event EventHandler<DownloadEventArgs> DeviceDownloadStatusChanged;
        event EventHandler<DiskSpaceWarningEventArgs> OnlineRecordingDiskspaceLow;
        event EventHandler LayoutSuspended;
        event EventHandler LayoutResumed;

        /// <summary>
        /// Most Open overloads return Task&lt;bool&gt;, but the RecordingEntry overload returns a
        /// plain Task and so yields no bool. Where an onRecordingOpenedDelegate is taken, it
        /// defaults to null.
        /// </summary>
        Task<bool> Open(string recordingPath);
        Task Open(RecordingEntry entry, Action<IWorkspace> onRecordingOpenedDelegate = null);
        Task<bool> Open(IScanResult result, Action<IWorkspace> onRecordingOpenedDelegate = null);
        Task<bool> Open(IRecording recording, string activePerspectiveID);
        Task<bool> Open();
        /// <summary>
        /// CanClose is synchronous, while Close is awaited and returns a bool.
        /// </summary>
        bool CanClose();
        Task<bool> Close();
        Task Save();
        Task AutoSave();
        Task ClearAutoSaveAsync();
        /// <summary>
        /// AddService takes the service as object, so a mismatch between serviceType and the
        /// instance is not caught at compile time.
        /// </summary>
        void AddService(Type serviceType, object service);
        ISheet AddNewSheet(ISheetPlugin plugin, bool activate);
        /// <summary>
        /// This overload passes an extra untyped value to the new sheet, next to the plugin and the
        /// activate flag.
        /// </summary>
        ISheet AddNewSheet(ISheetPlugin plugin, object value, bool activate);
        void LoadSheet(ISheetPlugin plugin);

        ISheet ActiveSheet { get; set; }
        ISignalSheet ActiveSignalSheet { get; set; }
        IRecording Recording { get; }
        ISubjectInfo SubjectInfo { get; set; }
        IScoringWriter ScoringWriter { get; }
        bool IsEmpty { get; }
        bool IsLoaded { get; }
        bool IsSleepScoringAvailable { get; }
        bool IsClosing { get; }
        bool IsAutomatic { get; }
        bool NeverAskUser { get; set; }
        ISheets Sheets { get; }
        IApplication Application { get; }
        IAnalysis Analysis { get; }
        IDialogs Dialogs { get; }
        IBookmarks Bookmarks { get; }
        ICustomDerivedSignalsManager CustomDerivedSignals { get; }

        /// <summary>
        /// StatsInterpreterIn has one overload for a single Period and one for a Periods
        /// collection, apart from the general Interpreter property.
        /// </summary>
        IInterpreter StatsInterpreterIn(Period period);
        IInterpreter StatsInterpreterIn(Periods periods);
        IInterpreter Interpreter { get; }

        Guid WorkspacePerspectiveId { get; }
        void SetWorkspacePerspective(Guid id, bool applyNewPerspective);
        void SaveWorkspaceLayout();
        long MarkerChangeID { get; }
        object Tag { get; set; }
        void UpdatePlaybackScrolling(DateTime now);
        /// <summary>
        /// The answer is a ShouldSave, so callers must handle Cancel as well as Yes and No.
        /// </summary>
        ShouldSave AskUserIfHeWantsToSaveSheet(ISheet sheet);
        PlayBackMode SynchedPlaybackMode { get; set; }
        PlayBackMode ResumePlayBackMode { get; set; }
        /// <summary>
        /// SyncTime has no setter. Through this interface it changes only by SetSyncTime, which
        /// also takes a sheet.
        /// </summary>
        DateTime SyncTime { get; }
        void SetSyncTime(ISheet sheet, DateTime syncTime);
        void UpdateStatus();
        void UpdateRecordingDatabase(bool lockRecording);
        Task EjectDevice(bool checkPressureCalibration);
        bool ResetDevice();
        ILoadLogger LoadLogger { get; }
        BraneRix.ComponentModel.ILogManager LogManager { get; }
        IData Data { get; }
        IActionManager ActionManager { get; }
        bool ActivateLoadedSheets { get; set; }
        bool AddToLibrary { get; set; }
        bool ListenToSheetNameChanged { get; set; }
        ITaskWindows TaskWindows { get; }
        BraneRix.Statistics.Periods.PeriodsManager Periods { get; }
        BraneRix.Statistics.StatisticsManager Statistics { get; }
        /// <summary>
        /// EpochSize is settable, and EpochSizeChanged is declared alongside it.
        /// </summary>
        TimeSpan EpochSize { get; set; }
        bool RaiseClose { get; set; }
        bool HasBeenArchived { get; set; }
        IDevice CurrentDevice { get; set; }
        bool RecordingOpenedFromFileSystem { get; set; }
        List<DeviceInformation> ConnectedRecordingDevicesAtStartup { get; set; }
        DownloadDeviceInformation SelectedDownloadDeviceInfo { get; set; }
        void NewSignalsInRecording(IEnumerable<ISignal> signal);
        OpenStatus OpenStatus { get; }
        /// <summary>
        /// Epoch indexes are int in both EpochToDate and DateToEpoch, while ConstraintToEpochSize
        /// maps a date to a date.
        /// </summary>
        DateTime ConstraintToEpochSize(DateTime date);
        DateTime EpochToDate(int epochIdx);
        int DateToEpoch(DateTime date);
        void AddStaticSheets();
        IWorkspaceProperties Properties { get; }
        WorkspacePerspective LoadedPerspective { get; set; }
        /// <summary>
        /// The getter hands out a mutable Dictionary, so entries can be added or removed without a
        /// setter.
        /// </summary>
        Dictionary<string, object> ExtraProperties { get; }
        IToolViewPlugins ToolViews { get; }
        bool IsReadOnly { get; }
        DeviceStatus DeviceStatus { get; set; }
        DateTime EpochStartDate { get; }
        ISheet DisplayReport(IReportDescription report, RecordingPeriod period, bool activate);
        ISheet DisplayReport(IReportDescription report, bool activate);
        ISheet DisplayReport(string reportPath, bool activate);
        bool AnalysisRunning { get; }
        void RoomsUpdated();
        /// <summary>
        /// LowOnlineDiskspace has the event-handler shape of OnlineRecordingDiskspaceLow, so it can
        /// be subscribed to that event directly.
        /// </summary>
        void LowOnlineDiskspace(object sender, DiskSpaceWarningEventArgs e);
        bool IsReverting { get; set; }
        /// <summary>
        /// OnSettingsTabRequested also has the (sender, args) handler shape, so it can be attached
        /// as an event handler.
        /// </summary>
        void OnSettingsTabRequested(object sender, SettingsTabRequestedEventArgs e);
        void PersistData();
        void SaveSubjectInfo();
        void SaveAllRecordingProperties();
        RecordingLock GetOriginalLock(string path);
    }
}
