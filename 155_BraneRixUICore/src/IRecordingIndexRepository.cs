/*
 * Storage contract for the recording library index. It covers recording entries and their set
 * membership, folder and live-folder library sets, last-scan times and scanned folder names.
 * Lookups by id, subject or filter are asynchronous, while maintenance calls such as clearing,
 * deleting and vacuuming are synchronous. Callers can group several calls into a transaction and
 * choose whether errors propagate.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core
{
    public interface IRecordingIndexRepository
    {
        void Store(RecordingEntry entry);
        void Store(RecordingListEntry listEntry);

        void AddEntryToSet(string recordingId, Guid setId, string path);
        /// <summary>
        /// A null setId is allowed; patient fields are kept unless alsoRemovePatientFields is true.
        /// </summary>
        void Remove(RecordingEntry entry, Guid? setId, bool alsoRemovePatientFields = false);

        void RemoveRecordingByPathAndName(string path, string recordingName);
        void RemoveAllRecordingsByPath(string path, Guid setId);

        /// <summary>
        /// A recording is identified by its id together with its path, so one id can match several
        /// entries.
        /// </summary>
        Task<IEnumerable<RecordingEntry>> FindById(string recordingId, string path);

        Task<IEnumerable<RecordingEntry>> FindBySubject(string id, string name);

        Task<IEnumerable<RecordingEntry>> FindByFilter(LibrarySetFilter searchFilter);

        /// <summary>
        /// Like FindByFilter, but limited to the set with the given id.
        /// </summary>
        Task<IEnumerable<RecordingEntry>> FindInSetByFilter(Guid setId, LibrarySetFilter searchFilter);

        IEnumerable<RecordingListEntry> FindSetByRecordingId(string recordingId, string path);

        void ClearAllRecordings();
        void ClearGroup(Guid setId);

        /// <summary>
        /// Same as ExecuteInTransaction, except that errors raised inside the action are not passed
        /// back to the caller.
        /// </summary>
        void ExecuteInTransactionAndSuppressError(Action action);

        void DeleteAllFolderLibrarySets();
        void DeleteAllScanTimes();
        void ExecuteInTransaction(Action action);
        IEnumerable<FolderLibrarySet> GetFolderLibrarySets();
        void WriteFolderLibrarySet(FolderLibrarySet group);
        void DeleteLiveFolderLibrarySet(IDbSerializable dbSerializable);
        void DeleteFolderLibrarySetById(Guid id);
        void UpdateGroup(IDbSerializable group);
        /// <summary>
        /// Takes the set id as a string, while DeleteFolderLibrarySetById takes a Guid.
        /// </summary>
        Record GetFolderLibrarySetById(string guid);
        IEnumerable<LiveFolderLibrarySet> GetLiveFolderSets();
        void DeleteAllLiveFolderSets();
        void UpdateLastScanTimeEntry(LastScanTimeEntry entry);
        void DeleteLastScanTimeEntry(LastScanTimeEntry entry);
        void UpdateScannedFolderNamesEntry(ScannedFolderNamesEntry entry);
        void SetGroupScannedFolderEntry(ScannedFolderNamesEntry entry);

        void DeleteGroupScannedFolderNames(ScannedFolderNamesEntry entry);

        IEnumerable<LastScanTimeEntry> GetAllScanTimeEntries();
        ScannedFolderNamesEntry[] GetScannedFolderNamesById(string id);
        ScannedFolderNamesEntry[] GetAllScannedFolders();

        void Vacuum();

        void ClearScannedFolders();
    }
}
