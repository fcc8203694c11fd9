using Lorvitor.ComponentModel;

namespace Lorvitor.LocalSettingsProviders.Models
{
    /// <summary>
    /// Database model for a recording template. It is keyed on both name and device_id, so one name
    /// can exist once per device serial.
    /// </summary>
    class RecordingTemplateEntryDb : RecordingTemplateEntry, IDbSerializable
    {
        
        /// <summary>
        /// Constructor
        /// </summary>
        public RecordingTemplateEntryDb()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RecordingTemplateEntryDb(RecordingTemplateEntry entry)
        {
            IsGlobal = entry.IsGlobal;
            Name     = entry.Name;
            Serial   = entry.Serial;
            XML      = entry.XML;
        }


        /// <summary>
        /// Retrieves the database schema representing the template entry
        /// </summary>
        public DbSchema GetSchema()
        {
            var schema = new DbSchema("recording", "templates");
            schema.AddField("name", FieldType.Text, true);
            schema.AddField("device_id", FieldType.Text, true);
            schema.AddField("data", FieldType.Text);
            
            return schema;
        }


        /// <summary>
        /// Writes this object to the record.
        /// </summary>
        public void WriteTo(Record record)
        {
            // An entry with null or empty XML writes no fields at all, leaving the record empty
            // rather than saving a template with no data.
            if (!string.IsNullOrEmpty(XML))
            {
                record["name"] = Name;
                record["device_id"] = Serial;
                record["data"] = XML;
            }
        }


        /// <summary>
        /// Reads this object from the record.
        /// </summary>
        public void ReadFrom(Record record)
        {
            Name   = record["name"] as string;
            Serial = record["device_id"] as string;
            XML    = record["data"] as string;
        }
    }
}
