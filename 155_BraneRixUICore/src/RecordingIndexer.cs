using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using BraneRix.UI.Core.Models;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// The recording library's indexer. ConsoleMode is set by the command-line indexing task
    /// LorvitorRecordingIndexerTask): no dialogs are shown and progress goes to the console
    /// (LibraryManager, LiveFolderLibrarySet). IsScanning is set by LibraryManager while it processes a folder.
    /// An instance (created by Application) keeps the index in the recording index repository and owns the
    /// LibraryManager; the folder changes that LibraryManager and its folder watchers queue are taken off the
    /// queue one by one on a worker task: folders are scanned through the application (IApplication.Scan) and
    /// each recording found is indexed into the change's set; gone folders/files are removed from the set;
    /// after a set's mass scan its scanned folder names and scan time are stored and it is no longer busy.
    /// Written from its callers.
    /// </summary>
    public class RecordingIndexer : IRecordingIndexer
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RecordingIndexer));

        public static bool ConsoleMode { get; set; }

        public static bool IsScanning { get; set; }

        private readonly IApplication _application;
        private readonly RecordingIndexRepository _repository;
        private readonly BlockingCollection<IFolderChangeResult> _changes = new BlockingCollection<IFolderChangeResult>();
        private readonly Task _worker;

        public event EventHandler IndexingDone;
        public event EventHandler IndexerClosing;
        public event IndexingEntryHandler IndexingEntry;
        public event EventHandler MassIndexingStarted;
        public event EventHandler MassIndexingDone;
        public event EventHandler<PartialIndexingEventArgs> PartialIndexingDone;
        public event EventHandler<PartialIndexingEventArgs> PartialScanningDone;

        public RecordingIndexer(IApplication application, IData localData, IData globalData, RecordingIndexRepository repository, ICustomPatientFields customFields)
        {
            _application = application;
            _repository = repository;
            CustomFields = customFields;
            LibraryManager = new LibraryManager(repository, localData, globalData, application, _changes);
            _worker = Task.Factory.StartNew(ProcessChanges, TaskCreationOptions.LongRunning);
        }

        public ICustomPatientFields CustomFields { get; }

        public ILibraryManager LibraryManager { get; }

        public DateTime LastUpdateTime { get; private set; }

        /// <summary>The recordings in one folder (not its subfolders), found through the application (AddFolderToLibraryDialog walks the tree).</summary>
        public IScanResult[] Scan(string path) => _application.Scan(path);

        public int LimitPageSize { get; set; }

        /// <summary>Stores the recording's entry and links it to the set (none: the entry only).</summary>
        public void Index(IRecordingInfo entry, BaseLibrarySet group)
        {
            var recordingEntry = RecordingEntry.FromInfo(entry);
            _repository.Store(recordingEntry);
            if (group != null)
            {
                _repository.AddEntryToSet(recordingEntry.Guid, group.ID, recordingEntry.Path);
            }

            LastUpdateTime = DateTime.Now;
            IndexingEntry?.Invoke(entry, recordingEntry.Path, group);
        }

        public void Update(RecordingEntry entry, BaseLibrarySet group)
        {
            _repository.Store(entry);
            if (group != null)
            {
                _repository.AddEntryToSet(entry.Guid, group.ID, entry.Path);
            }

            LastUpdateTime = DateTime.Now;
        }

        public void Update(IEnumerable<RecordingEntry> entries, BaseLibrarySet group)
        {
            foreach (var entry in entries)
            {
                Update(entry, group);
            }
        }

        /// <summary>Unlinks the entry from the set (no set: from every set) and drops it.</summary>
        public void Remove(RecordingEntry entry, BaseLibrarySet group, bool alsoRemovePatientFields = false)
        {
            _repository.Remove(entry, group?.ID, alsoRemovePatientFields);
            LastUpdateTime = DateTime.Now;
        }

        public void EndUpdate()
        {
            IndexingDone?.Invoke(this, EventArgs.Empty);
        }

        public async Task<RecordingEntry> FindEntry(string recordingId)
        {
            return (await _repository.FindById(recordingId, null)).FirstOrDefault();
        }

        public Task<IEnumerable<RecordingEntry>> FindBySubject(string subjectId, string subjectFullName) => _repository.FindBySubject(subjectId, subjectFullName);

        public Task<IEnumerable<RecordingEntry>> FindInSetByFilter(Guid id, LibrarySetFilter searchFilter) => _repository.FindInSetByFilter(id, searchFilter);

        public Task<IEnumerable<RecordingEntry>> FindByFilter(LibrarySetFilter searchFilter) => _repository.FindByFilter(searchFilter);

        public void ClearGroup(Guid setId) => _repository.ClearGroup(setId);

        public IEnumerable<RecordingListEntry> FindSetByRecordingId(string guid, string path) => _repository.FindSetByRecordingId(guid, path);

        /// <summary>Stops taking folder changes (those still queued are dropped) and closes the library.</summary>
        public void Close()
        {
            IndexerClosing?.Invoke(this, EventArgs.Empty);
            LibraryManager.Close();
            _changes.CompleteAdding();
            _worker.Wait(TimeSpan.FromSeconds(10));
        }

        private void ProcessChanges()
        {
            foreach (var change in _changes.GetConsumingEnumerable())
            {
                if (_changes.IsAddingCompleted) break;
                try
                {
                    Process(change);
                }
                catch (Exception e)
                {
                    Logger.Error("Error processing library change " + change, e);
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        private void Process(IFolderChangeResult change)
        {
            switch (change)
            {
                case MassDirectoryProcessingResult mass:
                    ProcessMassChange(mass);
                    break;
                case ReferenceAddedResult added:
                    IndexFolders(added.FoldersThatRequireScanningAndIndexing, added.Group);
                    break;
                case EventWriteTimeChanged changed:
                    ScanAndIndex(changed.FolderToScan, changed.Group);
                    break;
                case FileCreated created:
                    ScanAndIndex(created.FolderToScan, created.Group);
                    break;
                case FileRenamedByDalbevik renamedHere:
                    ScanAndIndex(renamedHere.Path, renamedHere.Group);
                    break;
                case FileRenamed renamed:
                    _repository.RemoveAllRecordingsByPath(renamed.OldPath, renamed.Group.ID);
                    ScanAndIndex(renamed.NewPath, renamed.Group);
                    break;
                case FileDeleted deleted:
                    _repository.RemoveAllRecordingsByPath(deleted.FilePath, deleted.Group.ID);
                    break;
                case GroupClear clear:
                    _repository.ClearGroup(clear.GroupGuid);
                    break;
                case RemoveAllRecordingInLibrary all:
                    _repository.ClearGroup(all.Group.ID);
                    break;
                case RemoveEntry remove:
                    Remove(remove.Entry, remove.Group, remove.RremovePatientFields);
                    break;
                case UpdateEntry update:
                    Update(update.Entry, update.Group);
                    break;
                case ReIndexingRequired reindex:
                    Index(reindex.Info, reindex.Group);
                    break;
            }
        }

        /// <summary>
        /// A live folder's changes since its last scan: the folders gone from it leave the set, the changed
        /// ones are scanned again; then the folder names seen and the scan's start time are kept for the next scan.
        /// </summary>
        private void ProcessMassChange(MassDirectoryProcessingResult mass)
        {
            var started = DateTime.UtcNow;
            var groupId = mass.Group.ID.ToString();
            try
            {
                foreach (var name in mass.StringsThatExistInPreviousScanButHaveBeenRemoved)
                {
                    _repository.RemoveAllRecordingsByPath(Path.Combine(mass.BasePath, name), mass.Group.ID);
                }

                IndexFolders(mass.FoldersThatRequireScanningAndIndexing, mass.Group);
                LibraryManager.SetGroupScannedFolderNames(groupId, mass.FoldersExplored);
                LibraryManager.UpdateLastScanTime(groupId, started);
            }
            finally
            {
                LibraryManager.SetGroupNotBusy(mass.Group);
                IsScanning = false;
            }
        }

        private void IndexFolders(IList<string> folders, BaseLibrarySet group)
        {
            MassIndexingStarted?.Invoke(this, EventArgs.Empty);
            for (var i = 0; i < folders.Count; i++)
            {
                ScanAndIndex(folders[i], group);
                PartialIndexingDone?.Invoke(this, new PartialIndexingEventArgs(i + 1, folders.Count));
            }

            MassIndexingDone?.Invoke(this, EventArgs.Empty);
        }

        private void ScanAndIndex(string folder, BaseLibrarySet group)
        {
            if (!Directory.Exists(folder)) return;
            foreach (var result in _application.Scan(folder))
            {
                try
                {
                    Index(result.Info, group);
                }
                catch (Exception e)
                {
                    Logger.Error("Error indexing recording in " + folder, e);
                }
            }
        }
    }
}
