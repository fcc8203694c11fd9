/*
 * Disposable manager of upload entries that can load and add entries and list the latest,
 * displayable and expired in-lab entries with no upload attempt.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;

namespace BraneRix.DataEngine
{
    public interface IUploadEntryManager : IDisposable
    {
        void Load();
        void Add(UploadEntry entry);
        ICollection<UploadEntry> LatestEntries { get; }

        ICollection<UploadEntry> GetEntriesToDisplay();

        ICollection<UploadEntry> GetExpiredInLabRecordingsWithoutUploadAttempt();
    }
}
