/*
 * Maps a cloud recording's data-wrapper contract onto the recording server connection for the few
 * things stored there: the patient, interpretation and technician notes, the workspace layout
 * blob, and sticky notes. Notes are written in the background and compared against a per-wrapper
 * cache, so text that has not changed is not sent again; reading the notes fills that cache. Most
 * other save methods do nothing, and most getters return new empty objects or fixed values.
 * Sticky-note changes go through a MarkerSaver acquired in the constructor and released by
 * Dispose.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Lorvitor.Database;
using Lorvitor.RecordingServerCore.Model.Markers;

namespace Lorvitor.RecordingServerCore
{
    public class LorvitorCloudRecordingDataWrapper : IRecordingDataWrapper, IDisposable
    {
        private readonly RecordingServerConnection _connection;
        /// <summary>
        /// Obtained from MarkerSaver.Acquire for this connection; the wrapper must be disposed to
        /// release it.
        /// </summary>
        private readonly MarkerSaver _stickyNoteSaver;

        public LorvitorCloudRecordingDataWrapper(RecordingServerConnection connection)
        {
            _connection = connection;
            _stickyNoteSaver = MarkerSaver.Acquire(connection, 50, 200);
        }

        public void SaveAllProperties(IRecordingInfo info)
        {
            // Fire-and-forget: the caller returns at once, and the patient note is saved before
            // the interpretation note. Any failure is handled inside SaveNoteAsync and never
            // reaches the caller.
            Task.Run(async () =>
            {
                await SaveNoteAsync(RecordingNoteCategory.Patient, info?.SubjectInfo?.Notes);
                await SaveNoteAsync(RecordingNoteCategory.Interpretation, info?.InterpretationNotes);
            });
        }

        public async Task<List<RecordingNote>> GetRecordingNotes()
        {
            try
            {
                var notes = await _connection.GetRecordingNotes();

                foreach (var note in notes)
                {
                    // TryAdd leaves an existing entry untouched, so a value this wrapper has
                    // already saved is not replaced by the fetched one.
                    _notesCache.TryAdd(note.Category, note.Data);
                }
                return notes;
            }
            catch (Exception exception)
            {
                // On failure the error is logged and reported to the connection's listeners, and
                // the caller gets an empty list instead of an exception.
                Logger.Error("Caught exception while getting recording notes", exception);
                _connection.InvokeCloudInformationUpdate(
                    GeneralCloudInformationEventArgs.Error(CommonStrings.Strings.UnableToGetRecordingProperties));
            }

            return new List<RecordingNote>();
        }

        public void SaveRecordingInfo(IRecordingInfo info)
        {
        }

        public IRecordingInfo GetRecordingInfo(IRecordingStorage storage)
        {
            // Returns a new, empty info object on each call; nothing is read from the storage
            // passed in.
            return new BraneRix.DataEngine.RecordingInfo();
        }

        public void SaveSubjectInfo(ISubjectInfo subjectInfo)
        {
        }

        public ISubjectInfo GetSubjectInfo()
        {
            return new BraneRix.DataEngine.SubjectInfo();
        }

        public void SaveDeviceInfo(IDeviceInfo deviceInfo)
        {
        }

        public IDeviceInfo GetDeviceInfo()
        {
            return new BraneRix.DataEngine.DeviceInfo();
        }

        /// <summary>
        /// Holds the last text known to be on the server for each category, which lets
        /// SaveNoteAsync skip writes that would change nothing.
        /// </summary>
        private readonly ConcurrentDictionary<RecordingNoteCategory, string> _notesCache =
            new ConcurrentDictionary<RecordingNoteCategory,string>();

        private async Task SaveNoteAsync(RecordingNoteCategory category, string newValue)
        {
            try
            {
                // Null, empty or whitespace-only text is never sent, so a note cannot be cleared
                // through this path.
                if (string.IsNullOrWhiteSpace(newValue))
                {
                    return;
                }

                // The note is written only when its category is not cached or its text differs.
                // Example: with "A" cached for Patient, saving "A" sends nothing, while saving "B"
                // calls SetNote and caches "B".
                if (!_notesCache.TryGetValue(category, out var current) || !current.Equals(newValue))
                {
                    await _connection.SetNote(category, newValue);
                    // The cache is updated only after SetNote succeeds, so a failed write is tried
                    // again on the next save of the same text.
                    _notesCache[category] = newValue;
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"Caught exception while saving {category} notes", exception);
                _connection.InvokeCloudInformationUpdate(
                    GeneralCloudInformationEventArgs.Error(CommonStrings.Strings.UnableToSaveRecordingProperties));
            }
        }

        public void SaveTechnicianInfo(ITechnicianInfo technicianInfo)
        {
            // Same background pattern as SaveAllProperties, for the technician note only.
            Task.Run(async () =>
            {
                await SaveNoteAsync(RecordingNoteCategory.Technician, technicianInfo?.Notes);
            });
        }

        public ITechnicianInfo GetTechnicianInfo()
        {
            return new BraneRix.DataEngine.TechnicianInfo();
        }

        public void SaveRecordingType(RecordingType type)
        {
        }

        public RecordingType GetRecordingType()
        {
            return new RecordingType();
        }

        public void SaveDevicesInformation(IEnumerable<DeviceInformation> deviceInfos)
        {
        }

        public IEnumerable<DeviceInformation> GetDeviceInfos()
        {
            return new List<DeviceInformation>();
        }

        public void SaveSingleBodySourcePeriodInfo(IEnumerable<SingleBodySourcePeriodInfo> singleBodySourcePeriodInfos)
        {
        }

        public IEnumerable<SingleBodySourcePeriodInfo> GetSingleBodySourcePeriodInfos()
        {
            return new List<SingleBodySourcePeriodInfo>();
        }

        public bool ContainsSavedWorkspace()
        {
            return false;
        }

        public bool TempContainsSavedWorkspace()
        {
            return false;
        }

        public async Task SaveWorkspaceLayoutBlob(byte[] bytes, bool saveToTemp)
        {
            // saveToTemp is not used: the layout always goes to the connection.
            await _connection.SetWorkspaceLayoutBlobAsync(bytes);
        }

        public Task<byte[]> GetWorkspaceLayoutBytes()
        {
            return _connection.GetWorkspaceLayoutBlobAsync();
        }

        public Task<byte[]> GetTempWorkspaceLayoutBytes()
        {
            // Returns null itself rather than a task, so callers must check for null before
            // awaiting.
            return null;
        }

        public Task DeleteTempWorkspaceLayout()
        {
            return Task.CompletedTask;
        }

        public Task ClearTemporaryScoring()
        {
            return Task.CompletedTask;
        }

        private readonly LorvitorCloudScoringWriter _scoringWriter = new LorvitorCloudScoringWriter();
        /// <summary>
        /// The writer and workspace properties are created once per wrapper, and both store
        /// nothing.
        /// </summary>
        public IScoringWriter ScoringWriter => _scoringWriter;

        private readonly LorvitorCloudWorkspaceProperties _workspaceProperties = new LorvitorCloudWorkspaceProperties();
        public IWorkspaceProperties WorkspaceProperties => _workspaceProperties;

        public void BackupDatabase(string destination)
        {
        }

        public RecordingLock GetActiveLock()
        {
            return null;
        }

        public void ClearLocks()
        {
        }

        public IEnumerable<StickyNote> GetStickyNotes()
        {
            // Sticky notes are not read back through this wrapper; it only forwards changes.
            return new List<StickyNote>();
        }

        public void SetStickyNote(StickyNote note)
        {
            // Each note is converted to a marker and handed to the shared saver.
            _stickyNoteSaver.UpdateMarker(note.ToMarker());
        }

        public void RemoveStickyNote(StickyNote note)
        {
            _stickyNoteSaver.RemoveMarker(note.ToMarker());
        }

        public void Dispose()
        {
            _stickyNoteSaver?.Dispose();
        }

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(LorvitorCloudRecordingDataWrapper));
    }
}
