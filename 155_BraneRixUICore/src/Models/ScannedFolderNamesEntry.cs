using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// The folder names already scanned in a library group, stored as one ';'-joined string per group
    /// (LibraryManager saves them and reads them back into its ThreadSafeStringDict).
    /// </summary>
    public class ScannedFolderNamesEntry : IDbSerializable
    {
        public string GroupID { get; set; }
        public string FolderNames { get; set; }

        public DbSchema GetSchema()
        {
            // RecordingIndexRepository filters on "group_id = @groupId"
            var schema = new DbSchema("db", "scanned_folder_names");
            schema.AddField("group_id", FieldType.Text, true);
            schema.AddField("folder_names", FieldType.Text);
            return schema;
        }

        public void WriteTo(Record record)
        {
            record["group_id"] = GroupID;
            record["folder_names"] = FolderNames;
        }

        public void ReadFrom(Record record)
        {
            GroupID = (string)record["group_id"];
            FolderNames = (string)record["folder_names"];
        }
    }
}
