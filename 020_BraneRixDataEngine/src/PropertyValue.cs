/*
 * Serializes one property entry as a row of the internal property table, storing the set name,
 * key, FieldType name and value all as strings. It rebuilds the typed value when reading the row
 * back.
 */
using System;
using System.Globalization;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public class PropertyValue : IDbSerializable
    {
        private string _name;
        private string _key;
        private FieldType _type;
        private object _value;

        public PropertyValue() { }

        public PropertyValue(string name, string key, FieldType type, object value)
        {
            _name = name;
            _key = key;
            _type = type;
            _value = value;
        }

        public string Key => _key;

        public FieldType Type => _type;

        public object Value => _value;

        DbSchema IDbSerializable.GetSchema()
        {
            var schema = new DbSchema("internal", "property");
            schema.AddField("name", FieldType.String, true);
            schema.AddField("key", FieldType.String, true);
            schema.AddField("type", FieldType.String);
            schema.AddField("value", FieldType.String);
            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record["name"] = _name;
            record["key"] = _key;
            // The type is stored by its enum name, so ReadFrom's Enum.Parse can read it back; a
            // name with no matching FieldType member throws there.
            record["type"] = Enum.GetName(typeof(FieldType), _type);
            // Doubles and floats use the invariant culture, so 1.5 is written as "1.5" whatever
            // the current culture's decimal separator; other values use the current culture.
            if (_value is double || _value is float)
            {
                record["value"] = Convert.ToString(_value, CultureInfo.InvariantCulture);
            }
            else
            {
                record["value"] = Convert.ToString(_value);
            }
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            _name = (string)record["name"];
            _key = (string)record["key"];
            _type = (FieldType)Enum.Parse(typeof(FieldType), (string)record["type"]);
            // The string is turned back into a typed value using the type parsed on the line
            // above, so the type must be read before the value.
            _value = Utilities.ConvertToFieldtype(_type, record["value"]);
        }

        public override string ToString()
        {
            return $"{Key}: {Value}";
        }
    }
}
