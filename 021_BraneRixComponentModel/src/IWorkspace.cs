using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using log4net;
using BraneRix.Statistics.Periods;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Result of opening a recording file. The comment on each value gives its meaning.
    /// </summary>
    public enum OpenStatus
    {
        Open,                   // Opened OK in normal read-write mode
        OpenReadOnly,           // The file was opened in read-only mode due to the caller specifying the FileMode.Read option
        OpenRecovered,          // The file was opened in normal read-write mode but corruption was detected on the file and then subsequently repaired.
        Corrupt,                // The file is corrupt and cannot be used.  This could happen if we get a crash/power failure during the middle of a commit.
        Failed,                 // The file failed to open, check the message parameter for additional information.
        InUse,                  // The file is in use by another process and thus cannot be opened in exclusive mode.
        AlreadyOpen,            // The file was already open in this process.
        /// <summary>
        /// NotOpen means nothing was opened. License means opening was refused for licence reasons.
        /// </summary>
        NotOpen,
        License
    };

    /// <summary>
    /// Called for each recording found while indexing, with its path and library set.
    /// </summary>
    public delegate void IndexingEntryHandler(IRecordingInfo info, string path, BaseLibrarySet set);
    public delegate void PluginLoadedEventHanddler(string plugin);

    public enum OnlineRecordingMode
    {
        PrepareForManualStart,
        StartNow,
        StartNowInTestMode,
    }

    public enum InstanceCount
    {
        AllowMany,
        OnlyOne,
    }

    /// <summary>
    /// Flags that describe what an exporter supports. For example, Signals together with Markers is
    /// 5.
    /// </summary>
    [Flags]
    public enum RecordingExportCaps
    {
        Signals = 1,
        Parameters = 2,
        Markers = 4,
        AsyncExport = 8,
        SingleFile = 16,
        Progress = 32,
        AllMarkers = 64,
        // named by the MIT-BIH export plugin
        ExportRange = 128,
        SupportMultipleSignals = 256,
        ExportWithAnnotations = 512,
        SupportMultipleSignalSources = 1024
    }

    /// <summary>
    /// Playback modes of a sheet. Stopped means no playback.
    /// </summary>
    public enum PlayBackMode
    {
        Stopped,
        PlayRealTime,
        PlayHalfPage,
        PlayFast,
        PlayWithSwipe
    }

    public enum ReportType
    {
        ActiveReport,
        Word
    }

    /// <summary>
    /// The kind of a sheet, used to group sheets and tools.
    /// </summary>
    public enum SheetCategory
    {
        Static,
        SignalSheet,
        OverviewSheet,
        Report,
        Artifact,
        Tool,
        WorkspaceTool
    }

    /// <summary>
    /// State of a pending task.
    /// </summary>
    public enum TaskState
    {
        Running,
        Waiting,
        Done
    }

    /// <summary>
    /// The user's choice when a sheet with changes is about to be closed.
    /// </summary>
    public enum ShouldSave
    {
        Yes,            //User wants to save
        No,             //User want to discard
        /// <summary>
        /// Abort the close and keep the sheet open.
        /// </summary>
        Cancel
    }

    /// <summary>
    /// Describes an IWorkspace interface used to control one or multiple
    /// IData connected with signal views
    /// </summary>
    public interface IWorkspace : IServiceProvider
    {
        /// <summary>
        /// Handlers can set Cancel to stop a recording from being opened.
        /// </summary>
        event EventHandler<CancelEventArgs> CanOpenRecording;

        /// <summary>
        /// This event is raised when the sheet changes. This event can also be used as a 'after the sheet changed operation' was just changed.
        /// </summary>
        event EventHandler<SheetChangedArgs> ActiveSheetChanged;

        /// <summary>
        /// This event is raised right before the activeSheet property is about to change.
        /// </summary>
        event EventHandler ActiveSheetChangedBegin;

        /// <summary>
        /// This event is raised after the activeSheet property was changed.
        /// </summary>
        event EventHandler ActiveSheetChangedEnd;

        event EventHandler LoadingStarted;
        event EventHandler<RecordingArgs> LoadingFinished;
        /// <summary>
        /// TryingToClose is raised before the close is settled. Closing is raised once the close
        /// proceeds.
        /// </summary>
        event EventHandler<WorkspaceArgs> Closing;
        event EventHandler<WorkspaceArgs> TryingToClose;
        event EventHandler WorkflowSet;
        event EventHandler ConnectToUI;
        event EventHandler EpochSizeChanged;
        event EventHandler<DeviceEventArgs> CurrentDeviceChanged;
        event EventHandler SynchTimeChanged;
        event EventHandler OnlineSatusChanged;
        event EventHandler RecordingStatusChanged;
        event EventHandler NewLayoutApplied;
        event EventHandler DeviceStatusChanged;
        event EventHandler<SignalsArgs> NewSignalsAddedToRecording;
        event EventHandler<DownloadEventArgs> DeviceDownloadStatusChanged;

        /// <summary>
        /// Open overloads for a path, a library entry, a scan result, a recording with a
        /// perspective, or a file picked by the user. Each returns false when nothing was opened.
        /// </summary>
        bool Open(string recordingPath);
        bool Open(RecordingEntry entry);
        bool Open(IScanResult result);
        
        /// <summary>
        /// Opens a recording
        /// </summary>
        /// <param name="recording">The recording</param>
        /// <param name="activePerspectiveID">Perspective number to be opened.</param>
        /// <returns>True if the recordings was opened, false otherwise</returns>
        bool Open(IRecording recording, String activePerspectiveID);

        /// <summary>
        /// Lets the user choose a file to open
        /// </summary>
        /// <returns>True if the recordings was opened, false otherwise</returns>
        bool Open();

        /// <summary>
        /// Check wether the workspace can be closed.
        /// </summary>
        /// <returns>True, if the workspace can be closed; false, otherwise</returns>
        bool CanClose();

        /// <summary>
        /// Returns false when closing was refused, for example when the user cancelled saving.
        /// </summary>
        bool Close();
        void Save();
        /// <summary>
        /// AutoSave writes a recovery copy. ClearAutoSave removes it, for example after a normal
        /// save.
        /// </summary>
        void AutoSave();
        void ClearAutoSave();
        /// <summary>
        /// Registers a service that GetService from IServiceProvider then returns for serviceType.
        /// </summary>
        void AddService(Type serviceType, object service);
        /// <summary>
        /// The activate argument says whether the new sheet becomes ActiveSheet.
        /// </summary>
        ISheet AddNewSheet(ISheetPlugin plugin, bool activate);
        ISheet AddNewSheet(ISheetPlugin plugin, object value, bool activate);

        void LoadSheet(ISheetPlugin plugin);

        ISheet ActiveSheet { get; set; }
        ISignalSheet ActiveSignalSheet { get; set; }
        IRecording Recording { get; }

        ISubjectInfo SubjectInfo { get; set; }


        /// <summary>
        /// The writer through which scorings are stored.
        /// </summary>
        IScoringWriter ScoringWriter { get; }
        /// <summary>
        /// Returns the IData provided by this workspace
        ///<remarks> Use .File if you are want the IReader interface. <br/>
        ///Use .Source if you want the IDataSource interface.</remarks>
        /// </summary>
        IData Data { get; }

        /// <summary>
        /// Check if the workspace is in a loaded state and properly
        /// initialized with at least one valid sheet.
        /// </summary>
        Boolean IsEmpty { get; }
        /// <summary>
        /// IsLoaded reports whether a recording is loaded. IsEmpty also requires at least one valid
        /// sheet.
        /// </summary>
        Boolean IsLoaded { get; }
        Boolean IsSleepScoringAvailable { get; }
        bool IsClosing { get; }
        bool IsAutomatic { get; }
        /// <summary>
        /// When true, prompts are skipped, as for automated runs.
        /// </summary>
        bool NeverAskUser { get; set; }

        ISheets Sheets { get; }
        IApplication Application { get; }
        ILogManager LogManager { get; }
        ILogger Logger { get; }
        IAnalysis Analysis { get; }
        IDialogs Dialogs { get; }
        IBookmarks Bookmarks { get; }
        IDerivedSignalsManager DerivedSignals { get; }
        ICoveredIntervals CoveredIntervals { get; }


        /// <summary>
        /// Creates a statistics-interpreter which treats the signals of
        /// this workspace as items to interpret in the given period.
        /// The interpreter always uses the current period of this workspace
        /// to determine the interval to work in, i.E. when enlarging / reducing
        /// the amount of data covered by the current signal data, all calculated parameter
        /// values should be updated.
        /// </summary>
        /// <remarks>
        /// The given period defines the data-series to work on according to value
        /// calculation rules.
        /// I.E.: Parameter "Max. Amplitude" on microscale might yield different value
        /// than the same calulation on low-frequency decomposition values of the signals
        /// for the same epoch/time-window in a recording.
        /// </remarks>
        /// <param name="period">Specifies the time-window and signal data to use, when
        /// calculating the statistics values.</param>
        /// <returns></returns>
        IInterpreter StatsInterpreterIn(Period period);

        /// <summary>
        /// Designed for batch and automated processes on multiple epochs, not regarding signal views
        /// on interpretation, but on raw data. See IStatVariablesInterpreter.
        /// </summary>
        /// <param name="periods">Specifies the periods to use for data interpretation.</param>
        /// <returns>An interpreter with focus on large scale operations on multiple epochs.</returns>
        IInterpreter StatsInterpreterIn(Periods periods);

        /// <summary>
        /// The interpreter for the current period of the workspace.
        /// </summary>
        IInterpreter Interpreter { get; }
        
        /// <summary>
        /// Get or set the active perspective. If you set the id to uninitialized (00000000-0000-0000-0000-000000000000)
        /// the default perspective will be set.
        /// </summary>
        Guid WorkspacePerspectiveId { get; }
        /// <summary>
        /// An empty Guid selects the default perspective. applyNewPerspective says whether the
        /// layout is applied at once.
        /// </summary>
        void SetWorkspacePerspective(Guid id, bool applyNewPerspective);

        /// <summary>
        /// Instruct the workspace to save its tool views position, replacing the previosly stored layout
        /// for the current workspace perspective.
        /// </summary>
        void SaveWorkspaceLayout();

        /// <summary>
        /// Used to keep track if markers have been changed
        /// </summary>
        Int64 MarkerChangeID { get; }

        /// <summary>
        /// Used for communication with plugins
        /// </summary>
        Object Tag { get; set; }

        /// <summary>
        /// Scrolls the synced sheets by diff during playback.
        /// </summary>
        void UpdatePlaybackScrolling(TimeSpan diff);

        /// <summary>
        /// Called whenever a sheet is closed. This will ask the user 
        /// wether or not he wants the sheet to be saved.
        /// </summary>
        ShouldSave AskUserIfHeWantsToSaveSheet(ISheet sheet);
        IWorkflowRunner WorkflowInstance { get; set; }
        /// <summary>
        /// The playback mode shared by the sheets that are synced in time.
        /// </summary>
        PlayBackMode SynchedPlaybackMode { get; set; }
        DateTime SyncTime { get; }
        /// <summary>
        /// Moves the sync time. The sheet argument names the source of the change.
        /// </summary>
        void SetSyncTime(ISheet sheet, DateTime syncTime);
        void UpdateStatus();

        IAnalysisProtocols AnalysisProtocols { get; }

        ILoadLogger LoadLogger { get; }

        IActionManager ActionManager { get; }

        /// <summary>
        /// Get or set whether a loaded sheet is activated or not. Default true.
        /// </summary>
        bool ActivateLoadedSheets { get; set; }


        bool AddToLibrary { get; set; }

        bool ListenToSheetNameChanged { get; set; }

        ITaskWindows TaskWindows { get; }

        PeriodsManager Periods { get; }

        BraneRix.Statistics.StatisticsManager Statistics { get; }

        /// <summary>
        /// The epoch size that ConstraintToEpochSize, EpochToDate and DateToEpoch use. Changing it
        /// raises EpochSizeChanged.
        /// </summary>
        TimeSpan EpochSize { get; set; }
        /// <summary>
        /// Whether the Close event is raised.
        /// </summary>
        bool RaiseClose { get; set; }

        bool HasBeenArchived { get; set; }

        /// <summary>
        /// A change raises CurrentDeviceChanged.
        /// </summary>
        IDevice CurrentDevice { get; set; }

        void NewSignalsInRecording(IEnumerable<ISignal> signal);
        OpenStatus OpenStatus { get; }

        /// <summary>
        /// Convert a date time to correct value with regard to the set epoch size. That is, if epoch size is 30 secs and
        /// the date is 10.00.02 then the return value would be 10.00.00.
        /// </summary>
        /// <param name="date">The date to constraint</param>
        /// <returns>The new date</returns>
        DateTime ConstraintToEpochSize(DateTime date);
        /// <summary>
        /// Convert a epoch idx to a time.
        /// </summary>
        /// <param name="epochIdx">The epoch idx/</param>
        /// <returns>The time corresponding to the epoch</returns>
        DateTime EpochToDate(int epochIdx);
        /// <summary>
        /// Convert date time to its corresponding epoch idx.
        /// </summary>
        /// <param name="date">The time to convert</param>
        /// <returns>The epoch idx of the time.</returns>
        int DateToEpoch(DateTime date);

        /// <summary>
        /// Adds the sheets of Static category.
        /// </summary>
        void AddStaticSheets();

        IWorkspaceProperties Properties { get; }

        WorkspacePerspective LoadedPerspective { get; set; }

        /// <summary>
        /// Free form values keyed by name, for plugins to share.
        /// </summary>
        Dictionary<String, Object> ExtraProperties { get; }
        IToolViewPlugins ToolViews { get; }

        bool IsReadOnly { get; }

        DeviceStatus DeviceStatus { get; set; }

        /// <summary>
        /// Epoch 0 starts here. For example, with epochs of 30 s, EpochToDate(2) is 60 s after this
        /// date.
        /// </summary>
        DateTime EpochStartDate { get; }

        /// <summary>
        /// Opens a report for a period, for the whole recording, or from a file. activate says
        /// whether the report sheet becomes active.
        /// </summary>
        ISheet DisplayReport(IReportDescription report, RecordingPeriod period, bool activate);
        ISheet DisplayReport(IReportDescription report, bool activate);
        ISheet DisplayReport(String reportPath, bool activate);

        bool AnalysisRunning { get; }
    }
}
