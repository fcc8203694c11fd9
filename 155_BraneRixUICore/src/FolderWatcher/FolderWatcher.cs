/*
 * Watches one library folder for file-system events, with subfolders excluded, and turns them into
 * folder-change work. Created and write-time events are passed to a FolderWatcherProcessor unless
 * the name is ignored, the path holds an .orc file, or the lowercased path is in the shared in-use
 * bag. Deleted and renamed events wait 2.5 seconds in per-path pending dictionaries, so repeats in
 * that window collapse into one result added directly to the shared queue. Initialize must be
 * called to start watching. Start failures and watcher errors set IsWatcherInError and
 * ErrorMessage instead of throwing, and Close detaches the handlers and stops the watcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.IO;
using BraneRix.UI.Core.Models;
using System.Threading.Tasks;

using SystemUtilities;
using Lorvitor.SystemUtilities;

using Lorvitor;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using log4net;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Core.FolderWatcher {
    /// <summary>
    /// Monitors a library folder and queues the response to new, changed, deleted and renamed files within that folder
    /// </summary>
    public class FolderWatcher {
        
        private static readonly ILog Logger = LogManager.GetLogger(typeof(FolderWatcher));

        #region Private Pending Event Collections

        /// <summary>
        /// These hold the paths whose delete, or rename keyed by new path, is waiting out the
        /// delay. Only the presence of a key matters, and the stored value is never read.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> _pendingFileDeleted = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentDictionary<string, bool> _pendingFileRenamed = new ConcurrentDictionary<string, bool>();
        #endregion

        #region Construction 

        /// <summary>
        /// The queue, the in-use bag and the group are shared with the caller. The processor is
        /// given the same queue and access helper, and a null accessHelper is replaced with a new
        /// AccessHelper.
        /// </summary>
        public FolderWatcher(LiveFolderLibrarySet liveGroup, BlockingCollection<IFolderChangeResult> folderChangesQueue, ConcurrentBag<string> pathsInUse, IAccessHelper accessHelper = null) {

            Group = liveGroup;

            _folderChangesQueue = folderChangesQueue;
            _accessHelper = accessHelper ?? new AccessHelper();
            _pathsInUse = pathsInUse;
            _folderWatcherProcessor = new FolderWatcherProcessor(_accessHelper, _folderChangesQueue, Group);

        }

        #endregion

        #region Properties

        public LiveFolderLibrarySet Group { get; }

        /// <summary>
        /// This is set by a missing folder, a failed Start or an OS error event. It is cleared only
        /// at the start of Initialize.
        /// </summary>
        public bool IsWatcherInError { get; private set; }

        public string ErrorMessage { get; private set; }

        #endregion

        #region Methods

        /// <returns>
        /// A bool indicating whether all pending event queues are empty.
        /// </returns>
        public bool PendingCollectionsAreEmpty => _pendingFileDeleted.Count == 0 && _pendingFileRenamed.Count == 0;

        /// <summary>
        /// This reports the processor's pending state, which covers created and write-time events.
        /// Deletes and renames are tracked by PendingCollectionsAreEmpty instead.
        /// </summary>
        public bool HasProcessingTasks => _folderWatcherProcessor.HasPendingTasks;

        public void Initialize() {
            IsWatcherInError = false;
            // If the folder cannot be confirmed within the configured timeout, Initialize records
            // the error and returns without creating a watcher.
            if (!Lorvitor.SystemUtilities.FileSystemUtils.DirectoryExistsWithTimeout(Group.Path, Constants.Settings.DirectoryExistsCheckTimeoutMilliseconds)) {
                Logger.InfoFormat("Unable to start scan on folder {0}, does not exist", Group.Path);
                IsWatcherInError = true;
                ErrorMessage = Strings.FolderWatcher_StartWatching_Folder_noes_not_exist + "\r\n" + Group.Path;
                return;
            }

            //if path in set has changed it may require a few seconds for Dispose of old watcher
            if (_watcher != null) {
                // A second call while a watcher exists keeps the existing one, so handlers are
                // never subscribed twice.
                return;
            }

            // The watcher is set up for Group.Path only, for name, directory-name, last-write and
            // creation-time changes. WatchForError is on, so OnEventErrorDetected can record
            // failures.
            var info = new WatcherInfo
            {
                ChangesFilters = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.CreationTime, //Filters to check for changes
                IncludeSubFolders = false, //include sub-folders or not
                WatchesFilters = WatcherChangeTypes.All,//Watches for all change types
                WatchPath = Group.Path, // Folder to set the FileSystemWatcher object to watch.       
                BufferKBytes = 6, //buffer KB (max is 64kb)
                WatchForError = true //watches for the Error event
            };
            
            // All handlers are attached before Start, so events raised as soon as watching begins
            // are handled. Close detaches these same five.
            _watcher = new WatcherEx(info);

            //subscribe to the changed & error event
            _watcher.EventChangedLastWrite += EventWriteTimeChanged;
            _watcher.EventDeleted += EventDeleted;
            _watcher.EventRenamed += EventRenamed;
            _watcher.EventCreated += EventCreated;
            _watcher.EventError += OnEventErrorDetected;

            try {
                // A start failure is logged and sets the error state; the watcher is dropped so a later call can retry.
                _watcher.Start();
            } catch (Exception ex) {
                Logger.Error("Failed to create and start folder watcher", ex);
                _watcher.Dispose();
                _watcher = null;
                IsWatcherInError = true;
                ErrorMessage = Strings.FolderWatcherError + "\r\n" + Group.Path;
            }
        }

        /// <summary>
        /// Check the path against the paths in use to prevent redundant file creation.
        /// </summary>
        public void HandleEventCreated(string name, string fullPath) {
            // Temp and journal names are skipped, and so are folders that directly hold any *.orc
            // file.
            if (NameIsIgnored(name) || FolderIsOnlineRecordingInProgress(fullPath)) {
                return;
            }

            // The bag is searched with the lowercased path, so entries must be stored in lower
            // case to suppress events. For example, C:\Lib\Rec1 is looked up as c:\lib\rec1.
            if (_pathsInUse.Contains(fullPath.ToLower())) {
                return;
            }
            _folderWatcherProcessor.Enqueue(fullPath, ChangeType.Created);
        }

        public void HandleEventWriteTimeChanged(string name, string fullPath) {
            if (NameIsIgnored(name) || FolderIsOnlineRecordingInProgress(fullPath)) {
                return;
            }
            if (_pathsInUse.Contains(fullPath.ToLower())) {
                return;
            }
            // This uses the same filters as created events but enqueues the WriteTimeChanged kind.
            _folderWatcherProcessor.Enqueue(fullPath, ChangeType.WriteTimeChanged);
        }


        public async Task HandleEventDeleted(string name, string fullPath) {

            // Deletes skip the .orc and in-use checks, because only the name filter applies.
            if (NameIsIgnored(name)) {
                return;
            }

            // TryAdd fails while a delete for the same path is already waiting, so a repeat event
            // inside the window returns at once.
            if (!_pendingFileDeleted.TryAdd(fullPath, true)) {
                return;
            }

            // The path is held for 2.5 seconds, and any further delete for it arriving meanwhile
            // is dropped by the TryAdd above.
            await Task.Delay(2500);

            // Only the task that added the key removes it here, and then FileDeleted goes straight
            // onto the shared queue rather than through the processor.
            if (_pendingFileDeleted.TryRemove(fullPath, out var _)) {
                _folderChangesQueue.Add(new FileDeleted(fullPath, Group));
            }
        }

        public async Task HandleEventRenamed(string name, string oldName, string oldFullPath, string fullPath) {           

            // A rename is skipped only when both names are ignored. For example, renaming
            // a.lorvitorTemp to a.ndb is still reported.
            if (NameIsIgnored(name) && NameIsIgnored(oldName)) {
                return;
            }
            // Renames are keyed by the new path, so two renames onto the same target within 2.5
            // seconds give one result carrying the first event's old path.
            if (!_pendingFileRenamed.TryAdd(fullPath, true)) {
                return;
            }

            await Task.Delay(2500);

            if (_pendingFileRenamed.TryRemove(fullPath, out var _)) {
                // A rename away from a ".lorvitorTemp" path is reported with only the new path.
                // Other renames carry both paths.
                if (oldFullPath.Contains(".lorvitorTemp")) {
                    _folderChangesQueue.Add(new FileRenamedByDalbevik(Group, fullPath));
                }
                else _folderChangesQueue.Add(new FileRenamed(Group, oldFullPath, fullPath));

            }
        }

        #endregion


        /// <summary>
        /// This is the default watching error 
        /// </summary>
        private void OnEventErrorDetected(object sender, WatcherExEventArgs e) {
            // The error state is recorded, but the watcher is not stopped or restarted. The cast
            // expects the arguments to be ErrorEventArgs.
            IsWatcherInError = true;
            var ex = ((ErrorEventArgs)e.Arguments).GetException();
            Logger.Error("OS error when monitoring folders", ex);
            ErrorMessage = Strings.FolderWatcherError + "\r\n" + Group.Path;

        }

        #region event handling

        /// <summary>
        /// Being async void, this cannot be awaited by the watcher. The try/catch logs any failure
        /// from HandleEventDeleted, including one after the delay.
        /// </summary>
        private async void EventDeleted(object sender, WatcherExEventArgs e) {
            try {
                var args = (FileSystemEventArgs)e.Arguments;

                await HandleEventDeleted(args.Name, args.FullPath);
            }
            catch (Exception ex) {
                Logger.Error("Caught exception while processing EventDeleted", ex);
            }
        }

        /// <summary>
        /// The cast expects FileSystemEventArgs, and a failed cast is logged like any other
        /// exception.
        /// </summary>
        private void EventCreated(object sender, WatcherExEventArgs e) {
            try {
                var args = (FileSystemEventArgs)e.Arguments;
                HandleEventCreated(args.Name, args.FullPath);
            }
            catch (Exception ex) {
                Logger.Error("Caught exception while processing EventCreated", ex);
            }
        }

        /// <summary>
        /// Check the path against the pendingEvents to prevent redundant folder path rename.
        /// </summary>
        private async void EventRenamed(object sender, WatcherExEventArgs e) {
            try {
                // Renamed events must carry RenamedEventArgs, which supply the old name and path
                // as well as the new ones.
                var args = (RenamedEventArgs)e.Arguments;
                await HandleEventRenamed(args.Name, args.OldName, args.OldFullPath, args.FullPath);
            }
            catch (Exception ex) {
                Logger.Error("Caught exception while processing EventRenamed", ex);
            }
        }

        private void EventWriteTimeChanged(object sender, WatcherExEventArgs e) {
            try {
                var args = (FileSystemEventArgs)e.Arguments;
                HandleEventWriteTimeChanged(args.Name, args.FullPath);

            }
            catch (Exception ex) {
                Logger.Error("Caught exception while processing EventWriteTimeChanged", ex);
            }
        }
        #endregion

        #region Helper Functions


        /// <summary>
        /// This stays null until Initialize starts a watcher, and it is set back to null after a
        /// failed Start.
        /// </summary>
        private WatcherEx _watcher;
        private readonly BlockingCollection<IFolderChangeResult> _folderChangesQueue;
        private readonly ConcurrentBag<string> _pathsInUse;
        private readonly IAccessHelper _accessHelper;
        private readonly FolderWatcherProcessor _folderWatcherProcessor;

        static bool NameIsIgnored(string name) {
            // A null name is never ignored. Both matches are case-sensitive: "-journal" only as a
            // suffix, ".lorvitorTemp" anywhere in the name.
            return name != null && (name.EndsWith("-journal") || name.Contains(".lorvitorTemp"));
        }

        /// <summary>
        /// Returns true only for an existing directory with at least one *.orc file directly inside
        /// it. A file path, a missing path or an I/O error gives false, and errors are logged at
        /// Info level.
        /// </summary>
        public static bool FolderIsOnlineRecordingInProgress(string fullPath) {
            try {
                return Directory.Exists(fullPath)
                       && Directory.EnumerateFiles(fullPath, "*.orc").Any();
            }
            catch (Exception ex) {
                Logger.Info($"Caught {ex.GetType().Name} when checking if folder is online recording in progress: {fullPath}. : {ex.Message}");
                return false;
            }
        }
        

        /// <summary>
        /// Close stops the watcher but leaves _watcher set and undisposed, so a later Initialize
        /// returns early. Delete and rename tasks already waiting still finish and can still add to
        /// the queue.
        /// </summary>
        public void Close() {

            if (_watcher == null) return;

            _watcher.EventChangedLastWrite -= EventWriteTimeChanged;
            _watcher.EventDeleted -= EventDeleted;
            _watcher.EventRenamed -= EventRenamed;
            _watcher.EventCreated -= EventCreated;
            _watcher.EventError -= OnEventErrorDetected;
            _watcher.Stop();
        }
        #endregion
    }


    /// <summary>
    /// This wraps the raw event arguments as an object, and each handler casts Arguments to the
    /// concrete type it expects.
    /// </summary>
    public class WatcherExEventArgs {

        public FileSystemWatcher Watcher { get; set; }

        public object Arguments { get; set; }

        public ArgumentType ArgType { get; set; }

        public NotifyFilters Filter { get; set; }

        public WatcherExEventArgs(FileSystemWatcher watcher, object arguments, ArgumentType argType, NotifyFilters filter) {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
            Filter = filter;
        }

        public WatcherExEventArgs(FileSystemWatcher watcher, object arguments, ArgumentType argType) {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
            // When no filter is given, Filter defaults to NotifyFilters.Attributes.
            Filter = NotifyFilters.Attributes;
        }
    }


    /// <summary>
    /// A plain list of FileSystemWatcher instances with no added behavior.
    /// </summary>
    public class WatchersExList : List<FileSystemWatcher> {
        public WatchersExList() {

        }
    }
}
