/*
 * Holds one patient property value, keyed by patient id and property id, and stored as three text
 * columns. WriteTo and ReadFrom map it to and from a Record, using the column names that GetSchema
 * declares. The property PatientGuid is stored under the column name PatientID.
 */
namespace Lorvitor.ComponentModel
{
    public class PatientField : IDbSerializable, IPatientField
    {
        public static class Schema
        {
            public const string TableName = "db_patientfield";
        }

        public PatientField(string patientGuid, string propertyID, string value)
        {
            PatientGuid = patientGuid;
            PropertyID = propertyID;
            Value = value;
        }

        public PatientField()
        {
        }

        public string PatientGuid { get; set; }
        public string PropertyID { get; set; }
        public string Value { get; set; }

        public DbSchema GetSchema()
        {
            // Builds a new schema object on each call, unlike PatientFieldTemplate, which shares
            // one instance.
            DbSchema schema = new DbSchema("DB", "patientfield");
            schema.AddField("PatientID", FieldType.Text, false, true);
            schema.AddField("PropertyID", FieldType.Text);
            schema.AddField("Value", FieldType.Text);

            return schema;
        }

        public void WriteTo(Record record)
        {
            // Null ids are written as empty strings. Value is written as it is, null included.
            record["PatientID"] = PatientGuid == null ? string.Empty : PatientGuid.ToString();
            record["PropertyID"] = PropertyID == null ? string.Empty : PropertyID.ToString();
            record["Value"] = Value;
        }

        public void ReadFrom(Record record)
        {
            // A null column value gives null. A value that is not a string throws
            // InvalidCastException.
            PatientGuid = (string) record["PatientID"];
            PropertyID = (string) record["PropertyID"];
            Value = (string) record["Value"];
        }

        public override bool Equals(object obj)
        {
            bool ret = true;
            var other = obj as PatientField;
            if (other == null)
            {
                return false;
            }
            // All three properties must match. A null property on the other instance throws
            // NullReferenceException.
            ret &= other.PatientGuid.Equals(PatientGuid);
            ret &= other.PropertyID.Equals(PropertyID);
            ret &= other.Value.Equals(Value);
            return ret;
        }
        public override int GetHashCode()
        {
            // Starts from 91 (13 * 7) and folds in the three string hashes with a multiplier of 7.
            // Any null property throws.
            return ((unchecked(13 * 7) + PatientGuid.GetHashCode()) * 7 + PropertyID.GetHashCode()) * 7 + Value.GetHashCode();
        }
    }
}
