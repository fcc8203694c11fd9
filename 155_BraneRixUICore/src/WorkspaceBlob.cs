using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// The serialized workspace layout of a recording, one row in the recording's database
    /// (WorkspaceModel and LocalRecordingDataWrapper read and write it).
    /// </summary>
    public class WorkspaceBlob : IDbSerializable
    {
        public byte[] Data;

        public WorkspaceBlob() {}

        public WorkspaceBlob(byte[] data)
        {
            Data = data;
        }

        public DbSchema GetSchema()
        {
            var schema = new DbSchema("workspace", "blob");
            schema.AddField("data", FieldType.Blob);
            return schema;
        }

        public void WriteTo(Record record)
        {
            record["data"] = Data;
        }

        public void ReadFrom(Record record)
        {
            Data = record["data"] as byte[];
        }
    }
}
