/*
 * Sets up and holds the application session. It resolves the settings databases, builds the
 * recording index and plugin-backed services, cleans up temporary and cached recordings, tracks
 * the open workspaces and routes scans and open requests into them. The host must call
 * InitializeData before InitializeApplicationSettings and before anything reads
 * SettingsProviderFactory, because those read _localData and _globalData as they stand at that
 * moment. Initialize then scans plugins, registers parameters and runs its start-up jobs, and
 * Close reverses this. Most services are created lazily on first property access and cached in the
 * fields below for the rest of the session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Settings;
using strings = Lorvitor.CommonStrings.Strings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagement;
using Lorvitor.DataManagement.DeviceSupport;
using Lorvitor.DataManagementFW;
using Lorvitor.DataManagementFW.EventTypes;
using Lorvitor.DataManagementFW.Mapping;
using QuadeZo.QuadeZo.C1;
using Lorvitor.DynamicParameters;
using BraneRix.Licensing;
using Lorvitor.PriraRa;
using Lorvitor.ParameterLibrary;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using ScannerExtensions = Lorvitor.ComponentModel.Extensions.ScannerExtensions;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using BraneRix.Data.Sqlite;
using BraneRix.ReportEngine;
using BraneRix.UI.Core.Resources;
using Constants = Lorvitor.ComponentModel.Constants;
using Mode = Lorvitor.ComponentModel.Mode;

namespace BraneRix.UI.Core
{
    public class Application : IApplication
    {
        private CompositeScanner _compositeScanner;
        private RecordingIndexer _indexer;
        private TemplateManager _templateManager;
        private IAnalysisProtocolManager _analysisProtocolManager;
        private IMappingManager _mappingManager;
        private ISheetPlugins _sheetPlugins;
        private ITaskWindowPlugins _taskWindowPlugins;
        private IEventManager _events;
        private IFormattingEditors _formattingEditors;
        private ISignalTypeManager _signalTypeManager;
        private IReportManager _reportManager;
        private ISnippetManager _snippetManager;
        private SignalTemplateManager _signalTemplates;
        private IToolViewPlugin[] _toolViews;
        private IPrincipal _securityPrincipal;
        private AppPlugins _plugins;
        private IAppSettings _settings;
        private IDeviceManager _deviceManager;
        private IRecordingExports _recordingExports;
        private IDataExchange _dataExchange;
        /// <summary>
        /// Set only at the end of Close; together with _initialized it makes a second Close, or a
        /// Close before Initialize, do nothing.
        /// </summary>
        private bool _isClosed;
        /// <summary>
        /// Set by Initialize before its background jobs finish. Open(string) reads it to decide
        /// whether to defer a path.
        /// </summary>
        private bool _initialized;
        private IData _localData;
        private IData _globalData;
        private IParameters _parameters;
        private SettingsProviderFactory _settingsProviderFactory;
        private IFilterPreferenceManager _filterPreferenceManager;
        private BioCalibrationManager _bioCalibrationManager;
        private WorkspaceLayoutManager _workspaceLayoutManager;
        private IRoomAndDeviceManager _roomAndDeviceManager;
        private IRecordingTypeManager _recordingTypeSettingsManager;

        private static readonly ILog Logger = LogManager.GetLogger(typeof(Application));
        /// <summary>
        /// Every workspace created through NewWorkspace, AddWorkspace or AddSilentyWorkspace.
        /// OnWorkspaceClosing removes an entry when its workspace raises Closing.
        /// </summary>
        private readonly List<IWorkspace> _workspaces = new List<IWorkspace>();
        /// <summary>
        /// Chosen once in the constructor. When true, CreateLocalRecordingDataWrapper and
        /// CreateDBData return in-memory databases and ignore the given path.
        /// </summary>
        private readonly bool _useInMemoryDb;

        /// <summary>
        /// Lets Scan and ScanRecursive share PerformScan's path resolution and scanner set-up while
        /// each supplies its own scanning call.
        /// </summary>
        private delegate IEnumerable<IScanResult> ScanningDelegate(string recordingPath);

        /// <summary>
        /// A scan result queued by SetPending. OpenPending consumes it and clears it, and
        /// DeleteTemporaryFiles keeps its storage folder.
        /// </summary>
        private IScanResult _pendingScanResult;
        /// <summary>
        /// A path that Open(string) received before Initialize finished. OpenPending opens it later
        /// if no pending scan result takes priority.
        /// </summary>
        private string       _openPendingPath = string.Empty;
        private ICloudSettingsProvider _cloudSettingsProvider;

        public event EventHandler<WorkspaceArgs> WorkspaceAdded;

        public event EventHandler<WorkspaceArgs> ActivateWorkspace;

        public event EventHandler DataExchangeChanged;

        public event EventHandler<DeviceVolumeEventArgs> DeviceVolumeChanged;

        public event PluginLoadedEventHandler PluginLoaded;

        /// <summary>
        /// The language code from which the main language ID is derived. Set it before Initialize
        /// and InitializeData, because both build file and folder names from that ID.
        /// </summary>
        private string _language = "en";

        /// <summary>
        /// Does no other work: databases, plugins and services are set up later by InitializeData,
        /// InitializeApplicationSettings and Initialize.
        /// </summary>
        public Application(bool useInMemoryDb = false)
        {
            _useInMemoryDb = useInMemoryDb;
        }

        public void Initialize(bool enableFolderWatchers, IWin32Window startupForm = null)
        {
            try
            {
                // A second call returns at once, so plugins are not scanned twice and the start-up
                // jobs are not queued twice.
                if (_initialized) return;

                // Comes first because the start-up log line below reads Security.Identity.Name,
                // and the principal is also set on the calling thread.
                CreatePrincipal();

                // Report folders are named after the same language ID that InitializeData uses for
                // the settings files.
                InitializeReports(AppUtilities.GetMainLanguageID(Language));

                // Initialize these early so objects that rely on them are guaranteed to be ok
                _recordingIndexDatabase = GetRecordingIndexDatabase();
                _recordingIndexRepo = new RecordingIndexRepository(_recordingIndexDatabase);
                var customFields = new CustomSubjectFields(_recordingIndexRepo, _localData, _globalData);
                // The custom subject fields and the indexer are built from _localData and
                // _globalData, so InitializeData must already have set them, or they receive
                // nulls.
                _indexer = new RecordingIndexer(this, _localData, _globalData, _recordingIndexRepo, customFields);

                // Changes to custom subject fields are passed on to the parameters through
                // OnCustomFieldsChanged.
                _indexer.CustomFields.Modified += OnCustomFieldsChanged;

                // Plugins are scanned before parameter registration and before the jobs below,
                // because those jobs query plugins by type: sheets, data decrypters and file
                // formats.
                Plugins.Scan(this);

                // Parameters must be registered before Parameters.Initialize runs in the first
                // job, so all three registrations happen here, on the calling thread.
                GeneralParameters.RegisterParameters(Parameters);
                PSGParameters.RegisterParameters(Parameters);
                ReportFormattedParameters.Register(Parameters);

                // These five jobs run in parallel on pool threads, so none of them may depend on
                // another finishing first. The pending recording's folder is read now: the window's
                // OpenPending may take it before the clean-up runs.
                var pendingPath = _pendingScanResult?.StoragePath;
                var tasks = new List<Task>
                {
                    Task.Run(() => { Parameters.Initialize(); }),
                    Task.Run(() => { WorkspaceLayoutManager.Initialize(SheetPlugins); }),
                    Task.Run(() => { Templates.Initialize(SheetPlugins.Sheets); }),
                    Task.Run(InitializeDataDecryptors),
                    Task.Run(() => DeleteTemporaryFiles(pendingPath))
                };

                // Marked as initialized before the jobs finish. From here on Open(string) scans at
                // once instead of deferring the path.
                _initialized = true;

                Logger.Info(string.Format(Strings.ApplicationStartedBy0, Security.Identity.Name));

                // The DataExchange getter returns null unless settings enable data exchange, so
                // this notification is skipped when the feature is off.
                DataExchange?.ApplicationStarting(this);

                // Folder monitoring starts only when the cloud mode is None. Nothing waits for it,
                // so it is not part of the timed wait below.
                if (enableFolderWatchers && Constants.Settings.CloudMode == Mode.CloudMode.None)
                {
                    Task.Run(() =>
                    {
                        _indexer.LibraryManager.StartMonitoringFolders();
                    });
                }

                // Wait for all of the Tasks to finish, but allow the main thread to run so
                // Lorvitor.SystemUI.MessageBoxExs can be displayed if necessary.
                while (!Task.WaitAll(tasks.ToArray(), new TimeSpan(0, 0, 0, 10)))
                {
                    // Task.WaitAll returns false each time its 10-second timeout expires first.
                    // The loop then pumps pending window messages and sleeps 100 ms before it
                    // waits again, until every job has ended.
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(100);
                }
            }
            catch (Exception e)
            {
                // Any failure here, including a job's exception rethrown by WaitAll, is only
                // logged. Initialize does not report failure to its caller, and _initialized may
                // already be true.
                Logger.Error("Error initializing application", e);
            }
        }

        /// <summary>
        /// Picks the index database file RecordingDB.ndb. It stays in the recording library folder
        /// when that folder is writable, or when it is not writable but the file already exists and
        /// can be read.
        /// </summary>
        private IData GetRecordingIndexDatabase()
        {
            var recordingDirectory = PathInfo.RecordingLibraryPath;
            var location           = Path.Combine(recordingDirectory, "RecordingDB.ndb");
            // Example: a library folder that cannot be written to and has no readable
            // RecordingDB.ndb makes the index fall back to RecordingDB.ndb under the default user
            // settings path.
            if (!FileSystemUtils.CanWriteToLocation(recordingDirectory))
            {
                if (!File.Exists(location) ||
                    !AppUtilities.HasReadAccessToFile(location))
                {
                    location = PathInfo.Expand(Path.Combine(PathInfo.DefaultUserSettingsPath, "RecordingDB.ndb"));
                }
            }

            // The chosen location is turned into a database file name by the same Sqlite helper
            // used for recording storage.
            return DefaultData.Create(Sqlite.DbFileNameFromStoragePath(location));
        }

        /// <summary>
        /// Runs as one of Initialize's parallel jobs. It removes temporary files and folders from
        /// the system temp folder, then purges cached cloud recordings and stale flag files.
        /// </summary>
        private void DeleteTemporaryFiles(string pendingPath)
        {
            try
            {
                Logger.Info("Cleaning up temporary files");

                // Path.GetTempPath ends with a separator, so GetDirectoryName returns the temp
                // folder itself. For example, X:\Tmp\ becomes X:\Tmp.
                var folder = new DirectoryInfo(Path.GetDirectoryName(Path.GetTempPath()));
                foreach (var fileInfo in folder.EnumerateFiles("*.noxtmp"))
                {
                    try
                    {
                        // Files another process still holds are left for a later start.
                        if (FileSystemUtils.IsFileInUse(fileInfo.FullName)) continue;
                        // Resets attributes first, so a file marked read-only can still be
                        // deleted.
                        fileInfo.Attributes = FileAttributes.Normal;
                        File.Delete(fileInfo.FullName);
                        Logger.InfoFormat("Deleted file : {0}", fileInfo.FullName);
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Error deleting file. Message: " + e.MessageWithInner());
                    }
                }

                //temp recording folders
                foreach (var dir in folder.EnumerateDirectories(PathInfo.TempLorvitorRecordingPrefix + "*"))
                {
                    Logger.InfoFormat("Deleting folder : {0}", dir.FullName);
                    try
                    {
                        // The recursive delete uses the long local path form of the folder. A
                        // failure is logged and the loop moves on to the next folder.
                        Directory.Delete(Constants.LongPathAlternatives.LongLocalPathPrefix + dir.FullName, recursive: true);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error deleting folder", ex);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error when deleting temporary files", e);
            }

            // These two run outside the try above, so they still run when the temp clean-up fails.
            // An exception from either one faults this job, and Initialize's wait rethrows it into
            // its catch.
            DeleteLocalCloudRecordings(pendingPath);
            DeleteOrphanOnlineFlags();
        }

        /// <summary>
        /// Deletes every .orc file under the recording path whose creation time is older than the
        /// resumable window in hours. Each file's failure is logged on its own.
        /// </summary>
        private void DeleteOrphanOnlineFlags()
        {
            var recordingPath = new DirectoryInfo(PathInfo.RecordingPath);
            var fileInfos     = recordingPath.EnumerateFiles("*.orc", SearchOption.AllDirectories);
            var now           = DateTime.UtcNow;
            foreach (var flagFile in fileInfos)
            {
                try
                {
                    var fileInfo = new FileInfo(flagFile.FullName);
                    // Example: with a 24-hour window, a flag file created 30 hours before now is
                    // deleted and one created 10 hours ago is kept.
                    if ((now - fileInfo.CreationTimeUtc).TotalHours >
                        Constants.Settings.RecordingsResumableWithinHours)
                    {
                        Logger.InfoFormat("Deleting orphan flag file : {0}", flagFile.FullName);
                        flagFile.Attributes = FileAttributes.Normal;
                        File.Delete(flagFile.FullName);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Error deleting orphan flag file. Message: " + e.MessageWithInner());
                }
            }
        }

        /// <summary>
        /// Clears cached cloud recordings and expired in-lab recordings. The folder of the pending
        /// recording is kept, because the main window may still open it.
        /// </summary>
        private void DeleteLocalCloudRecordings(string pendingPath)
        {
            // Purge local copies of cloud recordings
            if (Directory.Exists(PathInfo.CloudRecordingsPath))
            {
                // The pending folder is compared case-insensitively. When pendingPath is null,
                // every subfolder is a candidate, and folders in use are skipped inside the loop.
                foreach (var folder in Directory.GetDirectories(PathInfo.CloudRecordingsPath)
                                                .Where(d => pendingPath == null ||
                                                            !d.Equals(pendingPath,
                                                                      StringComparison.OrdinalIgnoreCase)))
                {
                    try
                    {
                        if (!FileSystemUtils.IsDirectoryInUse(folder))
                        {
                            Logger.Info("Deleting local copy of recording " + folder);
                            Directory.Delete(folder, recursive: true);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Error deleting local copy of recording " + folder, e);
                    }
                }
            }
   
            // The upload manager is disposed when the block ends, after every expired entry has
            // been marked.
            using (var uploadManager = new UploadEntryManager())
            {
                uploadManager.Load();

                // Purge expired in-lab recordings
                var expiredInLabRecordings = uploadManager.GetExpiredInLabRecordingsWithoutUploadAttempt();
                // Each expired in-lab recording with no upload attempt has its folder removed if
                // the folder exists and is not in use.
                foreach (var recording in expiredInLabRecordings)
                {
                    Logger.Info("Removing expired in-lab recording (path: " + recording.RecordingPath + ")");

                    // Delete from file system
                    if (Directory.Exists(recording.RecordingPath) && !FileSystemUtils.IsDirectoryInUse(recording.RecordingPath))
                    {
                        Directory.Delete(recording.RecordingPath, recursive: true);
                    }

                    // Delete record from upload manager
                    recording.Deleted = true;
                    // The entry is marked deleted and added back even when its folder was in use
                    // and was therefore left on disk.
                    uploadManager.Add(recording);
                }
            }
        }
            
        /// <summary>
        /// Registers each plugin found under the DataDecrypter type that implements
        /// IDataDecrypterPlugin, unless its licensing status is Tamper.
        /// </summary>
        private void InitializeDataDecryptors()
        {
            foreach (var plugin in Plugins.FindByType(PluginType.DataDecrypter)
                                          .Where(p => p is IDataDecrypterPlugin &&
                                                      p.Licensing != LicensingStatus.Tamper))
            {
                DataDecryptors.AddDecryptor(plugin as IDataDecrypterPlugin);
            }
        }

        /// <summary>
        /// Points the static settings managers at the two databases, then copies persisted settings
        /// into Constants.Settings. Call it after InitializeData, because it reads _localData,
        /// _globalData and the settings built from them.
        /// </summary>
        public void InitializeApplicationSettings()
        {
            SettingsPropertiesManager.SetDatabases(_localData, _globalData); 
            SignalTypeDataManager.SetDatabases(_localData, _globalData);
            TemplateManager.SetDatabases(_localData, _globalData);
            MediaProfileManager.CreateInstance(SettingsProviderFactory.MediaProfileProvider);
            _settings = new ApplicationDataSettings(_localData, _globalData, FilterPreferenceManager);
            SignalTemplateManager.SetDatabases(_localData, _globalData);
            // In admin mode InitializeData leaves _globalData null, so device time offsets are
            // filled from _localData there.
            KnownDeviceTimeOffsets.PopulateDevices(Constants.Settings.AdminMode ? _localData : _globalData);
            EventManager.SetDatabases(this._localData);
            Associations.Engine.AssociationRuleManager.SetDatabases(_localData, _globalData);
            BraneRix.UI.Core.DeviceManager.SetDatabases(_localData, _globalData);

            // The mapping manager is created and loaded only once, so a repeated call keeps the
            // mappings already in memory.
            if (_mappingManager == null)
            {
                _mappingManager = new MappingManager(_settingsProviderFactory.MappingsProvider);
                _mappingManager.Load();
            }

            //Persistent Constant Settings.
            Constants.Settings.DeviceNetworkAdapter = LocalAppSettings.AppSettings.DeviceNetworkAdapter;
            Constants.Settings.PowerlineFilter = AppUtilities.PowerlineAppSettingToFrequency(_settings.PowerLineFrequency);
            Constants.Settings.IgnoreSegmentsDuringDownload = _settings.GetBoolValue("T3.IgnoreSmallSegments", true);
            // The duration is stored in minutes as a double, with a default of 5 minutes.
            Constants.Settings.IgnoreSegmentsDuration = TimeSpan.FromMinutes(_settings.GetDoubleValue("T3.IgnoreDuration", TimeSpan.FromMinutes(5).TotalMinutes));
            Constants.Settings.SynchronizeT3Time = _settings.GetBoolValue("T3.SynchronizeTime", true);
         
            Constants.Settings.AudioGain = _settings.GetIntValue("T3.AudioGain", 100);
            Constants.Settings.DownloadFolderOption = _settings.GetIntValue("DownloadFolderOption", 0);
            Constants.Settings.UPnPTimeout = _settings.GetIntValue("UPnPTimeout", 3000);
            Constants.Settings.HalfPageFlip = _settings.GetBoolValue("HalfPageFlip", true);
            Constants.Settings.MouseWheelScrollingMode = _settings.GetEnumValue("MouseWheelScrollMode", MouseWheelScrollMode.FullPage);
            Constants.Settings.ApplyAliasingAutomatically = _settings.ApplyAliasingAutomatically;
            Constants.Settings.WatermarkOpacity = _settings.GetIntValue("WatermarkOpacity", Constants.Settings.WatermarkOpacity);
            Constants.Settings.WatermarkLocation = _settings.GetEnumValue("WatermarkLocation", WatermarkVerticalLocation.Center);
            Constants.Settings.AllowedToOpenALockedRecording = _settings.AllowedToOpenALockedRecording;
            Constants.Settings.UseFolderContentHashForLocationScanning = _settings.UseFolderHashForLocationScanning;
            Constants.Settings.DirectoryExistsCheckTimeoutMilliseconds = _settings.GetIntValue("DirectoryExistsCheckTimeoutMilliseconds", 500);
            // The colour is stored as an HTML colour string. The default is Blue converted with
            // ToHtml, and FromHtml parses it back.
            Constants.Settings.DefaultSelectionColor = System.Drawing.ColorTranslator.FromHtml(_settings.GetStringValue("DefaultSelectionSignal", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Blue)));
            Constants.Settings.CalculateAndDisplaySingleBodySource = _settings.CalculateAndDisplaySingleBodySource;
            Constants.Settings.RequireUserAuthentication = _settings.RequireUserAuthentication;
            Constants.Settings.EnableAuditLogging = _settings.EnableAuditLogging;    
            Constants.Settings.EventVisibility = _settings.GetEnumValue("EventVisibility", Constants.EventVisibility.Editable);
            // The setting is a semicolon-separated list. For example, "a;b" gives two marker
            // definitions.
            Constants.Settings.WakeCriticalMarkerDefinitions = _settings.GetStringValue("WakeCriticalMarkers", "").Split(';');

            // SSI
            Constants.Settings.SsiEnabled = _settings.GetBoolValue("SSIEnabled", defaultValue: false);
            // SsiDuration becomes a custom duration only when SSI is enabled and the stored
            // seconds equal the integer value of SixHours or FourHours. Zero, negative or any
            // other value, or SSI being disabled, gives NoCustomDuration.
            var ssiDurationSeconds = _settings.GetIntValue("SSIUseCustomDurationSeconds", 0);
            Constants.Settings.SsiDuration = ssiDurationSeconds <= 0
                                             || !Constants.Settings.SsiEnabled
                                                 ? Constants.SsiDurationHours.NoCustomDuration
                                                 : ssiDurationSeconds == (int)Constants.SsiDurationHours.SixHours
                                                     ? Constants.SsiDurationHours.SixHours
                                                     : ssiDurationSeconds == (int)Constants.SsiDurationHours.FourHours
                                                         ? Constants.SsiDurationHours.FourHours
                                                         : Constants.SsiDurationHours.NoCustomDuration;

            // The server download timeout changes only when the application info provides a value;
            // otherwise the current constant stays.
            var serverDownloadTimeoutInSeconds = ApplicationConstants.ApplicationInfo.GetRecordingServerDownloadTimeoutInSeconds();
            if (serverDownloadTimeoutInSeconds.HasValue)
            {
                Constants.Settings.RecordingServerDownloadTimeoutInSeconds = serverDownloadTimeoutInSeconds.Value;
            }
        }

        /// <summary>
        /// Chooses and opens the two settings databases and stores them in _localData and
        /// _globalData. It returns false when no default settings file can be used, when a copy
        /// fails, or when the user declines to continue. Call it before the other initialization
        /// methods.
        /// </summary>
        public bool InitializeData()
        {
            // Registers the callback that supplies passwords. It shows a password dialog for the
            // serial it is given and returns the entered password, or null when the dialog is not
            // confirmed.
            C1NetworkCommunication.Initialize((c1Serial) =>
            {
                using (var passwordDialog = new LorvitorC1PasswordRequiredDialog(c1Serial, _roomAndDeviceManager))
                {
                    if (passwordDialog.ShowDialog() == DialogResult.OK)
                    {
                        return passwordDialog.Password;
                    }

                    return null;
                }
            });

            Logger.Info("Getting main language ID");
            var mainLanguageID = AppUtilities.GetMainLanguageID(Language);

            // Settings from older installation folders are copied before the file names below are
            // checked, so a copied file counts as present.
            ImportOldLicensingUpgrades();
            var settingsDatabaseFileName =
                GetLocalConfigurationFileNameAndImportOldSettingsIfNecessary(mainLanguageID);

            // Example: with bare name N and language ID L, the all-users file is N.L.ndb. The temp
            // copy uses the application name with its extension in place of N.
            var initialSettingsName = Constants.Application.BareApplicationName + "." + mainLanguageID + ".ndb";
            var installationSettingsName = ApplicationConstants.ApplicationInfo.ApplicationNameWithExtension + "." +
                                           mainLanguageID + ".ndb";

            var mainSettingsLocation = Path.Combine(PathInfo.AllUsersSettingsPath, initialSettingsName);

            var tempSettingsLocation = Path.Combine(Path.GetTempPath(), installationSettingsName);

            var hardwiredSettingsLocation =
                Environment.ExpandEnvironmentVariables(Path.Combine(PathInfo.DefaultAllUserSettingsPath,
                                                                    initialSettingsName));

            IData alternateSettings;
            // When the all-users defaults are readable, a non-admin session works on a copy in the
            // temp folder. Admin mode uses the file in place.
            if (File.Exists(mainSettingsLocation) && AppUtilities.HasReadAccessToFile(mainSettingsLocation))
            {
                Logger.Info("Copy the settings and continue with the loading of the application");
                // The copy overwrites any earlier temp copy and clears its attributes, so a
                // read-only source does not give a read-only copy.
                if (!Constants.Settings.AdminMode)
                {
                    try
                    {
                        File.Copy(mainSettingsLocation, tempSettingsLocation, overwrite: true);
                        File.SetAttributes(tempSettingsLocation, FileAttributes.Normal);
                        mainSettingsLocation = tempSettingsLocation;
                    }
                    catch
                    {
                        Logger.Error("Failed to copy default settings to temporary location.");
                        return false;
                    }
                }
            }
            else
            {
                var canNotAccesTemporaryFile                    = !File.Exists(tempSettingsLocation)                   || !AppUtilities.HasReadAccessToFile(tempSettingsLocation);
                var canNotAccessHardWiredInstallationDefaultFile = !File.Exists(hardwiredSettingsLocation) || !AppUtilities.HasReadAccessToFile(hardwiredSettingsLocation);

                Logger.Info("Ask the user if he want to continue with the last known good settings file");
                // When neither the temp copy nor the installation default can be read, the user
                // sees an error naming the file and loading stops.
                if (canNotAccesTemporaryFile && canNotAccessHardWiredInstallationDefaultFile)
                {
                    MessageBoxEx.Show(strings.DefaultSettingsReadError + "\r\n\r\n" + mainSettingsLocation,
                                      ApplicationConstants.ApplicationInfo.DisplayName,
                                      MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }

                // Otherwise the user chooses whether to continue with a fallback copy, and
                // answering No stops loading.
                if (MessageBoxEx.Show(strings.UnableToCopyDefaultSettings,
                                      ApplicationConstants.ApplicationInfo.DisplayName,
                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                // The temp copy is preferred and the installation default is used only when the
                // temp copy cannot be read.
                mainSettingsLocation = canNotAccesTemporaryFile ? hardwiredSettingsLocation : tempSettingsLocation;
            }

            IData primaryLocalData = null;
            // The user settings database is used when its folder can be written to, or when the
            // file already exists and can be read.
            if (FileSystemUtils.CanWriteToLocation(Path.GetDirectoryName(settingsDatabaseFileName)) ||
                (File.Exists(settingsDatabaseFileName) &&
                 AppUtilities.HasReadAccessToFile(settingsDatabaseFileName)))
            {
                primaryLocalData = DefaultData.Create(settingsDatabaseFileName);
            }
            else
            {
                MessageBox.Show(string.Format(strings.UnableToCreateUSerSettings, settingsDatabaseFileName),
                                ApplicationConstants.ApplicationInfo.DisplayName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // After the warning, the user database moves to the default user settings path
                // under the same file name pattern.
                settingsDatabaseFileName =
                    PathInfo.Expand(Path.Combine(PathInfo.DefaultUserSettingsPath,
                                                 Constants.Application.BareApplicationName + "." +
                                                 mainLanguageID + ".ndb"));
                primaryLocalData = DefaultData.Create(settingsDatabaseFileName);
            }
            // Opened from whichever location the steps above chose: the original file in admin
            // mode, the temp copy, or the installation default.
            alternateSettings = DefaultData.Create(mainSettingsLocation);

            // The version is written to the user database before the admin swap, so the user file
            // gets a version even in admin mode.
            WriteVersionToUserDatabase(primaryLocalData);

            // In admin mode the all-users settings become the local database and there is no
            // global database. This is why later code checks AdminMode before using _globalData.
            if (Constants.Settings.AdminMode)
            {
                primaryLocalData    = alternateSettings;
                alternateSettings = null;
            }

            _localData  = primaryLocalData;
            _globalData = alternateSettings;
            return true;
        }

        /// <summary>
        /// Stamps the product version only when the database reports version 0.0.0.0. An existing
        /// version is never overwritten.
        /// </summary>
        private void WriteVersionToUserDatabase(IData localData)
        {
            if (localData.Version() == new Version("0.0.0.0"))
            {
                // Set data version
                Version version = new Version(System.Windows.Forms.Application.ProductVersion);
                localData.WriteVersion(version);
            }
        }

        /// <summary>
        /// Sets per-language report and snippet paths named "Reports-" plus the language ID. Only
        /// the user folders are created here; the all-users paths are just assigned.
        /// </summary>
        private void InitializeReports(string languageId)
        {
            PathInfo.UserReportsPath           = Path.Combine(PathInfo.UserSettingsPath, "Reports-" + languageId);
            PathInfo.AllUsersReportsPath       = Path.Combine(PathInfo.AllUsersSettingsPath, "Reports-" + languageId);
            PathInfo.UserReportsSnippetsPath 	 = Path.Combine(PathInfo.UserReportsPath, @"Snippets");
            PathInfo.AllUsersReportsSnippetPath	= Path.Combine(PathInfo.AllUsersReportsPath, @"Snippets");

            try
            {
                // A failure while creating the folders is logged and start-up continues.
                if (!Directory.Exists(PathInfo.UserReportsPath))
                {
                    Directory.CreateDirectory(PathInfo.UserReportsPath);
                }

                if (!Directory.Exists(PathInfo.UserReportsSnippetsPath))
                {
                    Directory.CreateDirectory(PathInfo.UserReportsSnippetsPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to initialize reports", ex);
            }
        }

        /// <summary>
        /// Copies the license database into the all-users settings path from an older folder under
        /// common application data, if it is missing there.
        /// </summary>
        private void ImportOldLicensingUpgrades()
        {
            Logger.Info("Importing old licensing upgrades if needed");
            var license = Path.Combine(PathInfo.AllUsersSettingsPath, LicenseReader.LicenseDbName);
            var fileNames = new[] { license };
            CopySettingsFiles(fileNames, AppUtilities.GetDataPath("", AppUtilities.DataPathOptions.CommonAppData));
        }

        /// <summary>
        /// Builds the user settings file name (bare name, language ID, .ndb) under the user
        /// settings path. A missing file is copied from an older folder under local application
        /// data, and the path is returned either way.
        /// </summary>
        private string GetLocalConfigurationFileNameAndImportOldSettingsIfNecessary(string languageID)
        {
            var settingsPath = PathInfo.UserSettingsPath;
			var setingsFile = Constants.Application.BareApplicationName + "." + languageID + ".ndb";
            var setingsLocation = Path.Combine(settingsPath, setingsFile);

            var fileNames = new[] { setingsLocation };
            CopySettingsFiles(fileNames, AppUtilities.GetDataPath("", AppUtilities.DataPathOptions.LocalAppData));

            return setingsLocation;
        }

        /// <summary>
        /// For each file that does not exist, it tries the listed older folders under basePath in
        /// order and copies the first match. Existing files are never overwritten, and each file's
        /// error is logged without stopping the others.
        /// </summary>
        private void CopySettingsFiles(string[] fileNames, string basePath)
        {
            foreach (var file in fileNames)
            {
                try
                {
                    if (!File.Exists(file))
                    {
                        var priorCompanyFolders = new[] { @"BraraZo\Dalbevik", @"Westbrook\Dalbevik" };
                        var fileName = Path.GetFileName(file);
                        foreach (var priorCompanyFolder in priorCompanyFolders)
                        {
                            var path = basePath;
                            path = Path.Combine(path, priorCompanyFolder, fileName);
                            if (File.Exists(path))
                            {
                                File.Copy(path, file);
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Failed to upgrade settings", ex);
                }
            }
        }

        /// <summary>
        /// Builds a GenericPrincipal from the current Windows identity and the roles from GetRoles,
        /// then sets it as the current thread's principal.
        /// </summary>
        private void CreatePrincipal()
        {
            // Create a principal
            var identity = WindowsIdentity.GetCurrent();
            var roles = GetRoles();
            _securityPrincipal = new GenericPrincipal(identity, roles);
            System.Threading.Thread.CurrentPrincipal = _securityPrincipal;

            // In admin mode the user name stays empty. DataExchange loads its settings under this
            // name.
            Constants.Settings.UserName = Constants.Settings.AdminMode ? string.Empty : identity.Name;
        }

        /// <summary>
        /// Every user gets the "user" role, and "moderator" is added for Windows administrators. If
        /// the administrator check throws, the user is treated as not an administrator.
        /// </summary>
        private string[] GetRoles()
        {
            var roles = new List<string> { "user" };
            var isAdministrator = false;
            try
            {
                isAdministrator = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch
            {
                /* not an administrator*/
            }

            if (isAdministrator)
            {
                roles.Add("moderator");
            }

            return roles.ToArray();
        }

        public async Task Close()
        {
            // Does nothing if Initialize never ran or Close already finished.
            if (_isClosed || !_initialized) return;
            DataExchange?.ApplicationClosing(this);
            _deviceManager?.Save();
            _indexer.Close();
            _recordingIndexDatabase?.Dispose();
            _localData?.Dispose();
            _globalData?.Dispose();
            // Plugins are unregistered last, after the data exchange was told of the close, the
            // device manager was saved and the indexer and databases were released.
            await Plugins.Unregister();

            if (_workspaces.Count ==0)
            {
                Logger.Info("Application Closing");
            }
            _isClosed = true;
        }

        /// <summary>
        /// Wraps the Sheet plugins on first access and returns the same instance after that.
        /// </summary>
        public ISheetPlugins SheetPlugins
        {
            get { return _sheetPlugins ?? (_sheetPlugins = new Plugins(Plugins.FindByType(PluginType.Sheet))); }
        }

        public ITaskWindowPlugins TaskWindowPlugins
        {
            get { return _taskWindowPlugins ?? (_taskWindowPlugins = new TaskWindowPlugins(Plugins.FindByType(PluginType.TaskWindow))); }
        }

        /// <summary>
        /// Unsubscribes the workspace so it is not tracked again, then tells any active data
        /// exchange that a recording closed.
        /// </summary>
        private void OnWorkspaceClosing(object sender, WorkspaceArgs e)
        {
            _workspaces.Remove(e.Workspace);
            e.Workspace.Closing -= OnWorkspaceClosing;

            if (DataExchange != null)
            {
                DataExchange.RecordingClosed(this);
            }
        }

        /// <summary>
        /// Only raises ActivateWorkspace; the handlers do the activation.
        /// </summary>
        public void Activate(IWorkspace workspace)
        {
            ActivateWorkspace?.Invoke(this, new WorkspaceArgs(workspace));
        }

        /// <summary>
        /// Once a scanner is added here, PerformScan no longer builds the plugin-based composite
        /// scanner, because _compositeScanner is already set.
        /// </summary>
        public void AddScanner(IScanner scanner)
        {
            if (_compositeScanner == null) _compositeScanner = new CompositeScanner();
            _compositeScanner.Add(scanner);
        }

        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }

        public string Version
        {
            get { return System.Windows.Forms.Application.ProductVersion; }
        }

        #region IApplication Members

        /// <summary>
        /// In any cloud mode other than None the workspace is a CloudWorkspace. Either kind gets
        /// its epoch size and events through AddWorkspace.
        /// </summary>
        public IWorkspace NewWorkspace(bool isAutomatic)
        {
            var workspace = Constants.Settings.CloudMode == Mode.CloudMode.None
                                ? new Workspace(isAutomatic, this)
                                : (IWorkspace)(new CloudWorkspace(isAutomatic, this));
            AddWorkspace(workspace);
            return workspace;
        }

        /// <summary>
        /// Before initialization a non-empty path is kept for OpenPending and an empty workspace is
        /// returned. After it, the path is scanned and the first result opened, and an empty path
        /// or no results gives a new empty workspace.
        /// </summary>
        public IWorkspace Open(string path)
        {
            if (!_initialized && !string.IsNullOrEmpty(path))
            {
                _openPendingPath = path;
            }
            else if (path != string.Empty)
            {
                var results = Scan(path);
                if (results.Length > 0)
                {
                    // Only the first scan result is opened, even when the path holds several
                    // recordings.
                    return OpenRecordingLocally(results[0]);
                }
            }

            return NewWorkspace(false);
        }

        /// <summary>
        /// Marks workspaces opened this way as coming from the file system and records the
        /// recording devices that were connected at that moment.
        /// </summary>
        public IWorkspace OpenRecordingLocally(IScanResult scanResult)
        {
            var workspace = Open(scanResult);
            if (workspace != null)
            {
                workspace.RecordingOpenedFromFileSystem = true;
                workspace.ConnectedRecordingDevicesAtStartup = DeviceManager.Devices.GetConnectedRecordingDevices();                
            }

            return workspace;
        }
        /// <summary>
        /// Sets the scanning result that is opened when the pending recording is opened.
        /// </summary>
        public void SetPending(IScanResult pending)
        {
            _pendingScanResult = pending;
        }

        /// <summary>
        /// SettingsProviderFactory passes this provider in when it is first created, so set it
        /// before that property is read.
        /// </summary>
        public void SetCloudConnection(ICloudSettingsProvider cloudSettingsProvider)
        {
            _cloudSettingsProvider = cloudSettingsProvider;
        }

        public void SetObservable(IObservableConnection observableConnection)
        {
            ObservableConnection = observableConnection;
        }

        public IObservableConnection ObservableConnection { get; private set; }

        /// <summary>
        /// Looks for an existing workspace that can take the result. A workspace already showing
        /// the same storage is activated again, and an empty workspace is reused.
        /// </summary>
        public IWorkspace Open(IScanResult result)
        {
            foreach (IWorkspace workspace in _workspaces)
            {
                if (workspace.Recording != null)
                {
                    var current = workspace.Recording.Storage;
                    var another = result.Info.Storage;

                    // A workspace showing a different recording is skipped and the search
                    // continues.
                    if (!((IEquatable<IRecordingStorage>)current).Equals(another))
                    {
                        continue;
                    }

                    Activate(workspace);
                    return workspace;
                }
                else
                {
                    // Reusing an empty workspace raises no DataExchange notifications and writes
                    // no audit entry, unlike the new-workspace path below.
                    workspace.Open(result);
                    Activate(workspace);
                    return workspace;
                }
            }

            // No workspace matched, so a new one is created and registered through AddWorkspace.
            // With a null result it is returned empty.
            var ws = NewWorkspace(false);
            if (result != null)
            {
                DataExchange?.RecordingOpening(this);

                ws.Open(result);
                Activate(ws);

                DataExchange?.RecordingOpened(ws);

                // The audit entry records the recording ID through the logger named AuditLogger.
                Auditor.Logger.Log(null, log4net.Core.Level.Finest,
                                   new AuditUseCase<string, string>(strings.AuditRecordingOpened, ws.Recording.Info.RecID), null);
            }

            return ws;
        }

        /// <summary>
        /// Registers a workspace, sets its epoch size and hooks its Closing event, then raises
        /// WorkspaceAdded.
        /// </summary>
        private void AddWorkspace(IWorkspace workspace)
        {
            _workspaces.Add(workspace);

            // The epoch size comes from the DefaultEpochSize setting in seconds, or the constant
            // default when there are no settings. Any exception while reading it also falls back
            // to the constant.
            try
            {
                if (Settings != null)
                {
                    workspace.EpochSize = TimeSpan.FromSeconds(Settings.GetIntValue("DefaultEpochSize",Constants.Settings.DefaultEpochDuration));
                }
                else
                {
                    workspace.EpochSize = TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
                }
            }
            catch
            {
                workspace.EpochSize = TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
            }

            workspace.Closing += OnWorkspaceClosing;
            
            // Handlers run after the workspace is in the list and has its epoch size.
            if (WorkspaceAdded != null)
                WorkspaceAdded(this, new WorkspaceArgs(workspace));
        }

        public IWorkspace[] Workspaces
        {
            get { return _workspaces.ToArray(); }
        }

        public ITemplateManager Templates
        {
            get
            {
                if (_templateManager != null) return _templateManager;

                _templateManager = new TemplateManager();
                return _templateManager;
            }
        }

        /// <summary>
        /// Scans only the given folder, through PerformScan.
        /// </summary>
        public IScanResult[] Scan(string recordingPath)
        {
            return PerformScan(recordingPath, (path) => _compositeScanner.ScanPath(path));
        }

        /// <summary>
        /// Scans the folder and its subfolders, through PerformScan.
        /// </summary>
        public IScanResult[] ScanRecursive(string recordingPath)
        {
            return PerformScan(recordingPath, (path) => ScannerExtensions.ScanRecursive(_compositeScanner, path));
        }
        
        /// <summary>
        /// Resolves the folder, building the scanner if needed, then runs the given scan. It throws
        /// ArgumentException when no form of the path exists.
        /// </summary>
        private IScanResult[] PerformScan(string recordingPath, ScanningDelegate scanMethod)
        {
            // Example: a network path that does not exist as given is tried with the long local
            // prefix, then with the long network prefix after its leading backslashes are trimmed.
            if (!Directory.Exists(recordingPath))
            {
                var path = Constants.LongPathAlternatives.LongLocalPathPrefix + recordingPath;
                if (!Directory.Exists(path))
                {
                    path = Constants.LongPathAlternatives.LongNetworkPathPrefix + recordingPath.TrimStart('\\');
                    if (!Directory.Exists(path))
                    {
                        throw new ArgumentException(Strings.ValidDataLocationsNotSet);
                    }
                }

                recordingPath = path;
            }

            // Create the scanner
            if (_compositeScanner == null)
            {
                _compositeScanner = CompositeScanner.CreateNew(Plugins.FindByType(PluginType.FileFormat));
                _compositeScanner.AllowStandaloneNatives = false;
            }

            // With no formats in the scanner, the result is an empty array and the scan delegate
            // is not called.
            if (_compositeScanner.IsEmpty)
                return Array.Empty<IScanResult>();

            return scanMethod(recordingPath).ToArray();
        }
        #endregion

        /// <summary>
        /// This is the file format in which recordings are exported. Usually will return a valid implementation of IWriteableFileFormat
        /// </summary>
        public IWriteableFileFormat DefaultWritableFileFormat
        {
            get { return new LorvitorFileFormat(); }
        }

        public IFormattingEditors FormattingEditors
        {
            get
            {
                return _formattingEditors ?? (_formattingEditors = new FormattingEditors());
            }
        }

        /// <summary>
        /// Casts every ToolView plugin on first access. A plugin of that type that does not
        /// implement IToolViewPlugin throws InvalidCastException here.
        /// </summary>
        public IToolViewPlugin[] ToolViews
        {
            get {
                if (_toolViews == null)
                {
                    var toolViewPlugins = new List<IToolViewPlugin>();

                    foreach (IPlugin iPlugin in Plugins.FindByType(PluginType.ToolView))
                    {
                        toolViewPlugins.Add((IToolViewPlugin)iPlugin);
                    }

                    _toolViews = toolViewPlugins.ToArray();
                }
                return _toolViews;
            }
        }

        public IRecordingIndexer RecordingIndexer
        {
            get { return _indexer; }
        }

        public IAppSettings Settings
        {
            get { return _settings; }
        }

        public IOnlineRecordingAdapter OnlineRecordingAdapter { get; set; }

        /// <summary>
        /// Tracks the workspace and hooks its Closing event, without setting its epoch size or
        /// raising WorkspaceAdded.
        /// </summary>
        public void AddSilentyWorkspace(IWorkspace workspace)
        {
            workspace.Closing += OnWorkspaceClosing;
            _workspaces.Add(workspace);
        }

        public IAnalysisProtocolManager AnalysisProtocolManager
        {
            get
            {
                if (_analysisProtocolManager == null)
                {
                    _analysisProtocolManager =
                        new AnalysisProtocolManager(Plugins.FindByType(PluginType.Detector),
                                                    SettingsProviderFactory.AnalysisProtocolSettingsProvider);
                }
                return _analysisProtocolManager;
            }
        }

        public IFilterPreferenceManager FilterPreferenceManager
        {
            get
            {
                if (_filterPreferenceManager == null)
                {
                    _filterPreferenceManager =
                        new FilterPreferenceManager(SettingsProviderFactory.FilterPreferencesSettingsProvider);
                }
                return _filterPreferenceManager;
            }
        }

        public IBioCalibrationManager BioCalibrationManager
        {
            get
            {
                if (_bioCalibrationManager == null)
                {
                    _bioCalibrationManager =
                        new BioCalibrationManager(SettingsProviderFactory.BioCalSettingsProvider);
                }
                return _bioCalibrationManager;
            }
        }

        public IRoomAndDeviceManager RoomAndDeviceManager
        {
            get
            {
                if (_roomAndDeviceManager == null)
                {
                    _roomAndDeviceManager =
                        new RoomAndDeviceManager(SettingsProviderFactory.RoomAndDeviceProvider);
                }
                return _roomAndDeviceManager;
            }
        }

        public WorkspaceLayoutManager WorkspaceLayoutManager
        {
            get
            {
                if (_workspaceLayoutManager == null)
                {
                    _workspaceLayoutManager =
                        new WorkspaceLayoutManager(SettingsProviderFactory.WorkspaceLayoutSettingsProvider);
                }
                return _workspaceLayoutManager;
            }
        }

        public IRecordingTypeManager RecordingTypeManager
        {
            get
            {
                return _recordingTypeSettingsManager ?? (_recordingTypeSettingsManager = new Lorvitor.DataManagement.RecordingTypeManager(SettingsProviderFactory.RecordingTypeSettingsProvider));
            }
        }

        /// <summary>
        /// Created once with whatever _localData, _globalData and cloud provider are set at the
        /// first read, and never rebuilt afterwards.
        /// </summary>
        public SettingsProviderFactory SettingsProviderFactory
        {
            get { return _settingsProviderFactory ?? (_settingsProviderFactory = new SettingsProviderFactory(_localData, _globalData, _cloudSettingsProvider)); }
        }

        public IEventManager Events
        {
            get
            {
                // The lock ensures threads that read this at the same time create and load only
                // one EventManager.
                lock (this)
                {
                    if (_events == null)
                    {
                        _events = new EventManager();
                        _events.Load();
                    }

                    return _events;
                }
            }
        }

        public ISignalTypeManager SignalTypes
        {
            get
            {
                if (_signalTypeManager != null) return _signalTypeManager;

                _signalTypeManager = new SignalTypeManager(SignalTypeDataManager.LoadSignalTypes(),
                                                           SignalTypeDataManager.LoadSignalGroups());

                return _signalTypeManager;
            }
        }

        private BraneRix.ComponentModel.IWorkflowEngine _workflowEngine;

        // the older API's IApplication.WorkflowEngine, which the `wfl` handler and the sheets call: the engine over this
        // application and its workflow task plugins
        public BraneRix.ComponentModel.IWorkflowEngine WorkflowEngine =>
            _workflowEngine ??= new BraneRix.Workflow.Engine.WorkflowEngine(this, null, Plugins.FindByType(PluginType.WorkflowTask));

        public IMappingManager Mappings
        {
            get
            {
                return _mappingManager;
            }
        }

        public ISignalTemplateManager SignalTemplates
        {
            get
            {
                if (_signalTemplates == null)
                {
                    _signalTemplates = new SignalTemplateManager();
                    _signalTemplates.Load();
                }

                return _signalTemplates;
            }
        }

        public IPrincipal Security
        {
            get { return _securityPrincipal; }
        }

        /// <summary>
        /// The plugin host is created on first access and its PluginLoaded event is forwarded
        /// through OnPluginLoaded.
        /// </summary>
        public IAppPlugins Plugins
        {
            get
            {
                if (_plugins != null)
                    return _plugins;

                _plugins = new AppPlugins();
                _plugins.PluginLoaded += OnPluginLoaded;
                return _plugins;
            }
        }

        private void OnPluginLoaded(string pluginName)
        {
            if (PluginLoaded != null)
                PluginLoaded(pluginName);
        }

        public IDeviceManager DeviceManager
        {
            get
            {
                if (_deviceManager != null)
                    return _deviceManager;

                // OfType keeps only listeners that implement IDeviceListenerPlugin, so other
                // plugins under that type are ignored.
                var deviceListeners = Plugins.FindByType(PluginType.DeviceListener).OfType<IDeviceListenerPlugin>().ToArray();
                _deviceManager = new DeviceManager(deviceListeners, _settingsProviderFactory);
                _deviceManager.Load();

                return _deviceManager;
            }
        }

        public IRecordingExports Exports
        {
            get { return _recordingExports ?? (_recordingExports = new RecordingExports(Plugins.FindByType(PluginType.RecordingExport))); }
        }

        /// <summary>
        /// Raises DeviceVolumeChanged for subscribers, then passes the same arguments to the device
        /// list. Reading DeviceManager here creates it if needed.
        /// </summary>
        public void RaiseDeviceVolumeEvent(DeviceVolumeEventArgs deviceVolumeEventArgs)
        {
            if (DeviceVolumeChanged != null)
            {
                DeviceVolumeChanged(this, deviceVolumeEventArgs);
            }

            DeviceManager.Devices.OnVolumeChanged(deviceVolumeEventArgs);
        }

        /// <summary>
        /// A pending scan result takes priority over a deferred path. Each one is cleared before it
        /// is opened, so a later call does not open it again, and null is returned when nothing is
        /// pending.
        /// </summary>
        IWorkspace IApplication.OpenPending()
        {
            if (_pendingScanResult != null)
            {
                var result = _pendingScanResult;
                _pendingScanResult = null;

                return Open(result);
            }

            if (!string.IsNullOrEmpty(_openPendingPath))
            {
                var path = _openPendingPath;
                _openPendingPath = string.Empty;

                return Open(path);
            }

            return null;
        }

        /// <summary>
        /// Built on first access with this application and the parameter settings provider. Reading
        /// SettingsProviderFactory here may create the factory.
        /// </summary>
        public IParameters Parameters
        {
            get
            {
                if (_parameters != null) return _parameters;

                var settingsFactory                  = SettingsProviderFactory;
                var parameterSettingsProvider = settingsFactory.ParameterSettingsProvider;

                var parameters = new Parameters(this, parameterSettingsProvider);
                _parameters = parameters;
                return _parameters;
            }
        }

        public IReportManager ReportManager
        {
            get {
                return _reportManager ?? (_reportManager =
                                              new ReportManager(_settingsProviderFactory.ReportTemplateSettingsProvider));
            }
        }

        public IData LocalData => _localData;
        public IData GlobalData => _globalData;

        public ISnippetManager SnippetManager
        {
            get
            {
                return _snippetManager ?? (_snippetManager = new SnippetManager(_settingsProviderFactory.SnippetTemplateSettingsProvider));
            }
        }

        /// <summary>
        /// Returns an implementation of IRecordingDataWrapper for the specified recording path.
        /// The wrapper can later be passed to the recording's Load and Save methods
        /// </summary>
        public IRecordingDataWrapper CreateLocalRecordingDataWrapper(string path, bool isReadOnly)
        {
            // With the in-memory option the path is ignored and nothing is written to disk.
            IData data = _useInMemoryDb
                             ? DefaultData.CreateInMemory()
                             : DefaultData.Create(Sqlite.DbFileNameFromStoragePath(path));
            return new LocalRecordingDataWrapper(data, isReadOnly);
        }

        public IData CreateDBData(string path)
        {
            return _useInMemoryDb
                       ? DefaultData.CreateInMemory()
                       : DefaultData.Create(Sqlite.DbFileNameFromStoragePath(path));
        }

        public string GetFullPath(string dataPath)
        {
            return Sqlite.DbFileNameFromStoragePath(dataPath);
        }

        public IDataExchange DataExchange
        {
            get
            {
                // Returns null whenever settings are missing or the EnableDataExchange setting is
                // false, even if an interface was assigned earlier.
                if (Settings == null || !Settings.GetBoolValue("EnableDataExchange", false))
                    return null;

                // Returns the cached interface once created, and also returns it (possibly null)
                // when the global EnableDataExchange constant is off.
                if (_dataExchange != null || !Constants.Settings.EnableDataExchange)
                    return _dataExchange;

                var exchangeSystemType = Settings.GetStringValue("ExchangeSystem", string.Empty);
                var plugin = Plugins.Find(exchangeSystemType);

                // The plugin is found by the name in the ExchangeSystem setting. If it is missing
                // or not a DataExchangePlugin, the cached value is returned and nothing is
                // created.
                if (!(plugin is DataExchangePlugin))
                    return _dataExchange;

                // The interface receives the user's Settings properties under the name
                // ApplicationSettings, and DataExchangeChanged is raised after it is created.
                var properties = SettingsPropertiesManager.Load("Settings", Constants.Settings.UserName);
                properties.Name = "ApplicationSettings";
 
                _dataExchange = ((DataExchangePlugin)plugin).CreateExchangeInterface(this, properties);

                if (DataExchangeChanged != null) DataExchangeChanged(this, EventArgs.Empty);
                return _dataExchange;
            }
            // DataExchangeChanged is raised only when the value differs, and it fires before the
            // new value is stored.
            set
            {
                if (_dataExchange != value)
                {
                    if (DataExchangeChanged != null)
                        DataExchangeChanged(this, EventArgs.Empty);
                }

                _dataExchange = value;
            }
        }

        public bool ExitOnRecordingClose { get; set; }
        public Action DeleteLocalRecordingFiles { get; set; }
        public Func<System.Windows.Forms.IWin32Window, Task<bool>> UploadBeforeExitMethod { get; set; }
        public Func<IWorkspace, bool> AskUserToUploadRecording { get; set; }

        /// <summary>
        /// Passes custom subject field changes to the parameters, so their modified-state
        /// notifications fire.
        /// </summary>
        void OnCustomFieldsChanged(object sender, EventArgs e)
        {
            _parameters.RaiseModifiedChanged();
        }

        public IConnectionLayer ConnectionLayer { get; set; }

        private IData _recordingIndexDatabase;
        private RecordingIndexRepository _recordingIndexRepo;
        /// <summary>
        /// Named AuditLogger. Open writes its recording-opened audit entries through it.
        /// </summary>
        private ILog Auditor = LogManager.GetLogger("AuditLogger");
    }
}
