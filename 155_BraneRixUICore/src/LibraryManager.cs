/*
 * Keeps the application's recording library groups and watches their folders, merging in-memory
 * custom groups, folder groups from the recording index repository, and live folder locations from
 * local and global settings into one view. The constructor first moves live folder sets out of the
 * recording database into local settings, loads the scanned-folder names into memory, and then
 * adds the built-in groups, which starts folder watchers. Each watched live folder gets a
 * FolderWatcher that shares the change queue and the set of open recording paths, and scans
 * started on background tasks post their results into that same queue. Busy flags, last scan times
 * and scanned-folder names are tracked per group id. Close stops the watchers and writes the
 * scanned-folder names back to the repository in one transaction.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Constants;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.PriraRa;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Core.DirectoryProcessors;
using BraneRix.UI.Core.FolderWatcher;
using BraneRix.UI.Core.Models;
using Constants = Lorvitor.ComponentModel.Constants.RecordingLibrary;

namespace BraneRix.UI.Core
{
    public class LibraryManager : Lorvitor.ApplicationModel.ILibraryManager
    {
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Raised at the start of DeleteIndex, before any watcher is closed or any data is deleted.
        /// </summary>
        public event EventHandler DeletingIndex;
        private readonly IData _localSettings;
        private readonly IData _globalSettings;
        private readonly IRecordingIndexRepository _recordingIndexRepository;
        private string _downloadFolder;
        /// <summary>
        /// Set only while SetDownloadFolder runs, so that RaiseGroupsChanged stays quiet until that
        /// method raises the event once at its end.
        /// </summary>
        private bool _suspendGroupChangedMessage;
        public event EventHandler GroupsChanged;
        public event EventHandler GroupStatusChanged;
        /// <summary>
        /// The AllStudiesLibrarySet created in Initialize and exposed as MainGroup.
        /// </summary>
        private BaseLibrarySet _mainGroup;
        /// <summary>
        /// Groups that live only in memory (recently added, date ranges, main group); guarded by
        /// locking the list itself, because background tasks read it through LibraryItemGroups.
        /// </summary>
        private readonly List<BaseLibrarySet> _customGroups = new List<BaseLibrarySet>();
        /// <summary>
        /// One watcher per watched live folder path; every read or write locks the list, and other
        /// code iterates the FolderWatchers snapshot instead.
        /// </summary>
        private readonly List<FolderWatcher.FolderWatcher> _folderWatchers = new List<FolderWatcher.FolderWatcher>();
        /// <summary>
        /// Keys are group ids lowercased and trimmed by SetIsGroupBusy and GetIsGroupBusy; a
        /// missing key counts as not busy.
        /// </summary>
        private readonly Dictionary<string, bool> _groupBusyState = new Dictionary<string, bool>();

        /// <summary>
        /// Used to lock last scan time updates
        /// </summary>
        private readonly object _lastScanTimeUpdateLock = new object();

        private readonly List<BaseLibrarySet> _possibleGroups = new List<BaseLibrarySet>();
        /// <summary>
        /// Lowercased paths of recordings currently open; the same bag is passed to every
        /// FolderWatcher created in StartMonitoringFolders.
        /// </summary>
        private readonly ConcurrentBag<string> _pathsInUse = new ConcurrentBag<string>();
        /// <summary>
        /// In-memory scanned-folder names per group id, filled from the repository in the
        /// constructor and written back to it in Close.
        /// </summary>
        private readonly ThreadSafeStringDict _scannedFolderStorage = new ThreadSafeStringDict();
        /// <summary>
        /// Shared queue into which watchers, scans, re-scans and group removals all post their
        /// change items.
        /// </summary>
        private readonly BlockingCollection<IFolderChangeResult> _folderChangeQueue;
        private readonly IApplication _application;
        /// <summary>
        /// Set by Close; after that UpdateGroup does nothing and RaiseGroupsChanged no longer
        /// fires.
        /// </summary>
        private bool _isClosed;
        /// <summary>
        /// Cache used only by the GetLastScanTime1, UpdateLastScanTime1 and DeleteLastScanTime1
        /// methods; the methods without the suffix go to the repository instead.
        /// </summary>
        private readonly ConcurrentDictionary<string, DateTime> _lastScanTimes = new ConcurrentDictionary<string, DateTime>();

        public LibraryManager(IRecordingIndexRepository repository, IData localSettings, IData globalSettings, IApplication application, BlockingCollection<IFolderChangeResult> folderChangeQueue)
        {
            _localSettings = localSettings;
            _globalSettings = globalSettings;
            _recordingIndexRepository = repository;
            _application = application;
            _folderChangeQueue = folderChangeQueue;


            // Without application settings the download folder stays null, so the default location
            // is created with a null path and no directory is made for it.
            if (_application?.Settings != null)
            {
                _downloadFolder = _application.Settings.DownloadFolder;
            }

            // This runs before Initialize, so live folder sets that were held in the recording
            // database are already in local settings when the default location is rebuilt and the
            // watchers start.
            ImportSettingsFromRecordingDb();
            // Must come before Initialize, because the scans that Initialize starts read the
            // scanned-folder names from this storage.
            InitializeScannedFolders();
            
            Initialize();
        }

        /// <summary>
        /// In earlier widnows version folders where stored in memory. This functionality is kept for cross platform data compability. 
        /// It will be removed in later versions. That is the reason why e need to poluate the in memory dictioanry.
        /// </summary>
        private void InitializeScannedFolders()
        {
            var allScannedFolders = _recordingIndexRepository.GetAllScannedFolders();
            foreach (var folderList in allScannedFolders)
            {
                // Fills the in-memory dictionary from each stored entry; Close later clears these
                // entries in the repository and writes them back from memory.
                _scannedFolderStorage.AddList(folderList.GroupID, folderList.FolderNames);
            }
        }

        private void ImportSettingsFromRecordingDb()
        {
            // In admin mode the live folder sets stay in the recording database and local settings
            // are left as they are.
            if (Lorvitor.ComponentModel.Constants.Settings.AdminMode)
                return;

            var existingLiveFolderLibrarySets = _recordingIndexRepository.GetLiveFolderSets();
            foreach (var set in existingLiveFolderLibrarySets)
            {
                // Each live folder set is copied into local settings before the database copies
                // are deleted below.
                _localSettings.Write(set);
            }

            // The delete runs inside a transaction with its errors suppressed, so a failure here
            // does not stop construction; the sets already copied stay in local settings.
            _recordingIndexRepository.ExecuteInTransactionAndSuppressError(() =>
            {
                _recordingIndexRepository.DeleteAllLiveFolderSets();
            });
        }

        private void Initialize()
        {
            // The three sets added here are not live folder sets, so, as far as this code shows,
            // AddCustomGroup starts no watcher for them.
            AddCustomGroup(new RecentlyAddedSet(Constants.RecentlyUpdatedGroupId, Strings.RecentlyUpdated));
            AddCustomGroup(new DateLibrarySet(Constants.RecordedThisMonthGroupId, Strings.RecordedThisMonth, DateRange.ThisMonth, 1));
            AddCustomGroup(new DateLibrarySet(Constants.RecordedLastMonthGroupId, Strings.RecordedLastMonth, DateRange.LastMonth, 2));
            // Passes false, so the last scan time of an existing default location is kept when the
            // default location is rebuilt.
            CreateDefaultLocationGroup(false);

            _mainGroup = new AllStudiesLibrarySet();
            // The main group is added last, after the default location has been written to local
            // settings.
            AddCustomGroup(_mainGroup);
        }

        public void DeleteIndex()
        {
            DeletingIndex?.Invoke(this, EventArgs.Empty);

            try
            {
                // FolderWatchers returns a copy of the list, so removing from the list inside the
                // loop is allowed.
                foreach (FolderWatcher.FolderWatcher folderWatcher in FolderWatchers)
                {
                    lock (_folderWatchers)
                        _folderWatchers.Remove(folderWatcher);

                    folderWatcher.Close();
                    // Directory hashes are dropped for each closed group, so a later hash-based
                    // scan does not compare against data from before the reset.
                    DirectoryHashProcessor.ClearDirectoryHashes(folderWatcher.Group);
                }


                _recordingIndexRepository.ExecuteInTransactionAndSuppressError(() =>
                {
                    // Recordings files don't need to be deleted if we are cleaning the index because 
                    // the source will not be removed.
                    _recordingIndexRepository.ClearAllRecordings();

                    // There might be faster and less data based methods, but we won't know all the table's present and future.
                    _recordingIndexRepository.DeleteAllFolderLibrarySets();

                    // Takes the same lock as the scan-time methods, so a background scan cannot
                    // read or write a scan time while the rows are deleted.
                    lock (_lastScanTimeUpdateLock)
                    {
                        _recordingIndexRepository.DeleteAllScanTimes();
                    }
                });
                // Every user-defined live location is removed from local settings; only the
                // default location is recreated below.
                _localSettings.DeleteAll<LiveFolderLibrarySet>();

                // Passes true, so the default location comes back without its previous last scan
                // time and will be scanned in full.
                CreateDefaultLocationGroup(true);

                // The event is invoked directly here, so unlike RaiseGroupsChanged it fires even
                // after Close or while a download-folder change is in progress.
                GroupsChanged?.Invoke(this, EventArgs.Empty);
                // Starts a watcher for every live folder group that still exists after the reset,
                // which here is the default location.
                StartMonitoringFolders();
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed; whatever steps ran before it are not
                // undone.
                Logger.Error("Error while deleting recording index", ex);
            }
        }

        private void WriteToConsoleIfConsoleModeActive(string message)
        {
            // Output goes to the console only in the indexer's console mode; each line starts with
            // LIBRARYMANAGER; so it can be told apart from other output.
            if (RecordingIndexer.ConsoleMode)
            {
                Console.WriteLine("LIBRARYMANAGER;" + message);
            }
        }

        /// <summary>
        /// Adds recordings from the given paths to a group by queuing them; the indexing itself is
        /// done by whatever takes items from the shared change queue.
        /// </summary>
        public void AddReferenceToRecordingsFromLocations(string[] paths, BaseLibrarySet set)
        {
            // Required to set the filename property.
            var folderInfo = RecordingIndexerUtilities.ParseDirectories(paths
                .Where(path => Directory.Exists(path))
                .Select(path => new DirectoryInfo(path))
                .ToList()).Select(l => l.FullName).ToList();

            // Only paths that exist are passed to ParseDirectories; paths that do not exist are
            // dropped without notice.
            ReferenceAddedResult result = new ReferenceAddedResult(set, folderInfo);

            _folderChangeQueue.Add(result);
        }

        public BaseLibrarySet[] PossibleGroups => _possibleGroups.ToArray();

        private void CreateDefaultLocationGroup(bool totalReset)
        {
            // The current default location is read before the admin-mode check so that its last
            // scan time can be carried over to the new set.
            var existingGroup = DownloadGroup as LiveFolderLibrarySet;

            if (Lorvitor.ComponentModel.Constants.Settings.AdminMode)
                return;

            // The default location is always deleted and written again, which guarantees a single
            // entry with the current download folder.
            _localSettings.Delete<LiveFolderLibrarySet>($"Guid = '{Lorvitor.ComponentModel.Constants.RecordingLibrary.DEFAULT_GROUP_ID.ToString().ToLower()}'");

            LiveFolderLibrarySet set;
            // Example: when the constructor runs with an existing default location, totalReset is
            // false and its LastScanTime is kept; DeleteIndex passes true, which drops it.
            if (!totalReset && existingGroup != null)
                set = new LiveFolderLibrarySet(Lorvitor.ComponentModel.Constants.RecordingLibrary.DEFAULT_GROUP_ID, Strings.DefaultRecordingsLocation, _downloadFolder, false, existingGroup.LastScanTime);
            else
                set = new LiveFolderLibrarySet(Lorvitor.ComponentModel.Constants.RecordingLibrary.DEFAULT_GROUP_ID, Strings.DefaultRecordingsLocation, _downloadFolder, false);

            try
            {
                // The download folder is created when missing; a failure is only logged, and the
                // set is still written.
                if (set.Path != null && !Directory.Exists(set.Path))
                    Directory.CreateDirectory(set.Path);
            }
            catch (Exception ex)
            {
                Logger.Error($"Could not create directory {set.Path}", ex);
            }

            _localSettings.Write(set);
        }

        public BaseLibrarySet MainGroup => _mainGroup;

        /// <summary>
        /// Returns false for any set that is not a StudyLibrarySet and for a set that no watcher
        /// covers; otherwise returns the error state and message of the first watcher whose path
        /// matches while ignoring case.
        /// </summary>
        public bool IsGroupInError(BaseLibrarySet set, out string message)
        {
            message = string.Empty;
            try
            {
                if (!(set is StudyLibrarySet liveFolderSet))
                    return false;

                // Exceptions thrown while reading the watchers are logged, and the method then
                // reports the group as not in error.
                foreach (FolderWatcher.FolderWatcher fw in FolderWatchers)
                {
                    if (string.Equals(fw.Group.Path, liveFolderSet.Path, StringComparison.OrdinalIgnoreCase))
                    {
                        message = fw.ErrorMessage;
                        return fw.IsWatcherInError;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error while checking if group is in error", ex);
            }

            return false;
        }

        /// <summary>
        /// Checks for new recordings under the root path of the given watched directory. This occurs as part of the main check in the UI.
        /// new recordings under any root directory will result in a call to check if groups are in error or not, which is an expensive operation.
        /// </summary>
        /// <param name="set"></param>
        public void CheckGroupForNewRecordings(BaseLibrarySet set)
        {
            try
            {
                // Only live folder groups have watchers; any other kind of set returns at once.
                if (!(set is LiveFolderLibrarySet liveFolderSet))
                    return;

                foreach (FolderWatcher.FolderWatcher fw in FolderWatchers)
                {
                    // The path comparison here is case-sensitive, unlike IsGroupInError and
                    // GetGroupByPath.
                    if (fw.Group.Path == liveFolderSet.Path)
                    {
                        // Passes true, so every directory is checked even when the root's modified
                        // time has not changed since the last scan.
                        StartProcessingTask(liveFolderSet, true);

                        if (fw.IsWatcherInError)
                        {
                            // A watcher in error is set up again, and groups are reported as
                            // changed so the UI can refresh the error state.
                            fw.Initialize();
                            RaiseGroupsChanged();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(nameof(CheckGroupForNewRecordings), ex);
            }
        }

        /// <summary>
        /// Forces a full rescan: with no stored scan time GetLastScanTime returns
        /// DateTime.MinValue, so every folder counts as changed, and with no scanned-folder names
        /// nothing counts as already seen.
        /// </summary>
        public void ReScanLocation(BaseLibrarySet set)
        {
            // reset time, directory scanned record and operation
            DeleteLastScanTime(set.GetIdAsString());
            _scannedFolderStorage.Clear(set.GetIdAsString());

            // The removal is queued before the new scan is started, so the consumer of the queue
            // receives it ahead of that scan's changes.
            _folderChangeQueue.Add(new RemoveAllRecordingInLibrary(set));
            CheckGroupForNewRecordings(set);
        }

        /// <summary>
        /// Looks up the default location, preferring the global settings entry (marked IsGlobal)
        /// over the local one; returns null when neither has it.
        /// </summary>
        public BaseLibrarySet DownloadGroup
        {
            get
            {
                if (_globalSettings != null)
                {
                    var itemFilter = $"Guid = '{Constants.DEFAULT_GROUP_ID.ToString().ToLower()}'";
                    var results = _globalSettings.Filtered<LiveFolderLibrarySet>(itemFilter).ConvertTo<LiveFolderLibrarySet>();

                    if (results.Length > 0)
                    {
                        results[0].IsGlobal = true;
                        return results[0];
                    }
                }

                var liveSet = _localSettings.Filtered<LiveFolderLibrarySet>($"Guid = '{Constants.DEFAULT_GROUP_ID.ToString().ToLower()}'").FirstOrDefault();
                return liveSet?.ConvertTo<LiveFolderLibrarySet>();
            }
        }

        /// <summary>
        /// Keys are used exactly as given here, with no lowercasing or trimming.
        /// </summary>
        public void RemoveFromScannedFolders(string groupId, string valueToRemove)
        {
            _scannedFolderStorage.RemoveFromList(groupId, valueToRemove);
        }

        public void AddToScannedFolders(string groupId, string valueToAdd)
        {
            _scannedFolderStorage.AddToList(groupId, valueToAdd);
        }

        /// <summary>
        /// Used for development and debugging
        /// </summary>
        public void PrintWatchers()
        {
            foreach (FolderWatcher.FolderWatcher watcher in FolderWatchers)
            {
                Console.WriteLine($"ID:{watcher.Group.GetIdAsString()};Path:{watcher.Group.Path}");
            }
        }

        public BaseLibrarySet GetGroupByPath(string path)
        {
            // Returns the group of the first watcher whose path matches while ignoring case, or
            // null when no watcher matches.
            return FolderWatchers.FirstOrDefault(g => g.Group.Path.Equals(path, StringComparison.InvariantCultureIgnoreCase))?.Group;
        }

        /// <summary>
        /// Looks a group up by id in this order: in-memory custom groups, folder sets in the
        /// repository, global live sets (marked IsGlobal), then local live sets; the first hit
        /// wins.
        /// </summary>
        public BaseLibrarySet GetRecordingGroup(string guid)
        {
            lock (_customGroups)
            {
                // Guid.ToString gives lowercase text with hyphens, so a custom group is found only
                // when guid is given in that form.
                foreach (var group in _customGroups.Where((group => group.ID.ToString() == guid)))
                    return group;
            }

            var set = _recordingIndexRepository.GetFolderLibrarySetById(guid);
            if (set != null)
            {
                return set.ConvertTo<FolderLibrarySet>();
            }

            if (_globalSettings != null)
            {
                set = _globalSettings.Filtered<LiveFolderLibrarySet>("guid = @guid", guid).FirstOrDefault();
                if (set != null)
                {
                    LiveFolderLibrarySet liveSet = set.ConvertTo<LiveFolderLibrarySet>();
                    if (liveSet != null)
                    {
                        liveSet.IsGlobal = true;
                    }
                    return liveSet;
                }
            }

            set = _localSettings.Filtered<LiveFolderLibrarySet>("guid = @guid", guid).FirstOrDefault();

            if (set == null)
                return null;

            return set.ConvertTo<LiveFolderLibrarySet>();
        }

        /// <summary>
        /// Only the recording entries of the group are cleared; the group definition itself is
        /// kept.
        /// </summary>
        public void ClearGroup(BaseLibrarySet group)
        {
            // Delete all recording entries, filename, created date, and modified date references. 
            _recordingIndexRepository.ClearGroup(group.ID);
        }

        public BaseLibrarySet AddLocationGroup(string path)
        {
            // The folder name becomes the label; example: for C:\Data\Scans the label is Scans.
            string label = Path.GetFileName(path);
            if (string.IsNullOrEmpty(label))
            {
                // A drive root such as D:\ has no file name, so the volume label is used instead.
                DriveInfo info = new DriveInfo(path);
                label = info.VolumeLabel;
            }

            // The new location is written to local settings only; no watcher is started here, that
            // happens on the next StartMonitoringFolders call.
            var set = new LiveFolderLibrarySet(Guid.NewGuid(), label, path, true);
            _localSettings.Write(set);
            RaiseGroupsChanged();

            return set;
        }

        public BaseLibrarySet AddFolderGroup(string name)
        {
            // Folder groups are stored in the recording index repository, not in settings.
            var set = new FolderLibrarySet(Guid.NewGuid(), name);
            _recordingIndexRepository.WriteFolderLibrarySet(set);
            RaiseGroupsChanged();

            return set;
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can iterate it while other threads add
        /// or remove watchers.
        /// </summary>
        public FolderWatcher.FolderWatcher[] FolderWatchers
        {
            get
            {
                lock (_folderWatchers)
                    return _folderWatchers.ToArray();
            }
        }

        public void SetRecordingIsOpen(bool open, string path)
        {
            // compare case insensitive
            path = path.ToLower();

            // Paths are stored lowercased, so C:\A.rec and c:\a.rec count as the same recording.
            if (open)
            {
                if (!_pathsInUse.Contains(path))
                    _pathsInUse.Add(path);
            }
            else
            {
                // A bag cannot remove a given element, so elements are taken until the given
                // path is found and the others are put back.
                lock (_pathsInUse)
                {
                    // Items taken before the match are collected here and put back afterwards;
                    // items still in the bag after the match are not touched, and only the first
                    // matching item is removed.
                    var remaining = new List<string>();
                    while (_pathsInUse.TryTake(out var item))
                    {
                        if (item == path)
                            break;
                        remaining.Add(item);
                    }
                    foreach (var item in remaining)
                        _pathsInUse.Add(item);
                }
            }
        }
        /// <summary>
        /// Lowercases the path in the same way as SetRecordingIsOpen before the lookup.
        /// </summary>
        public bool GetRecordingIsOpen(string path)
        {
            // compare lower case
            return _pathsInUse.Contains(path.ToLower());
        }

        public void StartMonitoringFolders()
        {
            // LibraryItemGroups is built anew on each call, so live locations just written to
            // settings are seen here.
            foreach (BaseLibrarySet item in LibraryItemGroups)
            {
               var group = item as LiveFolderLibrarySet;
                if (group == null)
                    continue;

                // A watcher per path is enough; groups whose path is already watched are skipped,
                // which also makes repeated calls harmless.
                if (FolderWatchers.Any(w => w.Group.Path == group.Path))
                    continue;

                var fw = new FolderWatcher.FolderWatcher(group, _folderChangeQueue, _pathsInUse, null);
                fw.Initialize();

                // A scan is started only when the watcher came up without an error message; the
                // watcher is stored either way, so IsGroupInError can report the error.
                if (string.IsNullOrWhiteSpace(fw.ErrorMessage))
                {
                    StartProcessingTask(group, false);
                }

                lock (_folderWatchers)
                    _folderWatchers.Add(fw);

                // Raised once for each watcher that is added.
                GroupStatusChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void AddCustomGroup(BaseLibrarySet group)
        {
            lock (_customGroups)
            {
                _customGroups.Add(group);
                // StartMonitoringFolders runs while the lock is still held; it reads
                // LibraryItemGroups, which locks the same list again, and that works because the
                // lock is re-entrant on the same thread.
                if (group is LiveFolderLibrarySet)
                    StartMonitoringFolders();
            }
        }

        /// <summary>
        /// Update to the database, or, if it's a virtual set, in memory.
        /// </summary>
        /// <param name="group"></param>
        public void UpdateGroup(BaseLibrarySet group)
        {
            // After Close nothing is written and no event is raised.
            if (_isClosed)
                return;

            if (group is LiveFolderLibrarySet)
            {
                // A live set is replaced by delete and write in local settings when it is stored
                // there, otherwise in global settings; a set found in neither is not written at
                // all.
                if (_localSettings.ContainsTable<LiveFolderLibrarySet>() && _localSettings.Contains(group as LiveFolderLibrarySet))
                {
                    _localSettings.Delete(group as LiveFolderLibrarySet);
                    _localSettings.Write(group as LiveFolderLibrarySet);
                }
                else if (_globalSettings != null && _globalSettings.ContainsTable<LiveFolderLibrarySet>() && _localSettings.ContainsTable<LiveFolderLibrarySet>() && _globalSettings.Contains((group as LiveFolderLibrarySet)))
                {
                    _globalSettings.Delete((group as LiveFolderLibrarySet));
                    _globalSettings.Write((group as LiveFolderLibrarySet));
                }
            }
            else if (group is IDbSerializable serializable)
            {
                // Other sets that can be serialized are updated in the repository; sets that
                // cannot, such as in-memory ones, are left as they are.
                _recordingIndexRepository.UpdateGroup(serializable);
            }

            // Raised after any update, including when nothing was written.
            GroupStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Start the processing task independed of the calling code.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="forceCheckAllDirectories"></param>
        private void StartProcessingTask(LiveFolderLibrarySet group, bool forceCheckAllDirectories)
        {
            // No need to wait for this to finish, else it would be done with Task.Run(...).Wait()
            if (Lorvitor.ComponentModel.Constants.Settings.UseFolderContentHashForLocationScanning)
            {
                // The task is not awaited, so exceptions inside ProcessDirectoryUsingFolderHash
                // are not seen by the caller.
                Task.Run(() =>
                {
                    ProcessDirectoryUsingFolderHash(group, forceCheckAllDirectories);
                });
            }
            else
            {
                // Task.Run with a Task-returning lambda finishes when that task does, and
                // InitialProcessDirectory returns an already completed task.
                Task.Run(() => InitialProcessDirectory(group, forceCheckAllDirectories));
            }
        }


        /// <summary>
        /// Does a time-based scan: it compares modified times with the group's last scan time and
        /// queues the changed folders, and all exceptions are logged rather than thrown.
        /// </summary>
        private Task InitialProcessDirectory(LiveFolderLibrarySet group, bool checkAllDirs)
        {
            try
            {
                var path = group.Path;
                var groupId = group.ID.ToString();

                Logger.Info($"Starting initial folder scan: {path} - {groupId}");
                WriteToConsoleIfConsoleModeActive($@"START;ProcessDirectory;GroupId:{groupId};Path:{path}");

                // The indexer's scanning flag is set here; this method never clears it.
                RecordingIndexer.IsScanning = true;

                var lastScanTime = GetLastScanTime(groupId);
                
                var di = new DirectoryInfo(path);
                // Example: with no stored scan time lastScanTime is DateTime.MinValue, so any real
                // modified time is later and the root counts as changed.
                var pathHasLatestChange = RecordingIndexerUtilities.GetLatestModifiedTimeOfDirectory(di) > lastScanTime;
                
                // Nothing is queued when the folder is missing, or when the root has not changed
                // and no full check was asked for.
                if (!di.Exists || (!pathHasLatestChange && !checkAllDirs))
                {
                    Logger.Info($"Initial folder scan completed for path {path}. Nothing do to.");
                    WriteToConsoleIfConsoleModeActive($"FINISHED;ProcessDirectory;GroupId:{groupId};Path:{path};LocationTimeChanged:{pathHasLatestChange};CheckAllDir;{checkAllDirs};NothingToDo");
                    return Task.CompletedTask;
                }

                // Parse all folders under the given root
                var folders = RecordingIndexerUtilities.ParseDirectory(di);
                // The root itself is added to the list only when it changed, so files directly
                // under it are checked as well.
                if (pathHasLatestChange)
                {
                    folders.Add(
                        new BasicFolderInfo
                        {
                            FullName = di.FullName,
                            Name = di.Name,
                            UtcLastModified = di.LastWriteTimeUtc
                        });
                }

                // The names of folders already scanned for this group are given to
                // DetermineChanges along with the last scan time.
                var scannedFolders = GetGroupScannedFolderNames(groupId);

                // Compare date of latest change with last change in db
                var folderChanges = DirectoryProcessor.DetermineChanges(group, folders, lastScanTime, scannedFolders);
                // The group is marked busy before the changes are queued, so the flag is already
                // set by the time anything can take the item from the queue.
                SetGroupBusy(group);
                _folderChangeQueue.Add(folderChanges);
                Logger.Info($"Initial processing scan completed for path {path}. {folderChanges.FoldersThatRequireScanningAndIndexing.Count} need scanning and indexing");
                WriteToConsoleIfConsoleModeActive($"FINISHED;ProcessDirectory;GroupId:{groupId};Path:{path};LocationTimeChanged:{pathHasLatestChange};CheckAllDir;{checkAllDirs};");

                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                Logger.Error($"Unhandled exception in {nameof(InitialProcessDirectory)} for group {group?.ID} path {group?.Path}", ex);
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Does a hash-based scan: change detection is left entirely to DirectoryHashProcessor and
        /// the result is queued; unlike the time-based scan, this method neither sets the busy flag
        /// nor catches exceptions.
        /// </summary>
        private void ProcessDirectoryUsingFolderHash(LiveFolderLibrarySet group, bool checkAllDirs)
        {

            Logger.Info($"Starting initial folder scan: {group.Path} - {group.Path}");

            var folderChanges = DirectoryHashProcessor.DetermineChanges(group, checkAllDirs);

            _folderChangeQueue.Add(folderChanges);

            Logger.Info($"Initial folder scan completed using folder hash for path {group.Path}. Folder Changes enqueued");
        }

        public void SetDownloadFolder(string location)
        {
            // The download folder cannot be changed here while the default location comes from
            // global settings.
            if (DownloadGroup != null && DownloadGroup.IsGlobal)
                return;

            if (_downloadFolder == location)
                return;

            // GroupsChanged is held back while groups are removed and added, and is raised once
            // after the finally block.
            _suspendGroupChangedMessage = true;
            try
            {
                var prevDownloadFolder = _downloadFolder;
                _downloadFolder = location;

                // Only the first live set whose path equals the previous download folder is
                // removed, which stops its watcher and queues a clear of its recordings.
                var downloadGroup = LibraryItemGroups.OfType<LiveFolderLibrarySet>().Where(set => set.Path == prevDownloadFolder);
                foreach (var set in downloadGroup)
                {
                    RemoveGroup(set.ID);
                    break;
                }

                _localSettings.Delete<LiveFolderLibrarySet>("Guid = @guid", Constants.DEFAULT_GROUP_ID.ToString().ToLower());
                var defaultSourceSet = new LiveFolderLibrarySet(Constants.DEFAULT_GROUP_ID, Strings.DefaultRecordingsLocation, _downloadFolder, false);

                // When the new location has no content the default location is only deleted, not
                // written again, so no default location remains.
                if (location.HasContent())
                {
                    _localSettings.Write(defaultSourceSet);
                }

                // Starts a watcher for the new default location, since none exists for its path
                // yet.
                StartMonitoringFolders();
            }
            finally
            {
                _suspendGroupChangedMessage = false;
            }

            RaiseGroupsChanged();
        }

        public BaseLibrarySet[] LibraryItemGroups
        {
            get
            {
                // Builds the list in this order: custom groups, repository folder sets, local live
                // sets, then global live sets marked IsGlobal.
                var results = new List<BaseLibrarySet>();

                try
                {
                    lock (_customGroups)
                        results.AddRange(_customGroups);

                    results.AddRange(_recordingIndexRepository.GetFolderLibrarySets());
                    results.AddRange(_localSettings.All<LiveFolderLibrarySet>().ConvertTo<LiveFolderLibrarySet>());

                    if (_globalSettings != null)
                    {
                        var globalLocations = _globalSettings.All<LiveFolderLibrarySet>().ConvertTo<LiveFolderLibrarySet>();
                        foreach (var item in globalLocations)
                        {
                            item.IsGlobal = true;
                            results.Add(item);
                        }
                    }

                    // Because global sets are added last, LastOrDefault keeps the global default
                    // location when both a local and a global one exist; example: two entries with
                    // DEFAULT_GROUP_ID become one, the global one.
                    if (results.Count(x => x.ID == Constants.DEFAULT_GROUP_ID) > 1)
                    {
                        // Global version will always be used over user version
                        BaseLibrarySet itemTokeep = results.LastOrDefault(x => x.ID == Constants.DEFAULT_GROUP_ID);
                        results.RemoveAll(x => x.ID == Constants.DEFAULT_GROUP_ID && x != itemTokeep);
                    }
                }
                catch (Exception ex)
                {
                    // On an error the groups collected so far are still returned.
                    Logger.Error("Error while getting library item groups", ex);
                }

                return results.ToArray();
            }
        }

        /// <summary>
        /// Removes the group by id (watcher, stored set, custom entry) and then also deletes the
        /// given object from local settings or the repository, together with its scanned-folder
        /// names and last scan time.
        /// </summary>
        public void RemoveGroup(BaseLibrarySet group)
        {
            var set = (IDbSerializable)group;
            if (set == null) return;

            RemoveGroup(group.ID);

            if (group is LiveFolderLibrarySet)
            {
                _localSettings.Delete(set);
            }
            else
            {
                _recordingIndexRepository.DeleteLiveFolderLibrarySet(set);
            }

            _scannedFolderStorage.Clear(group.ID.ToString());
            DeleteLastScanTime(group.ID.ToString());
        }

        public void RemoveGroup(Guid id)
        {
            bool changed = false;
            BaseLibrarySet group = null;

            // Only the first live set with a matching id is handled; its watcher is found by path
            // and closed.
            foreach (LiveFolderLibrarySet set in LibraryItemGroups.OfType<LiveFolderLibrarySet>())
            {
                if (set.ID != id)
                    continue;

                group = set;
                foreach (FolderWatcher.FolderWatcher folderWatcher in FolderWatchers)
                {
                    if (folderWatcher.Group.Path != set.Path) //use explicit Path, otherwise
                        continue;
                    //recording in virtual location will not be removed

                    lock (_folderWatchers) _folderWatchers.Remove(folderWatcher);
                    folderWatcher.Close();
                    DirectoryHashProcessor.ClearDirectoryHashes(folderWatcher.Group);

                    changed = true;
                    break;
                }
                break;
            }

            // Both stores are deleted by id whatever kind of group it was, so the id is removed
            // from wherever it was stored.
            _recordingIndexRepository.DeleteFolderLibrarySetById(id);
            _localSettings.Delete<LiveFolderLibrarySet>("guid = @guid", id);
            lock (_customGroups)
            {
                foreach (BaseLibrarySet set in _customGroups)
                {
                    if (set.ID != id)
                        continue;

                    changed = true;
                    _customGroups.Remove(set);
                    break;
                }
            }

            // A clear of the group's recordings is queued only when a live set with this id was
            // found.
            if (group != null)
            {
                try
                {
                    _folderChangeQueue.Add(new GroupClear(group.ID));
                }
                catch (Exception ex)
                {
                    Logger.Error("Error removing group", ex);
                }
            }

            // GroupsChanged fires only when a watcher or a custom group was removed.
            if (changed)
                RaiseGroupsChanged();
        }

        private void RaiseGroupsChanged()
        {
            if (_isClosed || _suspendGroupChangedMessage)
                return;

            GroupsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keys are lowercased and trimmed; a missing key gives default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime GetLastScanTime1(string groupId)
        {
            var key = groupId.ToLower().Trim();
            _lastScanTimes.TryGetValue(key, out var result);

            return result;
        }

        public void UpdateLastScanTime1(string groupId, DateTime scanTime)
        {
            var key = groupId.ToLower().Trim();
            _lastScanTimes.AddOrUpdate(key, scanTime, (k,existingValue) => scanTime);
        }

        public void DeleteLastScanTime1(string groupId)
        {
            var key = groupId.ToLower().Trim();
            _lastScanTimes.TryRemove(key, out var cachedTime);
        }

        /// <summary>
        /// Reads every scan-time entry, keeps those whose id matches while ignoring case, and
        /// returns the latest LastUpdate, or DateTime.MinValue when there is none.
        /// </summary>
        public DateTime GetLastScanTime(string groupId)
        {
            var id = groupId.ToLower().Trim();

            DateTime lastUpdate;
            lock (_lastScanTimeUpdateLock)
            {
                var entry = _recordingIndexRepository.GetAllScanTimeEntries().Where(a => a.GroupID.Equals(id, StringComparison.InvariantCultureIgnoreCase)).OrderByDescending(a => a.LastUpdate).FirstOrDefault();
                lastUpdate = entry?.LastUpdate ?? DateTime.MinValue;
                Logger.Debug($"Get last scan time for {id},  {lastUpdate:yyyy-MM-dd HH:mm:ss.fff}");
            }
            return lastUpdate;

        }

        public void UpdateLastScanTime(string groupId, DateTime scanTime)
        {
            lock (_lastScanTimeUpdateLock)
            {
                // The id is stored lowercased and trimmed, matching how GetLastScanTime looks it
                // up.
                var id = groupId.ToLower().Trim();
                var entry = new LastScanTimeEntry()
                {
                    GroupID = id,
                    LastUpdate = scanTime
                };

                _recordingIndexRepository.UpdateLastScanTimeEntry(entry);
            }
        }

        public void DeleteLastScanTime(string groupId)
        {

            lock (_lastScanTimeUpdateLock)
            {
                var id = groupId.ToLower().Trim();
                var entry = new LastScanTimeEntry()
                {
                    GroupID = id
                };
                _recordingIndexRepository.DeleteLastScanTimeEntry(entry);
            }
        }


        /// <summary>
        /// Lookups use the group id exactly as given.
        /// </summary>
        public HashSet<string> GetGroupScannedFolderNames(string groupId)
        {
            return _scannedFolderStorage.GetValuesForKey(groupId);
        }

        public void SetGroupScannedFolderNames(string groupId, IEnumerable<string> folders)
        {
            _scannedFolderStorage.Overwrite(groupId, folders);
        }


        private void SetGroupBusy(string groupId)
        {
            SetIsGroupBusy(groupId, true);
        }

        private void SetGroupNotBusy(string groupId)
        {
            SetIsGroupBusy(groupId, false);
        }

        public void SetGroupBusy(BaseLibrarySet group)
        {
            if (group != null)
            {
                SetGroupBusy(group.ID.ToString());
            }
        }

        public void SetGroupNotBusy(BaseLibrarySet group)
        {
            if (group != null)
            {
                SetGroupNotBusy(group.ID.ToString());
            }
        }

        /// <summary>
        /// Groups never marked busy report false.
        /// </summary>
        public bool GetIsGroupBusy(string groupId)
        {
            // return busy state if groupID is present. If not return false
            lock (_groupBusyState)
            {
                _groupBusyState.TryGetValue(groupId.ToLower().Trim(), out var result);
                return result;
            }
        }

        /// <summary>
        /// The event fires only on an actual change. Access to the dictionary is guarded by a
        /// lock, since calls come from background tasks.
        /// </summary>
        public void SetIsGroupBusy(string groupId, bool isBusy)
        {
            // Normalised the same way as GetIsGroupBusy, so ids differing only in case or
            // surrounding spaces share one flag.
            string groupIdNorm = groupId.ToLower().Trim();
            lock (_groupBusyState)
            {
                // Calling GetIsGroupBusy here takes the same lock again on this thread, which is
                // allowed; the early return means the event fires only when the value really
                // changes.
                if (GetIsGroupBusy(groupId) == isBusy)
                {
                    return;
                }

                _groupBusyState[groupIdNorm] = isBusy;
            }

            // Raised outside the lock, so handlers that call back into the busy-state methods
            // cannot block on it.
            GroupStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Checks if any group is marked as busy.
        /// Used in batch operations to determine if it is save to further operate
        /// </summary>
        /// <returns></returns>
        public bool AnyGroupIsBusy()
        {
            // True while any group has its flag set; groups never set count as not busy.
            lock (_groupBusyState)
                return _groupBusyState.ContainsValue(true);
        }

        public bool FolderWatcherHasPendingTask()
        {
            lock (_folderWatchers)
            {
                // Reports whether any watcher still has processing tasks waiting.
                return _folderWatchers.Any(w => w.HasProcessingTasks);
            }
        }

        public void Close()
        {
            // Set first, so updates and GroupsChanged events that arrive during shutdown are
            // ignored.
            _isClosed = true;
            // Watchers are closed but left in the list.
            foreach (FolderWatcher.FolderWatcher watcher in FolderWatchers)
            {
                watcher.Close();
            }

            Logger.Debug("Saving scanned folders");
            // The stored scanned folders are cleared and written again inside one transaction.
            _recordingIndexRepository.ExecuteInTransaction(() =>
            {
                _recordingIndexRepository.ClearScannedFolders();
                foreach (var entry in _scannedFolderStorage.GetAll())
                {
                    // store as concatenated string
                    ScannedFolderNamesEntry storageEntry = new ScannedFolderNamesEntry()
                    {
                        GroupID = entry.Key,
                        FolderNames = string.Join(";", entry.Value)
                    };
                    // Example: a group with scanned folders A and B is stored with FolderNames
                    // "A;B".
                    _recordingIndexRepository.SetGroupScannedFolderEntry(storageEntry);
                }
            });
            Logger.Debug("Scanned folders saved");
        }
    }
}
