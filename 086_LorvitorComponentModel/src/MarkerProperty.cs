using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// A key-value property of a shape's marker.
    /// </summary>
    public class MarkerProperty : IDbSerializable
    {
        /// <summary>
        /// These names are the column names of the marker_property table, shared by GetSchema,
        /// WriteTo and ReadFrom. Renaming one changes which stored column is written and read.
        /// </summary>
        private static class Schema
        {
            public const string Key = "key";
            public const string Label = "label";
            public const string Value = "value";
            public const string Unit = "unit";
        }

        public string Key { get; set; }
        public string Label { get; set; }
        public string Value { get; set; }
        public string Unit { get; set; }

        /// <summary>
        /// A bounds entry gets no label, unlike a notes entry.
        /// </summary>
        public static MarkerProperty CreateBounds(string value) => new MarkerProperty("bounds", value);
        public static MarkerProperty CreateNotes(string value) => new MarkerProperty("notes", Strings.Notes, value);

        /// <summary>
        /// Creates an empty shape marker property.
        /// </summary>
        public MarkerProperty()
        {
        }

        /// <summary>
        /// Creates a shape marker property with the given key and value.
        /// </summary>
        public MarkerProperty(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Creates a shape marker property with the given label and value.
        /// </summary>
        public MarkerProperty(string key, string label, string value)
        {
            Key = key;
            Label = label;
            Value = value;
        }

        /// <summary>
        /// Creates a shape marker property with the given label, value, and unit of measure.
        /// </summary>
        public MarkerProperty(string key, string label, string unit, string value)
        {
            Key = key;
            Label = label;
            Unit = unit;
            Value = value;
        }

        /// <summary>
        /// Creates a clone of this one.
        /// </summary>
        public MarkerProperty Clone()
        {
            // The arguments follow the four-argument constructor's order, where unit precedes
            // value. Swapping them would silently exchange unit and value in the copy.
            return new MarkerProperty(Key, Label, Unit, Value);
        }

        #region IDbSerializable Members

        DbSchema IDbSerializable.GetSchema()
        {
            DbSchema schema = new DbSchema("scoring", "marker_property");
            
            schema.AddField(Schema.Key, FieldType.Text, true);
            schema.AddField(Schema.Label, FieldType.Text);
            schema.AddField(Schema.Value, FieldType.Text);
            schema.AddField(Schema.Unit, FieldType.Text);

            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record[Schema.Key] = Key;
            record[Schema.Label] = Label;
            record[Schema.Value] = Value;
            record[Schema.Unit] = Unit;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            Key = (string) record[Schema.Key];
            Label = (string) record[Schema.Label];
            Value = (string) record[Schema.Value];

            // When the record has no unit column, Unit keeps its current value instead of being
            // read.
            if (record.ContainsColumn(Schema.Unit))
            {
                Unit = (string) record[Schema.Unit];
            }
        }

        #endregion

        /// <summary>
        /// Label and unit are left out, so entries that differ only in those print the same.
        /// </summary>
        public override string ToString()
        {
            return Key + ": " + Value;
        }
    }
}
