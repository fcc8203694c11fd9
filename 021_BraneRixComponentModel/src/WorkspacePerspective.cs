/*
 * A named workspace layout kept as one database row: an ID, label, study type, default-for-type
 * flag and two opaque byte blobs. Persistence goes through the explicitly implemented
 * IDbSerializable members, so callers must reach them through the interface. GetSchema, WriteTo
 * and ReadFrom use the same field names and must change together. IsLocked is not in the schema,
 * so it is neither saved nor restored.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class WorkspacePerspective : IDbSerializable
    {
        private Guid _id;
        private string _label;
        private string _type = String.Empty;
        private bool _isDefaultForType;
        private bool _isLocked;
        private byte[] _sheetsBlob;
        /// <summary>
        /// Has no public property; it is only carried from ReadFrom to WriteTo so that a stored
        /// value is written back.
        /// </summary>
        private byte[] _savedBlob;

        public WorkspacePerspective()
        {
            // A parameterless instance has the empty GUID until ReadFrom assigns the stored one.
            _id = Guid.Empty;
        } 

        public WorkspacePerspective(Guid id)
        {
            _id = id;
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public Guid ID
        {
            get { return _id; }
        }

        public string StudyType
        {
            get { return _type; }
            set { _type = value; }
        }

        public bool IsDefaultForType
        {
            get { return _isDefaultForType; }
            set { _isDefaultForType = value; }
        }

        public byte[] SheetsBlob
        {
            get { return _sheetsBlob; }
            set { _sheetsBlob = value; }
        }
        public bool IsLocked
        {
            get { return _isLocked; }
            set { _isLocked = value;}
        }
        DbSchema IDbSerializable.GetSchema()
        {
            DbSchema schema = new DbSchema("recording", "WS4Perspective");
            schema.AddField("Guid", FieldType.Text, true);
            schema.AddField("Label", FieldType.Text);
            schema.AddField("IsDefault", FieldType.Bool);
            schema.AddField("Type", FieldType.Text);
            schema.AddField("SheetsBlob", FieldType.Blob);

            schema.AddField("SavedSheetsBlob", FieldType.Blob);

            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record["Guid"] = _id.ToString();
            record["Label"] = _label;
            record["IsDefault"] = _isDefaultForType;
            record["Type"] = _type;
            record["SheetsBlob"] = _sheetsBlob;
            record["SavedSheetsBlob"] = _savedBlob;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            Label = record["Label"].ToString();

            // The Guid field must hold a string, and IsDefault a bool; any other stored value
            // makes these casts, or Guid.Parse, throw.
            _id = Guid.Parse((string)record["Guid"]);
            _type = record["Type"].ToString();
            _isDefaultForType = (bool) record["IsDefault"];
            _sheetsBlob = (byte[]) record["SheetsBlob"];
            _savedBlob = (byte[]) record["SavedSheetsBlob"];
        }
    }
}
