using System;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.ParameterLibrary;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Application host. It owns the open workspaces, the plugin registries, the managers and the
	/// external connections.
	/// </summary>
	public interface IApplication
	{
		/// <summary>
		/// Event raised when a new clinical workspace is added.  WorkspaceArgs contains details including whether the recording is AC or DC.
		/// </summary>
		event EventHandler<WorkspaceArgs> WorkspaceAdded;

		/// <summary>
		/// Event raised when a Workspace is activated
		/// </summary>
		event EventHandler<WorkspaceArgs> ActivateWorkspace;

		/// <summary>
		/// Event raised when a USB device is inserted or removed
		/// </summary>
		event EventHandler<DeviceVolumeEventArgs> DeviceVolumeChanged;

		/// <summary>
		/// Event raised when the DataExchange property is changed
		/// </summary>
		event EventHandler DataExchangeChanged;

		event PluginLoadedEventHandler PluginLoaded;

		/// <summary>
		/// Must run before workspaces are opened. Folder watchers for the recording library start
		/// only when enableFolderWatchers is true.
		/// </summary>
		void Initialize(bool enableFolderWatchers, IWin32Window startupForm = null);
		void InitializeApplicationSettings();
		/// <summary>
		/// Closing is asynchronous, so callers should await it before the process exits.
		/// </summary>
		System.Threading.Tasks.Task Close();

		//	Methods to create or open workspaces		
		IWorkspace OpenPending();
		IWorkspace Open(string path);
		/// <summary>
		/// Opens a recording that a scanner found, rather than one given by a file path.
		/// </summary>
		IWorkspace Open(IScanResult result);
		IWorkspace NewWorkspace(bool isAutomatic);
		string Language { get; }
		string Version { get; }

		//	Make the input workspace active		
		void Activate(IWorkspace workspace);

		/// <summary>
		/// Scanners added here are used by Scan and ScanRecursive to recognise recordings under a
		/// path.
		/// </summary>
		void AddScanner(IScanner scanner);
		IScanResult[] Scan(string path);
		/// <summary>
		/// Unlike Scan, this also searches subfolders of the path.
		/// </summary>
		IScanResult[] ScanRecursive(string path);

		//	Utility properties		
		IWorkspace[] Workspaces { get; }

		// the workflow engine
		BraneRix.ComponentModel.IWorkflowEngine WorkflowEngine { get; }

		//	Property to create a data file/wrapper(Open or Create it)		
		ITemplateManager Templates { get; }
		IAnalysisProtocolManager AnalysisProtocolManager { get; }
		IFilterPreferenceManager FilterPreferenceManager { get; }
		IBioCalibrationManager BioCalibrationManager { get; }
		WorkspaceLayoutManager WorkspaceLayoutManager { get; }
		/// <summary>
		/// RecordingTypeManager is designed to mimmic the behavior of IDeviceManager, however not include device-specific operations
		/// </summary>
		IRecordingTypeManager RecordingTypeManager { get; }
		IEventManager Events { get; }
		ISignalTypeManager SignalTypes { get; }
		ISheetPlugins SheetPlugins { get; }
		ITaskWindowPlugins TaskWindowPlugins { get; }
		IRecordingIndexer RecordingIndexer { get; }
		IFormattingEditors FormattingEditors { get; }
		IToolViewPlugin[] ToolViews { get; }
		IMappingManager Mappings { get; }
		IPrincipal Security { get; }
		ISignalTemplateManager SignalTemplates { get; }
		IAppSettings Settings { get; }
		/// <summary>
		/// Interface to PMS
		/// </summary>
		IOnlineRecordingAdapter OnlineRecordingAdapter { get; set; }

		IAppPlugins Plugins { get; }
		IDeviceManager DeviceManager { get; }

		IRoomAndDeviceManager RoomAndDeviceManager { get; }
		IRecordingExports Exports { get; }
		IReportManager ReportManager { get; }
		ISnippetManager SnippetManager { get; }
		IData LocalData { get; }
		IData GlobalData { get; }

		/// <summary>
		/// The application parameters
		/// </summary>
		IParameters Parameters { get; }
		IWriteableFileFormat DefaultWritableFileFormat { get; }

		/// <summary>
		/// Interface provided by the host application which controls electrode leads enabled/disable during
		/// recording
		/// </summary>
		IDataExchange DataExchange { get; set; }

		/// <summary>
		/// Whether the app should exit when the recording window closes
		/// </summary>
		bool ExitOnRecordingClose { get; set; }
		Action DeleteLocalRecordingFiles { get; set; }
		Func<IWin32Window, Task<bool>> UploadBeforeExitMethod { get; set; }
		Func<IWorkspace, bool> AskUserToUploadRecording { get; set; }

		IData CreateDBData(string path);
		/// <summary>
		/// Pass isReadOnly as true to open a recording for viewing without writing changes to it.
		/// </summary>
		IRecordingDataWrapper CreateLocalRecordingDataWrapper(string path, bool isReadOnly = false);
		string GetFullPath(string dataPath);
		void SetPending(IScanResult scanResult);
		void SetCloudConnection(ICloudSettingsProvider cloudSettingsProvider);
		void SetObservable(IObservableConnection observableConnection);
		IObservableConnection ObservableConnection { get; }
		IConnectionLayer ConnectionLayer { get; set; }
	}
}
