/*
 * Represents one persisted property row with four text fields: group name, key, type name and
 * value. WriteTo stores the FieldType as its enum name and the value as text, and ReadFrom
 * reverses the type name with Enum.Parse. The value is read back unconverted, which leaves typed
 * conversion to the Properties indexer.
 */
using System;
using System.Globalization;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    public class PropertyValue : IDbSerializable
    {
        private string group;
        private string key;
        private FieldType type;
        private object value;

        /// <summary>
        /// Leaves every field at its default until ReadFrom fills it from a record.
        /// </summary>
        public PropertyValue() {
        }

        public PropertyValue(string name, string key, FieldType type, object value) {
            this.group = name;
            this.key = key;
            this.type = type;
            this.value = value;
        }

        public string Key {
            get { return key; }
        }

        public FieldType Type {
            get { return type; }
        }

        public object Value {
            get { return value; }
        }

        #region IDbSerializable Members

        /// <summary>
        /// The first two fields are added with an extra true argument; the other two are not.
        /// </summary>
        DbSchema IDbSerializable.GetSchema() {
            var schema = new DbSchema(StringTable.GetString(-1347859291), StringTable.GetString(-1347859308));
            schema.AddField(StringTable.GetString(-1347873869), FieldType.Text, true);
            schema.AddField(StringTable.GetString(-1347859325), FieldType.Text, true);
            schema.AddField(StringTable.GetString(-1347872925), FieldType.Text);
            schema.AddField(StringTable.GetString(-1347859315), FieldType.Text);
            return schema;
        }

        void IDbSerializable.WriteTo(Record record) {
            record[StringTable.GetString(-1347873869)] = group;
            record[StringTable.GetString(-1347859325)] = key;
            // The enum name, for example "F64", is what ReadFrom parses back, so renaming a
            // FieldType member breaks rows that were already stored.
            record[StringTable.GetString(-1347872925)] = Enum.GetName(typeof (FieldType), type);
            // Floating-point values use the invariant culture so that 2.5 is stored as "2.5"
            // whatever the current culture is. Other values use the current culture; a bool
            // becomes "True" or "False", which Convert.ToBoolean accepts.
            if (value is double || value is float)
            {
                record[StringTable.GetString(-1347859315)] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            else
            {
                record[StringTable.GetString(-1347859315)] = Convert.ToString(value);
            }
           
        }

        void IDbSerializable.ReadFrom(Record record) {
            group = (string) record[StringTable.GetString(-1347873869)];
            key = (string) record[StringTable.GetString(-1347859325)];
            // Enum.Parse throws if the stored type name is null or is not a FieldType member name.
            type = (FieldType) Enum.Parse(typeof (FieldType), (string) record[StringTable.GetString(-1347872925)]);
            value = record[StringTable.GetString(-1347859315)];
        }

        #endregion
    }
}
