/*
 * Maps a workspace perspective onto a database record. GetSchema names the table and its fields,
 * WriteTo stores the ID as text along with the label and a raw sheets blob, and ReadFrom restores
 * those same three values. The blob is kept as bytes and never read here.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.LocalSettingsProviders.Models
{
    internal class WorkspacePerspectiveDb : WorkspacePerspective, IDbSerializable
    {
        public byte[] SheetsBlob { get; set; }

        public WorkspacePerspectiveDb() { }

        public WorkspacePerspectiveDb(Guid id) : base(id) { }

        public WorkspacePerspectiveDb(Guid id, string label) : base(id, label) { }

        public WorkspacePerspectiveDb(Guid id, string label, byte[] sheetsBlob) : this(id, label)
        {
            this.SheetsBlob = sheetsBlob;
        }

        /// <summary>
        /// Takes ID and Label from the given perspective and pairs them with the supplied blob.
        /// </summary>
        public WorkspacePerspectiveDb(WorkspacePerspective perspective, byte[] sheetsBlob) : this(perspective.ID, perspective.Label, sheetsBlob) { }

        public DbSchema GetSchema()
        {
            DbSchema schema = new DbSchema("recording", "WS4Perspective");

            schema.AddField("Guid", FieldType.Text, true);
            schema.AddField("Label", FieldType.Text);
            schema.AddField("IsDefault", FieldType.Flag);
            schema.AddField("Type", FieldType.Text);
            schema.AddField("SheetsBlob", FieldType.SmallBlob);
            schema.AddField("SavedSheetsBlob", FieldType.SmallBlob);

            return schema;
        }

        /// <summary>
        /// Only three of the six schema fields are set here. IsDefault, Type and SavedSheetsBlob
        /// are not written.
        /// </summary>
        void IDbSerializable.WriteTo(Record record)
        {
            record["Guid"] = this.ID.ToString();
            record["Label"] = this.Label;
            record["SheetsBlob"] = this.SheetsBlob;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            this.Label = record["Label"].ToString();
            // Guid.Parse throws FormatException on text that is not a GUID, so text written by
            // ID.ToString() parses back to the same ID.
            this.ID = Guid.Parse((string)record["Guid"]);
            this.SheetsBlob = (byte[])record["SheetsBlob"];
        }
    }
}
