/*
 * Keeps a named set of typed settings in memory and moves it to and from an IData store as
 * PropertyValue rows whose name column holds the set's name. Load reads the matching rows, Save
 * deletes them and writes the current set, and Delete removes them without reading anything.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.DataEngine
{
    public class Properties
    {
        private readonly string _name;
        private readonly Dictionary<string, PropertyValue> _values;

        public Properties(string name)
        {
            _name = name;
            _values = new Dictionary<string, PropertyValue>();
        }

        /// <summary>
        /// Fills the dictionary from loaded rows; if two rows share a key, the later one wins.
        /// </summary>
        private void PopulateValues(IEnumerable<PropertyValue> values)
        {
            foreach (var value in values)
            {
                _values[value.Key] = value;
            }
        }

        /// <summary>
        /// Each read converts the stored object to its FieldType; a missing key throws
        /// KeyNotFoundException from the dictionary.
        /// </summary>
        public object this[string key] => Utilities.ConvertToFieldtype(_values[key].Type, _values[key].Value);


        public void Add(string key, FieldType type, object value)
        {
            if (type == FieldType.Blob)
                throw new ArgumentException("Blob not accepted as a property");
            // Adding a key that already exists replaces its earlier value and type.
            _values[key] = new PropertyValue(_name, key, type, value);
        }

        public bool ValueExists(string key, FieldType type)
        {
            return _values.ContainsKey(key) && _values[key].Type == type;
        }

        public bool ValueExists(string key)
        {
            return _values.ContainsKey(key);
        }

        public void Save(IData data)
        {
            // Deleting first makes the store match memory, so keys dropped with Remove also
            // disappear from the store.
            Delete(data, _name);
            var values = _values.Values;
            data.Write(values);
        }

        public void Remove(string name)
        {
            _values.Remove(name);
        }

        public static Properties Load(IData data, string name)
        {
            if (data == null)
                return new Properties(name);

            var values = data.Filtered<PropertyValue>(PropertiesFilter(name))
                .ConvertTo<PropertyValue>();
            var properties = new Properties(name);
            properties.PopulateValues(values);
            return properties;
        }

        private static string PropertiesFilter(string name)
        {
            // Single quotes are doubled so the name stays one quoted literal: a set named it's
            // gives name = 'it''s'.
            return $"{"name"} = '{name?.Replace("'", "''")}'";
        }

        public static void Delete(IData data, string name)
        {
            data.Delete<PropertyValue>(PropertiesFilter(name));
        }
    }
}
