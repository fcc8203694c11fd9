/*
 * Checks that recording entries stored in a SQLite index file survive closing and reopening it:
 * two entries are stored through one handle, then looked up through a second handle by id with a
 * matching path, with a different path and with no path, and by a subject-id filter.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.UI.Core;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Xunit;

namespace Tests
{
    public class RecordingIndexTests
    {
        [Fact]
        public void An_indexed_recording_stored_in_a_sqlite_index_file_is_found_by_id_after_reopening()
        {
            // A new file per run; the finally deletes it even when an assertion fails.
            var path = Path.Combine(Path.GetTempPath(), "ri-" + Guid.NewGuid().ToString("N") + ".ndb");
            var id = Guid.NewGuid().ToString();
            try
            {
                using (var data = BraneRix.Data.Sqlite.DefaultData.Create(path))
                {
                    var repository = new RecordingIndexRepository(data);
                    repository.Store(new RecordingEntry { Guid = id, Path = "/data/night1", SubjectID = "S-17", Subject = "Doe, Jane", SubjectGuid = Guid.NewGuid().ToString() });
                    // A second entry so every lookup has to pick out the right one.
                    repository.Store(new RecordingEntry { Guid = Guid.NewGuid().ToString(), Path = "/data/night2", SubjectID = "S-18", Subject = "Roe, Ann", SubjectGuid = Guid.NewGuid().ToString() });
                }

                // A fresh handle, so the lookups read what was stored in the file.
                using (var data = BraneRix.Data.Sqlite.DefaultData.Create(path))
                {
                    var repository = new RecordingIndexRepository(data);
                    // Id and path both match, giving exactly one entry.
                    RecordingEntry byId = repository.FindById(id, "/data/night1").Result.Single();
                    Assert.Equal("S-17", byId.SubjectID);
                    // The same id with another path finds nothing, so a given path takes part in
                    // the match.
                    Assert.Empty(repository.FindById(id, "/data/elsewhere").Result);
                    // Without a path, the id alone finds it
                    Assert.Equal("/data/night1", repository.FindById(id, null).Result.Single().Path);
                    // The library's search by subject id (a LIKE query) finds it too
                    Assert.Equal("/data/night1", repository.FindByFilter(new LibrarySetFilter(LibrarySetFilterType.SubjectId, "S-17")).Result.Single().Path);
                }
            }
            finally { File.Delete(path); }
        }
    }
}
