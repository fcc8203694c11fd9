/*
 * Keeps an index of recordings, their membership in sets, folder-set and scan bookkeeping, and
 * per-patient custom fields in one IData database. Construction runs a schema upgrade first, so
 * every later query can rely on the added columns. RecordingEntry writes go through Store, which
 * compares the incoming entry with the stored row and updates only the changed columns. If that
 * path fails, it deletes the row and writes it again. Queries are built as SQL text with LIKE
 * values passed as positional parameters, and most replace operations delete the matching row
 * before writing the new one.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.SystemUtilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Implements both the recording index and the custom-field repository over a single IData
    /// handle, so recordings, set links and patient fields share one database and one transaction
    /// scope.
    /// </summary>
    public class RecordingIndexRepository : IRecordingIndexRepository, ICustomFieldRepository
    {
        /// <summary>
        /// One logger per class. It records upgrade failures, suppressed query errors and the
        /// fallback path in Store.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RecordingIndexRepository));
        /// <summary>
        /// Every method works through this handle. Transactions opened with BeginTransaction here
        /// are ended by CommitTransaction or CancelTransaction on the same handle.
        /// </summary>
        private readonly IData _recordingDb;

        /// <summary>
        /// The given data handle must be usable at once, because the schema upgrade runs before the
        /// constructor returns.
        /// </summary>
        public
        RecordingIndexRepository(IData data)
        {
            _recordingDb = data;

            // PrepareDatabase swallows and logs any exception, so construction succeeds even when
            // the upgrade stops partway.
            PrepareDatabase();
        }

        /// <summary>
        /// Upgrades the schema in a fixed order: orphan cleanup, then Path, OximeterID,
        /// SubjectFirstName and SubjectLastName columns. Each step checks for the table or column
        /// first, so running it again on an upgraded database changes nothing. An exception in one
        /// step skips all later steps, because the whole sequence shares one try block.
        /// </summary>
        private void PrepareDatabase()
        {
            try
            {
                // The patient-field table name is written literally here and in the patient-field
                // queries below, so all of them must change together.
                const string patientFieldTableName = "db_patientfield";

                // Cleanup orphaned custom fields
                if (_recordingDb.TableExists(patientFieldTableName))
                {
                    string recTableName = RecordingEntry.Schema.TableName;
                    if (_recordingDb.TableExists(recTableName))
                    {
                        // Deletes patient-field rows whose PatientID matches no SubjectGuid in the
                        // recording table. It runs only when both tables exist, so a fresh
                        // database skips it.
                        string deleteQuery = $"delete FROM {patientFieldTableName} WHERE PatientID NOT IN (Select SubjectGuid from {recTableName} where db_patientfield.PatientID = {recTableName}.SubjectGuid)";
                        _recordingDb.RunNonQuery(deleteQuery);
                    }
                }

                // Adds the Path column to the list table only when it is missing. Set queries join
                // list rows to recordings on this column.
                if (_recordingDb.TableExists(RecordingListEntry.Schema.TableName) == true &&
                    _recordingDb.ColumnExists(RecordingListEntry.Schema.TableName, "Path") == false)
                {
                    var alterQueryFormat = "ALTER TABLE {0} ADD COLUMN {1} COLNEW TEXT";

                    var query = string.Format(alterQueryFormat, RecordingListEntry.Schema.TableName, "Path");

                    _recordingDb.RunNonQuery(query);
                }

                // The guard checks that the list table exists, while the column check and the
                // ALTER target the recording table.
                if (_recordingDb.TableExists(RecordingListEntry.Schema.TableName) == true &&
                    _recordingDb.ColumnExists(RecordingEntry.Schema.TableName, "OximeterID") == false)
                {
                    var alterQueryFormat = "ALTER TABLE {0} ADD COLUMN {1} COLNEW TEXT";

                    var query = string.Format(alterQueryFormat, RecordingEntry.Schema.TableName, "OximeterID");

                    _recordingDb.RunNonQuery(query);
                }


                // The first-name column is filled in the same branch that creates it, so existing
                // rows get a value exactly once, when the column first appears.
                if (_recordingDb.TableExists(RecordingListEntry.Schema.TableName) == true &&
                    _recordingDb.ColumnExists(RecordingEntry.Schema.TableName, "SubjectFirstName") == false)
                {
                    var alterQueryFormat = "ALTER TABLE {0} ADD COLUMN {1} TEXT";

                    var query = string.Format(alterQueryFormat, RecordingEntry.Schema.TableName, "SubjectFirstName");

                    // The column must exist before the UPDATE below, which writes into it.
                    _recordingDb.RunNonQuery(query);

                    // Pre-populate SubjectFirstName with UPDATE query
                    var updateQueryFormat =
                        "UPDATE {0} SET {1} =  (select FirstName || ifnull(' ' || substr(LastName, 0, instr(LastName, ' ')), '') " +
                        "  from (select FirstName || ifnull(' ' || substr(LastName, 0, instr(LastName, ' ')), '') FirstName, " +
                        "case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "         from (select FirstName || ifnull(' ' || substr(LastName, 0, instr(LastName, ' ')), '') FirstName, " +
                        "case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "                 from (select FirstName || ifnull(' ' || substr(LastName, 0, instr(LastName, ' ')), '') FirstName, " +
                        "case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "                         from (select FirstName || ifnull(' ' || substr(LastName, 0, instr(LastName, ' ')), '') FirstName, " +
                        "case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "                                 from (select FirstName || ifnull(' ' || substr(LastName, 0, instr(LastName, ' ')), '') FirstName, " +
                        "case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "                                         from (select  " +
                        "case when instr({2}, ' ') > 0 then substr(subjectname, 0, instr({2}, ' ')) else {2} end FirstName, " +
                        "case when instr({2}, ' ') > 0 then substr({2}, instr({2}, ' ') + 1) else null end LastName " +
                        "                                                 from {0} dd where dd.id = db_Study2.id))))))) " +
                                     "WHERE {1} is null";

                    // The inner subqueries split SubjectName at the first space into a first part
                    // and a remainder. Each outer layer then takes the next word from the front of
                    // the remainder and appends it to the first name. Only rows whose
                    // SubjectFirstName is still null are written.
                    var updateQuery = string.Format(updateQueryFormat, RecordingEntry.Schema.TableName, "SubjectFirstName", "SubjectName");

                    _recordingDb.RunNonQuery(updateQuery);
                }

                // Same pattern as the first-name step: add SubjectLastName if missing, then fill
                // it from SubjectName.
                if (_recordingDb.TableExists(RecordingListEntry.Schema.TableName) == true &&
                    _recordingDb.ColumnExists(RecordingEntry.Schema.TableName, "SubjectLastName") == false)
                {
                    var alterQueryFormat = "ALTER TABLE {0} ADD COLUMN {1} TEXT";

                    var query = string.Format(alterQueryFormat, RecordingEntry.Schema.TableName, "SubjectLastName");

                    _recordingDb.RunNonQuery(query);

                    // Pre-populate SubjectLastName with UPDATE query
                    var updateQueryFormat =
                        "UPDATE {0} SET {1} =  (select case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName" +
                        "  from (select case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "         from (select case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "                 from (select case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "                         from (select case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "                                 from (select case when instr(LastName, ' ') > 0 then substr(LastName, instr(LastName, ' ') + 1) else LastName end LastName " +
                        "                                         from (select " +
                        "case when instr({2}, ' ') > 0 then substr({2}, instr({2}, ' ') + 1) else null end LastName " +
                        "                                                 from {0} dd where dd.id = db_Study2.id))))))) " +
                        "WHERE {1} is null";

                    // Each nested layer keeps the text after the first space when the remainder
                    // still has one. Example: "Ann Marie Smith" gives "Marie Smith" in the
                    // innermost layer and "Smith" in the next, and later layers leave "Smith"
                    // unchanged. A name with no space gives null, because the innermost LastName
                    // is null.
                    var updateQuery = string.Format(updateQueryFormat, RecordingEntry.Schema.TableName, "SubjectLastName", "SubjectName");

                    _recordingDb.RunNonQuery(updateQuery);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so callers never learn that the upgrade
                // failed.
                Logger.Error("InitializeData: Error upgrading database", ex);
            }
        }

        /// <summary>
        /// Inserts a new entry, or updates only the differing columns of the row found by Guid and
        /// Path. A null entry is ignored.
        /// </summary>
        public void Store(RecordingEntry entry)
        {
            if (entry == null) return;

            // FindById returns an already completed task, so Result does not block. With an empty
            // Path, the lookup matches on Guid alone and takes the first row found.
            var existingEntry = FindById(entry.Guid, entry.Path).Result.FirstOrDefault();

            // Is in database?
            if (existingEntry == null)
            {
                // No stored row: the whole entry is written as a new row.
                _recordingDb.Write(entry);
                return;
            }

            // The outer catch covers Compare, the column updates and the commit. Any failure there
            // falls back to delete plus write.
            try
            {
                // Compare received entry with the one from database
                (bool areSame, var modifiedPropNames) = Compare(existingEntry, entry);

                // Compare returns true as its first item when no differences remain. Its second
                // item is evaluated lazily and is read again in the loop below.
                if (areSame) return;

                // RecordingEntry columns do not EXACTLY match RecordingEntry properties
                string updateQuery =  $"UPDATE {RecordingEntry.Schema.TableName} SET {{0}} = @value WHERE Guid = @guid AND Path = @path";

                // All column updates for one entry share one transaction, so either every changed
                // column is written or the inner catch cancels them all.
                _recordingDb.BeginTransaction();

                try
                {
                    // Update ONLY modified properties
                    foreach (var changed in modifiedPropNames)
                    {
                        (string name, _, object value) = changed;

                        // Property names and column names can differ, so each changed property is
                        // mapped to its column before the column name is put into the SQL text.
                        string col = RecordingEntry.GetDbColumnNameFromPropertyName(name);

                        // Ensure values are inserted properly into the db
                        object dbSafeValue = RecordingEntry.GetDbSafeValue(value);

                        // The UPDATE matches on Guid and Path, so only the row found above gets
                        // the new value.
                        _recordingDb.RunNonQuery(String.Format(updateQuery, col), dbSafeValue, existingEntry.Guid, existingEntry.Path);
                    }
                }
                catch (Exception ex)
                {
                    // The transaction is cancelled before rethrowing, so the outer fallback starts
                    // with no open transaction and none of the partial updates.
                    _recordingDb.CancelTransaction();
                    throw;
                }


                // A commit failure also reaches the outer catch and triggers the delete-plus-write
                // fallback.
                _recordingDb.CommitTransaction();
            }
            catch (Exception ex)
            {
                Logger.Error("Failed comparing or smart updating entries, fallback to delete+write", ex);

                // The fallback removes rows matching the incoming Guid and Path, then writes the
                // full entry. If the update path found its row by Guid alone, a row with a
                // different Path stays in place.
                _recordingDb.Delete<RecordingEntry>("Guid = @guid AND Path = @path", entry.Guid, entry.Path);
                _recordingDb.Write(entry);
            }
        }

        /// <summary>
        /// Returns true plus an empty difference list when both sides are equal, and false plus
        /// (name, old, new) triples otherwise. Only RecordingEntry is accepted, and only its own
        /// public instance properties that map to schema columns are compared.
        /// </summary>
        public static (bool hasChanges, IEnumerable<(string name, object oldValue, object newValue)> changedProperties)
                Compare<T>(T fromDb, T fromUi) where T : IDbSerializable
        {
            // The check is on the generic type argument, not on the runtime type, so any other T
            // throws before anything is read.
            if (typeof(T) != typeof(RecordingEntry))
            {
                throw new NotSupportedException($"Only {nameof(RecordingEntry)} type supported.");
            }

            //T fromDB is something that already is in the database
            //T fromUI is something that the UI want's to update on the database

            // None equl
            if (fromDb == null && fromUi == null)
            {
                // Two null inputs count as equal and yield no differences.
                return (true, Enumerable.Empty<(string name, object oldValue, object newValue)>());
            }

            // The schema comes from whichever side is not null. That is enough, because both sides
            // have the same type.
            var dbSchema = (fromDb != null ? fromDb : fromUi).GetSchema();

            // We only take properties that are actually written in the database for comparison
            var filteredDbProperties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(x => dbSchema.Fields.ContainsKey(RecordingEntry.GetDbColumnNameFromPropertyName(x.Name))).ToList();

            // Nothing in db, then all fields should be updated
            if (fromDb == null)
            {
                // With nothing stored, every mapped property is reported as changed from null to
                // its UI value, even when that value is null too.
                var dbValues = filteredDbProperties.Select(p => (p.Name, oldValue: (object)null, newValue: typeof(T).GetProperty(p.Name).GetValue(fromUi)));
                return (false, dbValues);
            }

            // We could delete data in ui, but then we should just do the delete query, so this should never happen
            if (fromUi == null)
            {
                // With no UI value, every mapped property is reported as changed to null.
                var dbValues = filteredDbProperties.Select(p => (p.Name, oldValue: typeof(T).GetProperty(p.Name).GetValue(fromDb), newValue: (object)null));
                return (false, dbValues);
            }

            // Properties are read by reflection each time the sequence is enumerated, so the
            // caller sees current values on every pass.
            var diffs = filteredDbProperties.Select(p => (name: p.Name, oldValue: typeof(T).GetProperty(p.Name).GetValue(fromDb), newValue: typeof(T).GetProperty(p.Name).GetValue(fromUi)))
                // Null -> Null compare gives always "pass", if both old and new value is null then a property have no relation to the db and can be ignored
                .Where(x => x.oldValue != null || x.newValue != null)
                // Not equal compare
                .Where(x => (x.oldValue?.Equals(x.newValue) != true));

            // Ignore trivial (or meaningless) modifications that are not worth updating to database
            (string name, object oldValue, object newValue)[] ignoreTrivialChanges =
            {
                (nameof(RecordingEntry.BMI), 0d, Double.NaN),            // Height = 0, Weight auto-sets BMI to NaN - no action required
            };

            // An entry is dropped only when its name, old value and new value all match an ignore
            // tuple. Example: BMI stored as 0.0 and arriving as NaN is dropped, but 0.0 to 21.5 is
            // kept.
            diffs = diffs.Where(x => ignoreTrivialChanges.Any(i => i.name == x.name && i.oldValue.Equals(x.oldValue) && i.newValue.Equals(x.newValue)) == false);

            // The first item is true when no differences remain, so callers treat it as
            // "unchanged".
            return (!diffs.Any(), diffs);
        }

        /// <summary>
        /// Replaces the link for the same list, entry and path with the given one, so each link
        /// appears once.
        /// </summary>
        public void Store(RecordingListEntry listEntry)
        {
            // No duplicates - always unique
            _recordingDb.Delete<RecordingListEntry>($"{RecordingListEntry.Columns.ListID} = @listId AND {RecordingListEntry.Columns.EntryID} = @entryId AND {RecordingListEntry.Columns.EntryPath} = @entryPath", listEntry.ListGuid, listEntry.EntryGuid, listEntry.EntryPath);

            // The write comes after the delete, so the new link replaces any earlier copy of the
            // same link.
            _recordingDb.Write(listEntry);
        }

        /// <summary>
        /// Links a recording to a set by building a list entry from the set id, recording id and
        /// path, then storing it through the replace logic above.
        /// </summary>
        public void AddEntryToSet(string recordingId, Guid setId, string path)
        {
            var listEntry = new RecordingListEntry(setId.ToString(), recordingId, path);

            Store(listEntry);
        }

        /// <summary>
        /// Deletes the recording row and its set links inside one transaction, and optionally the
        /// subject's patient fields. With a null entry, the transaction is opened and committed
        /// with no changes.
        /// </summary>
        public void Remove(RecordingEntry entry, Guid? setId, bool alsoRemovePatientFields = false)
        {
            _recordingDb.BeginTransaction();
            try
            {
                if (entry != null)
                {
                    // The recording row is matched on both Guid and Path, so copies with the same
                    // Guid under other paths remain.
                    _recordingDb.Delete<RecordingEntry>("Guid = @entryId AND Path = @entryPath", entry.Guid, entry.Path);

                    // Without a set id, every link for this entry and path is removed. With one,
                    // only the link in that set is removed.
                    if (!setId.HasValue)
                    {
                        _recordingDb.Delete<RecordingListEntry>(RecordingListEntry.Columns.EntryID + " = @entryId AND " +
                                                                RecordingListEntry.Columns.EntryPath + " = @entryPath", entry.Guid, entry.Path);
                    }
                    else
                    {
                        _recordingDb.Delete<RecordingListEntry>("ListID = @setId AND " + RecordingListEntry.Columns.EntryID + " = @entryId AND " +
                                                                RecordingListEntry.Columns.EntryPath + " = @entryPath", setId, entry.Guid, entry.Path);
                    }

                    // Patient fields are keyed by SubjectGuid, so removing them affects every
                    // recording of that subject, not only this one.
                    if (alsoRemovePatientFields)
                    {
                        DeletePatientFields(entry.SubjectGuid);
                    }
                }

                _recordingDb.CommitTransaction();
            }
            catch (Exception)
            {
                // Any failure cancels the whole removal and is rethrown to the caller.
                _recordingDb.CancelTransaction();
                throw;
            }
        }

        /// <summary>
        /// Removes every recording matching both path and name, together with all of its set links,
        /// in one outer transaction.
        /// </summary>
        public void RemoveRecordingByPathAndName(string path, string recordingName)
        {
            _recordingDb.BeginTransaction();
            try
            {
                foreach (var rec in _recordingDb.Filtered<RecordingEntry>("Path = @path AND Name = @name", path, recordingName).ConvertTo<RecordingEntry>())
                {
                    // Remove opens and commits its own transaction inside this outer one on the
                    // same handle.
                    Remove(rec, null);
                }
                _recordingDb.CommitTransaction();
            }
            catch (Exception)
            {
                _recordingDb.CancelTransaction();
                throw;
            }
        }

        /// <summary>
        /// Has no outer transaction. Each Remove commits on its own, so a failure midway keeps the
        /// removals already done.
        /// </summary>
        public void RemoveAllRecordingsByPath(string path, Guid setId)
        {
            // Every recording found under the path is removed, together with its link to the
            // given set.
            var entry = _recordingDb.Filtered<RecordingEntry>("Path = @path", path).ConvertTo<RecordingEntry>().ToArray();
            // The matches are copied into an array first, so all of them are read before any row
            // is deleted.
            foreach (var rec in entry)
            {
                Remove(rec, setId);
            }
        }

        /// <summary>
        /// Looks up recordings by Guid, narrowed by Path when Path has content. The result is
        /// wrapped in a completed task.
        /// </summary>
        public Task<IEnumerable<RecordingEntry>> FindById(string recordingId, string path)
        {
            // An empty or null path falls through to the Guid-only query, which can return rows
            // from several paths.
            if (path.HasContent())
            {
                return Task.FromResult(_recordingDb.Filtered<RecordingEntry>("Guid = @guid AND Path = @path", recordingId, path).ConvertTo<RecordingEntry>().AsEnumerable());
            }

            return Task.FromResult(_recordingDb.Filtered<RecordingEntry>("Guid = @guid", recordingId).ConvertTo<RecordingEntry>().AsEnumerable());
        }

        /// <summary>
        /// Get all Recordings related to either the subject ID or the subject name
        /// </summary>
        public Task<IEnumerable<RecordingEntry>> FindBySubject(string id, string name)
        {
            // Combines the subject-id and subject-name searches. Both use LIKE substring matching,
            // so the final filter narrows the ID side back to exact matches.
            List<RecordingEntry> recordingList = new List<RecordingEntry>();

            // The id results are added first, so when both searches return the same Guid, the copy
            // from the id search is kept.
            recordingList.AddRange(FindByFilterInternal(new LibrarySetFilter(LibrarySetFilterType.SubjectId, id)));
            recordingList.AddRange(FindByFilterInternal(new LibrarySetFilter(LibrarySetFilterType.SubjectName, name)));

            // Example: with id "12", a row with SubjectID "123" matches the LIKE search but is
            // dropped here. A row found by name with an empty SubjectID is kept.
            return Task.FromResult(recordingList
                              // Remove duplicates
                              .GroupBy(recording => recording.Guid)
                              .Select(g => g.First())
                              // Keep those without subject ID set or with the requested subject ID
                              .Where(g => string.IsNullOrEmpty(g.SubjectID) || g.SubjectID == id));
        }

        /// <summary>
        /// Synchronous search wrapped in a completed task. Errors inside are logged and give an
        /// empty result rather than a faulted task.
        /// </summary>
        public Task<IEnumerable<RecordingEntry>> FindByFilter(LibrarySetFilter searchFilter)
        {
            return Task.FromResult(FindByFilterInternal(searchFilter));
        }

        private static string LikeParameter(List<object> args, string text)
        {
            args.Add("%" + text + "%");
            return "@p" + (args.Count - 1);
        }

        /// <summary>
        /// Wraps a column name in double quotes and doubles any inner quote. Example: my"col
        /// becomes "my""col". This lets a caller-supplied sort column go into ORDER BY as an
        /// identifier.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Builds one SELECT on the recording table from the filter's text, date bounds and sort
        /// column, then runs it with the collected LIKE arguments. Any exception is logged and
        /// yields an empty array.
        /// </summary>
        private IEnumerable<RecordingEntry> FindByFilterInternal(LibrarySetFilter searchFilter)
        {
            try
            {
                string filterText = searchFilter.Query.Trim();
                // Any Ascending value other than true sorts descending. NOCASE makes the order
                // ignore letter case.
                string sortOrder = searchFilter.Ascending == true ? "COLLATE NOCASE ASC" : "COLLATE NOCASE  DESC";
                // Collects LIKE values in placeholder order. It is filled while the WHERE text is
                // built.
                var args = new List<object>();

                string query =
                    $"SELECT * FROM { RecordingEntry.Schema.TableName} ";

                string where = "";
                // Empty or whitespace-only text adds no text condition, so only the date bounds,
                // if any, restrict the rows.
                if (filterText.HasContent())
                {
                    switch (searchFilter.FilterType)
                    {
                        case LibrarySetFilterType.SubjectId:
                            where = $@" (SubjectID LIKE ({LikeParameter(args, filterText)}) )";
                            break;

                        case LibrarySetFilterType.SubjectName:
                            where = $@" (SubjectName LIKE ({LikeParameter(args, filterText)}) )";
                            break;

                        // Each placeholder gets its own copy of the same pattern. Here args ends
                        // up with two equal values, @p0 and @p1.
                        case LibrarySetFilterType.AnySubjectField:
                            where = $@" (SubjectID LIKE ({LikeParameter(args, filterText)}) 
											   OR SubjectName LIKE ({LikeParameter(args, filterText)}) )";
                            break;

                        // Five placeholders, @p0 to @p4, all holding the same %text% pattern,
                        // joined with OR.
                        case LibrarySetFilterType.AnyField:
                            where = $@" (SubjectID LIKE ({LikeParameter(args, filterText)}) 
											   OR SubjectName LIKE ({LikeParameter(args, filterText)}) 
											   OR Gender LIKE ({LikeParameter(args, filterText)}) 
											   OR Tags LIKE ({LikeParameter(args, filterText)}) 
											   OR DeviceSerial LIKE ({LikeParameter(args, filterText)}) )";
                            break;
                    }
                }

                // Each date bound starts with AND. When there is no text condition, the leading
                // AND is stripped below. Example: " AND RecordingDate >= '5'" becomes "
                // RecordingDate >= '5'".
                if (searchFilter.StartTicks.HasValue)
                {
                    where += $" AND RecordingDate >= '{searchFilter.StartTicks}'";
                }

                // Filters on the LastOpenend column name exactly as spelled here.
                if (searchFilter.LastOpenedTicks.HasValue)
                {
                    where += $" AND LastOpenend >= '{searchFilter.LastOpenedTicks}'";
                }

                if (searchFilter.StopTicks.HasValue)
                {
                    where += $" AND RecordingDate <= '{searchFilter.StopTicks}'";
                }

                // Remove unnecessary AND - Important!
                if (where.Trim().StartsWith("AND"))
                {
                    where = where.Trim().Remove(0, 3);
                }

                // Check if anything to query at all
                if (where.HasContent())
                {
                    // WHERE is added only when some condition remains, so an empty filter returns
                    // every recording.
                    query += "WHERE " + where;
                }

                // The query always starts with the SELECT text, so this branch is always taken.
                if (query.HasContent())
                {
                    // Custom-field sorts are not applied in SQL. Only a named entry column is
                    // quoted into ORDER BY.
                    if (!searchFilter.IsCustomField && searchFilter.OrderByColumn.HasContent())
                    {
                        query += " ORDER BY " + QuoteIdentifier(searchFilter.OrderByColumn.Trim()) + " " + sortOrder;
                    }

                    // Only the LIKE values are passed as parameters. The date bounds are already
                    // written into the SQL text.
                    return _recordingDb.RunQueryFiltered<RecordingEntry>(query, args.ToArray());
                }
            }
            catch (Exception ex)
            {
                Logger.Error("FindByFilterInternal(LibrarySetFilter searchFilter) suppressed ex", ex);
            }

            return new RecordingEntry[0];
        }

        /// <summary>
        /// Set-limited search wrapped in a completed task. Errors give an empty result.
        /// </summary>
        public Task<IEnumerable<RecordingEntry>> FindInSetByFilter(Guid setId, LibrarySetFilter searchFilter)
        {
            return Task.FromResult(FindInSetByFilterInternal(setId, searchFilter));
        }

        /// <summary>
        /// Joins recordings to the set's list rows on Guid, set id and Path, then optionally adds a
        /// text condition. Date bounds on the filter are not used here.
        /// </summary>
        private IEnumerable<RecordingEntry> FindInSetByFilterInternal(Guid setId, LibrarySetFilter searchFilter)
        {
            try
            {
                // A null Query is allowed here and means no text condition.
                string filterText = searchFilter.Query?.Trim();
                string sortOrder = searchFilter.Ascending == true ? "COLLATE NOCASE ASC" : "COLLATE NOCASE  DESC";
                var args = new List<object>();

                // The set id is written into the SQL text, not passed as a parameter. The Path
                // condition keeps copies of the same Guid under other paths out of the result.
                string query = $@"SELECT * FROM {RecordingEntry.Schema.TableName} 
										   INNER JOIN {RecordingListEntry.Schema.TableName} 
										   ON {RecordingEntry.Schema.TableName}.Guid = {RecordingListEntry.Schema.TableName}.EntryID 
										   AND {RecordingListEntry.Schema.TableName}.ListID = '{setId}' 
										   AND {RecordingListEntry.Schema.TableName}.Path = {RecordingEntry.Schema.TableName}.Path";

                // Only AnySubjectField and AnyField add a condition. Other filter types return all
                // members of the set.
                if (filterText.HasContent())
                {
                    if (searchFilter.FilterType == LibrarySetFilterType.AnySubjectField)
                    {
                        // The text condition is appended with AND to the JOIN's ON clause, so it
                        // narrows which recordings join to the set.
                        query += $@" AND (SubjectID LIKE ({LikeParameter(args, filterText)}) 
											   OR SubjectName LIKE ({LikeParameter(args, filterText)}) )";
                    }
                    else if (searchFilter.FilterType == LibrarySetFilterType.AnyField)
                    {
                        query += $@" AND (SubjectID LIKE ({LikeParameter(args, filterText)}) 
											   OR SubjectName LIKE ({LikeParameter(args, filterText)}) 
											   OR Gender LIKE ({LikeParameter(args, filterText)}) 
											   OR Tags LIKE ({LikeParameter(args, filterText)}) 
											   OR DeviceSerial LIKE ({LikeParameter(args, filterText)}) )";
                    }
                }

                // As in the unfiltered search, this check always passes because the query text is
                // never empty.
                if (query.HasContent())
                {
                    if (!searchFilter.IsCustomField && searchFilter.OrderByColumn.HasContent())
                    {
                        query += " ORDER BY " + QuoteIdentifier(searchFilter.OrderByColumn.Trim()) + " " + sortOrder;
                    }

                    // Parameters are @p0 upward, in the order LikeParameter added them.
                    return _recordingDb.RunQueryFiltered<RecordingEntry>(query, args.ToArray());
                }
            }
            catch (Exception ex)
            {
                Logger.Error("FindInSetByFilterInternal(LibrarySetFilter searchFilter) suppressed ex", ex);
            }

            return new RecordingEntry[0];
        }

        /// <summary>
        /// Returns the list rows that link this recording id and path to sets. Both values must
        /// match exactly.
        /// </summary>
        public IEnumerable<RecordingListEntry> FindSetByRecordingId(string recordingId, string path)
        {
            return _recordingDb
                .Filtered<RecordingListEntry>("EntryID = @entryId AND Path = @path", recordingId, path)
                .ConvertTo<RecordingListEntry>();
        }

        /// <summary>
        /// Empties the recording and list tables in two separate calls without a transaction.
        /// Patient fields are left untouched.
        /// </summary>
        public void ClearAllRecordings()
        {
            _recordingDb.DeleteAll<RecordingEntry>();
            _recordingDb.DeleteAll<RecordingListEntry>();
        }

        /// <summary>
        /// Runs the action in a transaction and always commits. Work done before an exception is
        /// kept, and the exception is only logged.
        /// </summary>
        public void ExecuteInTransactionAndSuppressError(Action action)
        {
            _recordingDb.BeginTransaction();

            try
            {
                action();
            }
            catch (Exception ex)
            {
                Logger.Error("Caught exception while doing a transaction. Commiting anyway", ex);
            }
            finally
            {
                // The commit runs in finally, after both success and a caught exception.
                _recordingDb.CommitTransaction();
            }
        }

        public void DeleteAllFolderLibrarySets()
        {
            _recordingDb.DeleteAll<FolderLibrarySet>();
        }

        public void DeleteAllScanTimes()
        {
            _recordingDb.DeleteAll<LastScanTimeEntry>();
        }

        /// <summary>
        /// Delegates directly to the IData transaction helper. Unlike the method above, it does not
        /// catch exceptions here.
        /// </summary>
        public void ExecuteInTransaction(Action action)
        {
            _recordingDb.ExecuteInTransaction(action);
        }

        public IEnumerable<FolderLibrarySet> GetFolderLibrarySets()
        {
            // Returns every stored folder set converted to objects.
            return _recordingDb.All<FolderLibrarySet>().ConvertTo<FolderLibrarySet>();
        }

        public void WriteFolderLibrarySet(FolderLibrarySet group)
        {
            _recordingDb.Write(group);
        }

        public void DeleteLiveFolderLibrarySet(IDbSerializable dbSerializable)
        {
            // Deletes the given record through IData. The parameter accepts any IDbSerializable,
            // not only live folder sets.
            _recordingDb.Delete(dbSerializable);
        }

        public void DeleteFolderLibrarySetById(Guid id)
        {
            // Matches rows on the guid column against the given id.
            _recordingDb.Delete<FolderLibrarySet>("guid = @guid", id);
        }

        /// <summary>
        /// Replaces a stored record: delete first, then write, so the record is present exactly
        /// once.
        /// </summary>
        public void UpdateGroup(IDbSerializable group)
        {
            // just to make sure there are no duplicates
            _recordingDb.Delete(group);
            _recordingDb.Write(group);
        }

        /// <summary>
        /// Returns the first raw Record matching the guid, or null if none match. It is not
        /// converted to FolderLibrarySet.
        /// </summary>
        public Record GetFolderLibrarySetById(string guid)
        {
            return _recordingDb.Filtered<FolderLibrarySet>("guid = @guid", guid).FirstOrDefault();
        }

        public IEnumerable<LiveFolderLibrarySet> GetLiveFolderSets()
        {
            // Returns every live folder set converted to objects.
            return _recordingDb.All<LiveFolderLibrarySet>().ConvertTo<LiveFolderLibrarySet>();
        }

        public void DeleteAllLiveFolderSets()
        {
            _recordingDb.DeleteAll<LiveFolderLibrarySet>();
        }

        /// <summary>
        /// Same delete-then-write replacement as UpdateGroup, so each scan-time record is present
        /// once.
        /// </summary>
        public void UpdateLastScanTimeEntry(LastScanTimeEntry entry)
        {
            // just to make sure there are no duplicates
            _recordingDb.Delete(entry);
            _recordingDb.Write(entry);
        }

        public void DeleteLastScanTimeEntry(LastScanTimeEntry entry)
        {
            _recordingDb.Delete(entry);
        }

        /// <summary>
        /// Delete-then-write replacement for a scanned-folder-names record.
        /// </summary>
        public void UpdateScannedFolderNamesEntry(ScannedFolderNamesEntry entry)
        {
            _recordingDb.Delete(entry);
            _recordingDb.Write(entry);
        }

        public void DeleteGroupScannedFolderNames(ScannedFolderNamesEntry entry)
        {
            _recordingDb.Delete(entry);
        }

        /// <summary>
        /// Writes without deleting first, unlike UpdateScannedFolderNamesEntry.
        /// </summary>
        public void SetGroupScannedFolderEntry(ScannedFolderNamesEntry entry)
        {
            _recordingDb.Write(entry);
        }

        public IEnumerable<LastScanTimeEntry> GetAllScanTimeEntries()
        {
            return _recordingDb.All<LastScanTimeEntry>().ConvertTo<LastScanTimeEntry>();
        }

        /// <summary>
        /// Returns the scanned-folder records whose group_id matches the given id.
        /// </summary>
        public ScannedFolderNamesEntry[] GetScannedFolderNamesById(string id)
        {
            return _recordingDb.Filtered<ScannedFolderNamesEntry>("group_id = @groupId", id).ConvertTo<ScannedFolderNamesEntry>();
        }

        public ScannedFolderNamesEntry[] GetAllScannedFolders()
        {
            return _recordingDb.All<ScannedFolderNamesEntry>().ConvertTo<ScannedFolderNamesEntry>();
        }

        /// <summary>
        /// Runs SQLite VACUUM, which rebuilds the database file. It cannot run inside an open
        /// transaction.
        /// </summary>
        public void Vacuum()
        {
            _recordingDb.RunNonQuery("VACUUM");
        }

        public void ClearScannedFolders()
        {
            _recordingDb.DeleteAll<ScannedFolderNamesEntry>();
        }

        /// <summary>
        /// Does nothing when the list table is missing.
        /// </summary>
        public void ClearGroup(Guid setId)
        {
            if (_recordingDb.TableExists(RecordingListEntry.Schema.TableName))
            {
                // Removes all links of the set. The set id is written into the predicate as a
                // quoted literal.
                _recordingDb.Delete<RecordingListEntry>($"{RecordingListEntry.Columns.ListID} =  '{setId}'");

                const string query = "DELETE FROM {0} " +
                                     "WHERE {1} NOT IN (SELECT {2} FROM {3} " +
                                     "WHERE {0}.{1} = db_recordingList.{2})";

                // Deletes recording rows whose Path no longer appears in the list table's
                // entry-path column once the set's links are gone. Recordings still linked from
                // another set under the same path stay.
                string queryString = String.Format(query, RecordingEntry.Schema.TableName,
                    "Path", RecordingListEntry.Columns.EntryPath, RecordingListEntry.Schema.TableName);

                _recordingDb.RunNonQuery(queryString);
            }
        }

        /// <summary>
        /// Returns all custom fields stored for the subject.
        /// </summary>
        public IEnumerable<IPatientField> GetPatientFields(string subjectGuid)
        {
            return _recordingDb
                .Filtered<PatientField>("PatientID = @patientId", subjectGuid)
                .ConvertTo<PatientField>();
        }

        /// <summary>
        /// Returns recordings whose subject has a patient field with exactly this property id and
        /// value. A subject with several recordings yields several rows.
        /// </summary>
        public IEnumerable<RecordingEntry> GetEntriesForSubject(string propertyId, string value)
        {
            var query = $"SELECT * FROM {RecordingEntry.Schema.TableName} INNER JOIN db_patientfield ON {RecordingEntry.Schema.TableName}.SubjectGuid = db_patientfield.PatientID WHERE ( db_patientfield.PropertyID = @propertyId AND db_patientfield.Value = @value )";

            return _recordingDb.RunQueryFiltered<RecordingEntry>(query, propertyId, value);
        }

        /// <summary>
        /// Keeps one row per patient and property by deleting any existing row before writing.
        /// </summary>
        public void AddField(IPatientField field)
        {
            string rowPredicate = "PatientID = @patientId AND PropertyID = @propertyId";

            _recordingDb.Delete<PatientField>(rowPredicate, field.PatientGuid, field.PropertyID);
            // The cast requires the field to be a PatientField. Any other implementation throws
            // here, after the delete has already run.
            _recordingDb.Write((PatientField)field);
        }

        /// <summary>
        /// Returns the single field for this subject and property, or null when none is stored.
        /// </summary>
        public PatientField FindField(string subjectGuid, string propertyId)
        {
            var rowPredicate = "PatientID = @patientId AND PropertyID = @propertyId";
            return _recordingDb
                .Filtered<PatientField>(rowPredicate, subjectGuid, propertyId)
                .ConvertTo<PatientField>()
                .FirstOrDefault();
        }

        /// <summary>
        /// Note the argument order, property id first and then subject. It matches the placeholder
        /// order in the predicate.
        /// </summary>
        public void DeleteField(string propertyId, string subjectGuid)
        {
            _recordingDb.Delete<PatientField>("PropertyID = @propertyId AND PatientID = @patientId", propertyId, subjectGuid);
        }

        /// <summary>
        /// Removes the property from every patient at once.
        /// </summary>
        public void DeleteAllFields(string propertyId)
        {
            _recordingDb.Delete<PatientField>("PropertyID = @propertyId", propertyId);
        }

        public void DeletePatientFields(string subjectGuid)
        {
            _recordingDb.Delete<PatientField>("PatientID = @patientId", subjectGuid);
        }

        /// <summary>
        /// Writes the fields as given, with no delete first. Writing a field that already exists
        /// may leave two rows for the same patient and property.
        /// </summary>
        public void WritePatientFields(IEnumerable<PatientField> fields)
        {
            _recordingDb.Write(fields);
        }

        /// <summary>
        /// Changes only the Value of rows that already exist. A field with no stored row for this
        /// subject updates nothing and is not inserted.
        /// </summary>
        public void UpdateExistingPatientFields(string subjectGuid, IEnumerable<PatientField> changedFields)
        {
            string updateQueryFormat = "UPDATE db_patientfield SET Value = @value WHERE PatientID = @subjectGuid AND PropertyID = @propId";

            // All updates share one transaction: a failure cancels every change and is rethrown.
            _recordingDb.BeginTransaction();
            try
            {
                foreach (var prop in changedFields)
                {
                    _recordingDb.RunNonQuery(updateQueryFormat, prop.Value, subjectGuid, prop.PropertyID);
                }
            }
            catch (Exception)
            {
                _recordingDb.CancelTransaction();
                throw;
            }

            // The commit runs only after every field's UPDATE has succeeded.
            _recordingDb.CommitTransaction();
        }
    }
}
