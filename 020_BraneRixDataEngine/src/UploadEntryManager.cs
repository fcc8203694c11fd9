/*
 * Keeps an in-memory history of upload entries backed by a database. The database is either an
 * IData supplied by the caller or a file under the local application path that Load opens. Load
 * must run before Add or any query, since those use _data and the loaded list. Entries are only
 * ever appended, so LatestEntries reduces the history to the last entry per recording id. Building
 * the display list can rewrite some intermediate recording states and saves each rewritten entry
 * as a new record.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.Data.Sqlite;

namespace BraneRix.DataEngine
{
    public class UploadEntryManager : IUploadEntryManager
    {
        /// <summary>
        /// GroupBy keeps source order inside each group, so Last is the most recently appended
        /// entry. For example, entries A1, B1, A2 yield A2 and B1.
        /// </summary>
        public ICollection<UploadEntry> LatestEntries => _allEntries?
            .GroupBy(rec => rec.RecordingId)
            .Select(group => group.Last())
            .ToArray();

        private IData _data;
        /// <summary>
        /// Append-only: Load and Add push entries, and nothing removes them.
        /// </summary>
        private readonly ICollection<UploadEntry> _allEntries = new System.Collections.ObjectModel.Collection<UploadEntry>();
        private readonly string _dbFilePath;

        public UploadEntryManager()
        {
            // Only this constructor sets the database path; Load opens this file unless an
            // IData was passed to the other constructor.
            _dbFilePath = Path.Combine(ComponentModelUtilities.LocalApplicationPath, "UploadHistory.ndb");
            Directory.CreateDirectory(ComponentModelUtilities.LocalApplicationPath);
        }

        public UploadEntryManager(IData data)
        {
            _data = data;
        }

        public void Load()
        {
            // An injected IData takes precedence; only otherwise is the upload history file
            // opened.
            _data = _data ?? DefaultData.Create(_dbFilePath);

            foreach (var record in _data.All<UploadEntry>())
            {
                // Get DB data and add to internal list
                var entry = new UploadEntry();
                ((IDbSerializable)entry).ReadFrom(record);
                _allEntries.Add(entry);
            }
        }

        public ICollection<UploadEntry> GetEntriesToDisplay()
        {
            // LatestEntries is a new array, so the Add calls inside SetToValidRecordingState
            // append to _allEntries without disturbing this enumeration.
            return LatestEntries
                .Where(entry => entry.ShouldBeVisibleInUi())
                .Select(SetToValidRecordingState)
                .ToList();
        }

        public ICollection<UploadEntry> GetExpiredInLabRecordingsWithoutUploadAttempt()
        {
            return LatestEntries
                .Where(entry => entry.IsExpiredInLabRecordingWithoutUploadAttempt())
                .ToList();
        }

        private UploadEntry SetToValidRecordingState(UploadEntry entry)
        {
            switch (entry.RecordingState)
            {
                // Analyzing becomes UploadRetry, and both waiting states become WaitingForUpload.
                // The four listed stable states return untouched, while a state not named in the
                // switch is re-saved unchanged.
                case RecordingState.Analyzing:
                    // Should only happen if shutdown during recording or upload retry was scheduled
                    entry.RecordingState = RecordingState.UploadRetry;
                    break;
                case RecordingState.WaitingForAnalysisResult:
                case RecordingState.WaitingForUploadRetry:
                    entry.RecordingState = RecordingState.WaitingForUpload;
                    break;
                case RecordingState.InLab:
                case RecordingState.UploadRetry:
                case RecordingState.WaitingForUpload:
                case RecordingState.UploadComplete:
                    return entry; // No changes, return as is
            }

            // The entry is changed in place and appended again, so it becomes the latest entry for
            // its recording on the next query.
            Add(entry); // Save to database with "corrected" state

            return entry;
        }

        public void Add(UploadEntry entry)
        {
            _allEntries.Add(entry);

            _data.Write(entry);
        }

        public void Dispose()
        {
            // Disposes whichever IData is in use, including one passed in by the caller.
            _data?.Dispose();
        }
    }
}
