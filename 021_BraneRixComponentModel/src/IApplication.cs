/*
 * Root contract of the host application, which is also an IDataFactory. It opens or creates
 * workspaces, scans paths for recordings, and exposes the managers, plugin lists and settings that
 * other components reach through it. Its events report added or activated workspaces, device
 * volume changes, data-exchange changes and loaded plugins. Initialize takes a flag saying whether
 * folder watchers are enabled.
 */
using System;
using System.Security.Principal;

namespace BraneRix.ComponentModel
{
    public interface IApplication : IDataFactory
    {
        event EventHandler<WorkspaceArgs> WorkspaceAdded;
        event EventHandler<WorkspaceArgs> ActivateWorkspace;
        event EventHandler<DeviceVolumeEventArgs> DeviceVolumeChanged;
        event EventHandler DataExchangeChanged;
        event PluginLoadedEventHanddler PluginLoaded;

        void Initialize(bool enableFolderWatchers);
        void Close();

        /// <summary>
        /// A workspace can be opened from a file path or from an IScanResult, such as one returned
        /// by Scan or ScanRecursive.
        /// </summary>
        IWorkspace OpenPending();
        IWorkspace Open(string path);
        IWorkspace Open(IScanResult result);
        IWorkspace NewWorkspace(bool isAutomatic);
        string Language { get; }
        string Version { get; }

        void Activate(IWorkspace workspace);
        void AddScanner(IScanner scanner);

        void UnlinkDevice(IDevice device);

        /// <summary>
        /// Both scan methods take a path and return an array of IScanResult that Open(IScanResult)
        /// accepts.
        /// </summary>
        IScanResult[] Scan(string path);
        IScanResult[] ScanRecursive(string path);

        IWorkspace[] Workspaces { get; }
        ITemplateManager Templates { get; }
        IAnalysisProtocolManager AnalysisProtocolManager { get; }
        IEventManager Events { get; }
        ISignalTypeManager SignalTypes { get; }
        ISheetPlugins SheetPlugins { get; }
        ITaskWindowPlugins TaskWindowPlugins { get; }
        IRecordingIndexer RecordingIndexer { get; }
        IFormattingEditors FormattingEditors { get; }
        IToolViewPlugin[] ToolViews { get; }
        IAliasingManager Aliases { get; }
        IWorkflowEngine WorkflowEngine { get; }
        IPrincipal Security { get; }
        ISignalTemplateManager SignalTemplates { get; }
        IAppSettings Settings { get; }
        IData LocalData { get; }
        IData GlobalData { get; }
        IPlugins Plugins { get; }
        IDeviceManager DeviceManager { get; }
        IRecordingExports Exports { get; } 
        IReportManager ReportManager { get; }
        IParameters Parameters { get; }
        IWriteableFileFormat DefaultWritableFileFormat { get; }
        /// <summary>
        /// DataExchange is the only member with a setter, so the IDataExchange in use can be
        /// replaced after start-up, and DataExchangeChanged is declared alongside it.
        /// </summary>
        IDataExchange DataExchange { get; set; }
        WorkspacePerspectives WorkspacePerspectives { get; }
    }
}
