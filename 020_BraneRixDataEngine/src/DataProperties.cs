using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Object wrapper for a PropertyValue list
    /// </summary>
    public class DataProperties
    {
        /// <summary>
        /// Every stored row is tagged with this name, and Load, Save and Delete all select rows by
        /// it.
        /// </summary>
        private readonly string _name;
        private readonly Dictionary<string,PropertyValue> _values;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        public DataProperties(string name)
        {
            _name = name;
            _values = new Dictionary<string,PropertyValue>();
        }

        /// <summary>
        /// Warning: If the property already exists it is overwritten!
        /// </summary>
        /// <param name="values"></param>
        private void PopulateValues(IEnumerable<PropertyValue> values)
        {
            foreach (PropertyValue value in values)
            {
                // Later rows with the same key replace earlier ones, so one value per key is kept.
                _values[value.Key] = value;
            }
        }

        /// <summary>
        /// Return a list of PropertValues
        /// </summary>
        public IEnumerable<PropertyValue> Values
        {
            get { return _values.Values; }
        }

        /// <summary>
        /// Access a value by key
        /// </summary>
        public object this[string key]
        {
            // Throws KeyNotFoundException for a missing key; call ValueExists first.
            get { return Utilities.ConvertToFieldtype(_values[key].Type, _values[key].Value); }
        }

        /// <summary>
        /// Add a value, if the keys already exist the value is updated/overwritten
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="type">value type</param>
        /// <param name="value">the value</param>
        public void Add(string key, FieldType type, object value)
        {
            // Blobs are refused for every key.
            if (type == FieldType.Blob)
                throw new ArgumentException("Blob not accepted as a property");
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

        /// <summary>
        /// Saves the loaded values
        /// </summary>
        /// <param name="data"></param>
        public void Save(IData data)
        {
            // delete previous saved values
            Delete(data, _name);

            var values = _values.Values;
            data.Write(values);
        }

        public void Remove(string name)
        {
            _values.Remove(name);
        }

        /// <summary>
        /// Loads properties
        /// </summary>
        /// <param name="data"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DataProperties Load(IData data, string name)
        {
            var values = data.Filtered<PropertyValue>(PropertiesFilter(), name).ConvertTo<PropertyValue>();
            var dataProperties = new DataProperties(name);
            dataProperties.PopulateValues(values);
            return dataProperties;
        }

        /// <summary>
        /// common filter used for all props queries
        /// </summary>
        private static string PropertiesFilter()
        {
            return "name = @name";
        }

        /// <summary>
        /// Deletes at property object from the database
        /// </summary>
        public static void Delete(IData data, string name)
        {
            data.Delete<PropertyValue>(PropertiesFilter(), name);
        }
    }
}
