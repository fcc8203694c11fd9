using System;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// The last time a library group (folder set) was scanned, one row per group in the recording index
    /// database (LibraryManager.UpdateLastScanTime / DeleteLastScanTime, RecordingIndexRepository).
    /// </summary>
    public class LastScanTimeEntry : IDbSerializable
    {
        public string GroupID { get; set; }
        public DateTime LastUpdate { get; set; }

        public DbSchema GetSchema()
        {
            // group_id is the key, so Delete(entry) finds the group's row by its id alone
            var schema = new DbSchema("db", "last_scan_time");
            schema.AddField("group_id", FieldType.Text, true);
            schema.AddField("last_update", FieldType.Ticks);
            return schema;
        }

        public void WriteTo(Record record)
        {
            record["group_id"] = GroupID;
            record["last_update"] = LastUpdate.Ticks;
        }

        public void ReadFrom(Record record)
        {
            GroupID = (string)record["group_id"];
            LastUpdate = new DateTime(Convert.ToInt64(record["last_update"]));
        }
    }
}
