using System;
using System.IO;
using System.Xml.Serialization;
using log4net;
using log4net.Config;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// This represents a table entry that links RecordingEntry to a list index.
    /// </summary>
    public class RecordingListEntry : IDbSerializable
    {
        private string _EntryGuid;
        private string _ListGuid;
        private string _EntryPath;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RecordingListEntry()
        { }
       
        /// <summary>
        /// True constructor.
        /// </summary>
        /// <param name="listID">The list ID.</param>
        /// <param name="entryGuid">The identifier of the entry this instance represent.</param>
        /// <param name="entryPath">The path of the entry this instance represent.</param>
        public RecordingListEntry(string listID, string entryGuid, string entryPath)
        {
            _ListGuid = listID;
            _EntryGuid = entryGuid;
            _EntryPath = entryPath;
        }

        /// <summary>
        /// The database schema of the list items.
        /// </summary>
        public static DbSchema Schema = _CreateSchema();

        /// <summary>
        /// Gets the unique identifier for the list this entry is part of.
        /// </summary>
        public string ListGuid
        {
            get { return _ListGuid; }
        } // RecordingListEntry.get ListId



        /// <summary>
        /// Gets the recording entry identifier.
        /// </summary>
        public string EntryGuid
        {
            get { return _EntryGuid; }
        } // RecordingListEntry.get EntryId

        /// <summary>
        /// Gets the recording entry path.
        /// </summary>
        public string EntryPath
        {
            get { return _EntryPath; }
        } // RecordingListEntry.get EntryPath



        private static DbSchema _CreateSchema()
        {
            // No key column is named; a row is matched by list, entry and path together.
            DbSchema itemSchema = new DbSchema("ListItems", "");
            itemSchema.AddField(Columns.ListID, FieldType.Text, true, true);
            itemSchema.AddField(Columns.EntryID, FieldType.Text, false, true);
            itemSchema.AddField(Columns.EntryPath, FieldType.Text, false, true);
            return itemSchema;
        }

        /// <summary>
        /// Returns the database schema of the list items.
        /// </summary>
        public DbSchema GetSchema()
        {
            return Schema;
        }

        /// <summary>
        /// Unique set of column identifiers to export this recording list into a database.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// The recording entry identifier.
            /// </summary>
            public static string EntryID = "EntryID";
            /// <summary>
            /// The list identifier.
            /// </summary>
            public static string ListID = "ListID";
            /// <summary>
            /// The recording entry path.
            /// </summary>
            public static string EntryPath = "Path";
        }

        /// <summary>
        /// Write the data of this instance to the specified record.
        /// </summary>
        public void WriteTo(Record record)
        {
            record[Columns.ListID] = _ListGuid;
            record[Columns.EntryID] = _EntryGuid;
            record[Columns.EntryPath] = _EntryPath;
        }
        /// <summary>
        /// Load the data from the specified record.
        /// </summary>
        public void ReadFrom(Record record)
        {
            _ListGuid = (string)record[Columns.ListID];
            _EntryGuid = (string)record[Columns.EntryID];
            _EntryPath = (string)record[Columns.EntryPath];
        }

        /// <summary>
        /// Delete the recording entry from the list
        /// </summary>
        public static void DeleteRecordingEntryFromList(IData data, string listID, string entryID, string entryPath)
        {
            // The entry is removed only when list ID, entry ID and path all match exactly.
            data.Delete<RecordingListEntry>(string.Format("{0}='{1}' AND {2}='{3}' AND {4}='{5}'",
                Columns.ListID, Escape(listID), Columns.EntryID, Escape(entryID), Columns.EntryPath, Escape(entryPath)));
        }

        /// <summary>
        /// Delete a list and all its items.
        /// </summary>
        public static void DeleteList(IData data, string listID)
        {
            // This deletes every item whose list ID matches, which removes the whole list.
            data.Delete<RecordingListEntry>(string.Format("{0}='{1}'",Columns.ListID, Escape(listID)));
        }

        /// <summary>
        /// Escapes a value to be used inside a quoted SQL literal.
        /// </summary>
        private static string Escape(string value)
        {
            // Doubling single quotes keeps the value inside its quoted literal; null passes
            // through as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
