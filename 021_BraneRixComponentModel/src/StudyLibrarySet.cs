/*
 * Base class for library sets whose membership is kept in a list table of the recording indexer's
 * database. Each row there ties an entry's GUID and path to this set's ID. Queries join the
 * recording table to that list table on entry GUID and filter by ListID, so counting, searching
 * and deleting all depend on this set's ID. Removing entries or the whole group also removes
 * recordings that no list still refers to. UI hooks, commands and labels get defaults here for
 * subclasses to override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    public abstract class StudyLibrarySet : BaseLibrarySet, ILibrarySetDragAndDropHandler
    {
        private bool _isGlobal;

        #region Constructors
        protected StudyLibrarySet(Guid id, string label)
        {
            ID = id;
            Label = label;
        } 

        protected StudyLibrarySet()
        {
        }
 
        #endregion

        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        public override void DeleteGroup(IRecordingIndexer indexer)
        {
            string sql;
            // The list table may not exist yet; only when it does are this set's membership rows
            // removed.
            if (indexer.DataDB.TableExists(RecordingListEntry.Schema.TableName))
            {
                sql = string.Format("delete from {0} where ListID = '{1}'", RecordingListEntry.Schema.TableName, ID);
                indexer.DataDB.RunNonQuery(sql);
            }

            // Next, recording rows whose GUID no longer appears as an EntryID in the list table,
            // for any list, are deleted, so recordings left without a list are dropped.
            string cmd = string.Format("delete FROM {0} WHERE {1} NOT IN (Select {2} from db_recordingList where {0}.{1} = db_recordingList.{2})", RecordingEntry.Schema.TableName, RecordingEntry.Columns.Guid,
                                                                                                       RecordingListEntry.Columns.EntryID);
            indexer.DataDB.RunNonQuery(cmd);
        }

        public override int DeleteEntries(IWorkspace workspace, IEnumerable<RecordingEntry> entries)
        {
            int numberDeleted = 0;
            // The transaction is committed in finally even when the catch has swallowed an
            // exception, so removals done before a failure are kept and the returned count
            // includes them.
            workspace.Application.RecordingIndexer.DataDB.BeginTransaction();
            try
            {
                foreach (RecordingEntry entry in entries)
                {
                    // Removes this set's row for the entry, matched on GUID, list ID and the
                    // quote-escaped path. The counter rises once per entry processed, not per row
                    // actually deleted.
                    workspace.Application.RecordingIndexer.DataDB.Delete<RecordingListEntry>(string.Format("EntryID = '{0}' AND ListID = '{1}' AND {2}='{3}'", entry.Guid, ID,RecordingListEntry.Columns.EntryPath,EscapeSqlText(entry.Path)));
                    numberDeleted++;
                    // If no list anywhere still holds this GUID and path, the recording itself is
                    // removed from the indexer.
                    if (workspace.Application.RecordingIndexer.DataDB.CountFiltered<RecordingListEntry>(string.Format("EntryID = '{0}' AND {1}='{2}'", entry.Guid,RecordingListEntry.Columns.EntryPath, EscapeSqlText(entry.Path))) == 0)
                        workspace.Application.RecordingIndexer.Remove(entry,this);
                }
            }
            catch
            {

            }
            finally
            {
                workspace.Application.RecordingIndexer.DataDB.CommitTransaction();
            }
            return numberDeleted;
        }

        /// <summary>
        /// Opens the entry only when its folder exists, showing a wait cursor meanwhile. Afterwards
        /// the availability flag follows the outcome: it is set false and saved when the workspace
        /// did not open the entry, and set true and saved when the entry opened but had been
        /// flagged unavailable.
        /// </summary>
        public override void ActivateEntry(IWorkspace workspace, ref RecordingEntry entry)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (System.IO.Directory.Exists(entry.Path))
                {
                    LoadRecordingArgs loadArgs = new LoadRecordingArgs(entry);
                    workspace.Open(loadArgs.Entry);
                    // A hook that is empty in this class; overrides run after the workspace has
                    // opened the entry and before availability is checked.
                    RecordingLoaded(entry);
                    if (workspace != null)
                    {
                        if (workspace.OpenStatus == OpenStatus.NotOpen)
                        {
                            entry.IsAvailable = false;
                            workspace.Application.RecordingIndexer.Update(entry, this);
                        }
                        else if (!entry.IsAvailable)
                        {
                            entry.IsAvailable = true;
                            workspace.Application.RecordingIndexer.Update(entry, this);
                        }
                    }

                }
                else
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            finally
            {
                // Restores the default cursor whether the open succeeds or throws.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        public override bool ContainsEntry(IRecordingIndexer indexer, RecordingEntry entry)
        {

            // Membership is tested on entry GUID and list ID only, without the path; a single
            // MoveNext tells whether any row matched, without reading the rest.
            string condition = string.Format("{0} = @entryId AND {1} = @listId", RecordingListEntry.Columns.EntryID, RecordingListEntry.Columns.ListID);
            return indexer.DataDB.Filtered<RecordingListEntry>(condition, entry.Guid, ID.ToString()).GetEnumerator().MoveNext();
        }

        public override RecordingEntry[] FindEntriesWithRecordingName(string name, IRecordingIndexer indexer)
        {
            // Finds this set's entries whose name equals the given name exactly, with the name
            // quote-escaped before it goes into the SQL.
            string query = string.Format(@"SELECT * FROM {0} 
											INNER JOIN {1} ON {0}.{3} = {1}.EntryID 
											AND {1}.ListID = '{2}' 
											AND {4} = '{5}'", RecordingEntry.Schema.TableName, RecordingListEntry.Schema.TableName, ID, RecordingEntry.Columns.Guid, RecordingEntry.Columns.Name, EscapeSqlText(name));

            return indexer.DataDB.RunQueryFiltered<RecordingEntry>(query);
        }

        public override IEnumerable<RecordingEntry> FindEntries(IRecordingIndexer indexer, LibrarySetFilter searchFilter, LibrarySetFilter subFilter)
        {
            try
            {
                // searchFilter and its Query must be non-null; otherwise Trim throws, the catch
                // below absorbs it and an empty array is returned.
                string strSearchText = (searchFilter.Query.Trim());
                // Ordering ignores case in both directions; only the sort direction comes from the
                // filter.
                string orderBy = searchFilter.Ascending ? "COLLATE NOCASE ASC" : "COLLATE NOCASE  DESC";

                string query = string.Empty;

                // With blank search text the query lists every entry of this set, joined on both
                // GUID and path. If the list table is missing, query stays empty and the method
                // returns an empty array.
                if (strSearchText.Length == 0)
                {
                    if (indexer.DataDB.TableExists(RecordingListEntry.Schema.TableName))
                        query = string.Format(@"SELECT * FROM {0} 
											INNER JOIN {1} ON {0}.{3} = {1}.EntryID 
											AND {1}.ListID = '{2}' 
											AND {1}.Path = {0}.Path",
                                                RecordingEntry.Schema.TableName, RecordingListEntry.Schema.TableName, ID, RecordingEntry.Columns.Guid);

                }
                else
                {
                    // Otherwise the escaped text must occur as a substring in any of six columns:
                    // subject ID, subject name, gender, species, tags or device serial. For
                    // example, searching "12" matches serial "A123".
                    query = string.Format(@"SELECT * FROM {0} 
											INNER JOIN {1} ON {0}.{4} = {1}.EntryID 
											AND {1}.ListID = '{2}' 
											AND {1}.Path = {0}.Path
											AND ({5} LIKE ('%{3}%') OR {6} LIKE ('%{3}%') OR {7} LIKE ('%{3}%') OR {8} LIKE ('%{3}%') OR {9} LIKE ('%{3}%') OR {10} LIKE ('%{3}%') 
											)", RecordingEntry.Schema.TableName, RecordingListEntry.Schema.TableName, ID, EscapeSqlText(strSearchText), RecordingEntry.Columns.Guid,
                                                                                                   RecordingEntry.Columns.SubjectID, RecordingEntry.Columns.SubjectName, RecordingEntry.Columns.Gender, RecordingEntry.Columns.Species, RecordingEntry.Columns.Tags, RecordingEntry.Columns.DeviceSerial);
                }

                if (subFilter != null && !string.IsNullOrEmpty(subFilter.Query))
                {
                    // subFilter.Query is appended as raw SQL after AND, so it must be a valid
                    // condition on the joined tables.
                    query += string.Format(" AND {0}", subFilter.Query);
                }

                if (!string.IsNullOrEmpty(query))
                {
                    if (!string.IsNullOrEmpty(searchFilter.OrderByColumn))
                        query += string.Format(" ORDER BY {0} {1}", searchFilter.OrderByColumn.Trim(), orderBy);
                    // A page size of 0 means no LIMIT; for example, 50 caps the result at 50 rows.
                    if (indexer.LimitPageSize != 0)
                        query += string.Format(" LIMIT {0}", indexer.LimitPageSize);


                    return indexer.DataDB.RunQueryFiltered<RecordingEntry>(query);

                }
            }
            catch
            {
            }
            // Reached after an exception or when no query was built; both cases yield an empty
            // array.
            return new RecordingEntry[] { };
        }

        public override long ItemsInGroup(IRecordingIndexer indexer)
        {
            // A null indexer or a missing table counts as zero items.
            if (indexer != null && indexer.DataDB.TableExists(RecordingEntry.Schema.TableName) && indexer.DataDB.TableExists(RecordingListEntry.Schema.TableName))
            {
                // Counts joined rows for this ListID; unlike FindEntries, this join does not
                // compare paths.
                string command = string.Format("SELECT count() FROM {0} INNER JOIN {1} ON {0}.{3} = {1}.EntryID WHERE {1}.ListID = '{2}' ", RecordingEntry.Schema.TableName, RecordingListEntry.Schema.TableName, ID.ToString(), RecordingEntry.Columns.Guid);
                return indexer.DataDB.CountQuery<RecordingEntry>(command);
            }
            return 0;
        }
        public virtual string Path
        {
            get { return string.Empty; }
        }

        public override string NoItemsFoundLabel
        {
            get { return Strings.NoMatchingRecordings; }
            // Assignments are ignored, so the label always comes from the resource strings.
            set { }
        }

        /// <summary>
        /// By default a study set refuses dropped entries and locations; subclasses opt in by
        /// overriding.
        /// </summary>
        public virtual AddItemsEffect AcceptsItems(IEnumerable<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            return AddItemsEffect.None;
        }

        public virtual AddItemsEffect AcceptItemsFromLoction(string[] locations)
        {
            return AddItemsEffect.None;
        }

        public override void MoveRecordings(IWorkspace workspace, List<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            // Moving only re-registers the entries with the indexer under this set through Update.
            workspace.Application.RecordingIndexer.Update(entries, this);
        }

        public virtual string InfoText
        {
            get { return string.Empty; }
        }

        public override IEnumerable<LibrarySetCommand> Commands
        {
            get
            {
                // Every read creates a fresh archive command and a fresh open command.
                return new LibrarySetCommand[] { new ArchiveRecordingLibrarySetCommand(), 
                    new OpenRecordingLibrarySetCommand() };
            }
        }

        public override string EmptyGroupLabel
        {
            get { return Strings.NoRecordingsInList; }
            set { }
        }

        public override string Category
        {
            get { return string.Empty ; }
        }

        public override void SetupUI(IWorkspace workspace, Control control)
        {

        }

        public override void TearDownUI(Control control)
        {
        }

        public override void ExecuteCommand(string command)
        {
        }

        public override void SetupColumns(List<XColumnHeader> columns)
        {
        }

        public override void TearDownColumns(List<XColumnHeader> columns)
        {
        }

        public override void GetContextMenuItems(List<ToolStripItem> items)
        {
        }

        public override void GetEntryContextMenuItems(List<ToolStripItem> items)
        {
        }

        public override void Close()
        {

        }

        public override void RecordingLoaded(RecordingEntry entry)
        {
        }
    }
}
