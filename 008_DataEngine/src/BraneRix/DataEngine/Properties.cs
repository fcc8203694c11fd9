/*
 * A named group of typed key/value settings, held in memory and persisted as one stored row per
 * entry. Load selects the stored rows whose group field equals the name and rebuilds the
 * dictionary from them. Save deletes every stored row for that name and then writes the current
 * entries, so removed keys disappear from storage too. The indexer turns each raw stored value
 * into a typed value according to the entry's FieldType.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    public class Properties
    {
        /// <summary>
        /// Group name stamped into every entry made by Add; Load, Save and Delete use it to select
        /// the rows of this group.
        /// </summary>
        private readonly string storageName;
        /// <summary>
        /// One entry per key under the default ordinal, case-sensitive string comparison; writing
        /// an existing key replaces its entry.
        /// </summary>
        private readonly Dictionary<string, PropertyValue> storage;

        public Properties(string name) {
            storageName = name;
            storage =
                new Dictionary<string, PropertyValue>();
        }

        /// <summary>
        /// Entries are assigned by key, so if loaded rows repeat a key the last one read wins.
        /// </summary>
        private void _initialize(IEnumerable<PropertyValue> items) {
            foreach (PropertyValue value in items) {
                storage[value.Key] = value;
            }
        }

        /// <summary>
        /// A missing key throws KeyNotFoundException from the dictionary. Values that went through
        /// storage come back as text, so each case converts the raw value to the type the entry
        /// declares.
        /// </summary>
        public object this[string key] {
            get {
                object result;
                switch (storage[key].Type) {
                    case FieldType.UI8:
                        result = Convert.ToByte(storage[key].Value);
                        break;
                    case FieldType.I64:
                        result = Convert.ToInt64(storage[key].Value);
                        break;
                    case FieldType.F64:
                        // A comma is first turned into a dot and the text is parsed with the
                        // invariant culture, so "3,5" becomes "3.5" and then 3.5. Any conversion
                        // failure yields NaN instead of an exception.
                        try {
                            result = storage[key].Value;
                            if (result is string)
                            {
                                result = ((string)result).Replace(',', '.');
                            }                          
                            result = Convert.ToDouble(result, CultureInfo.InvariantCulture);                         
                        } catch  {
                            result = Double.NaN;
                        }
                       
                        break;
                    // Time entries are returned as Int64, the same way as I64 entries.
                    case FieldType.Time:
                        result = Convert.ToInt64(storage[key].Value);
                        break;
                    case FieldType.Text:
                        result = storage[key].Value;
                        break;
                    case FieldType.Binary:
                        // Add refuses Binary, but a stored row read by Load can still carry that
                        // type, so the getter rejects it as well.
                        throw new Exception("Property Get error: not supported type");
                    case FieldType.Boolean:
                        result = Convert.ToBoolean(storage[key].Value);
                        break;
                    default:
                        throw new Exception("Property Get error: unknown type");
                }
                return result;
            }
        }

        /// <summary>
        /// The value is not checked against the type here; a mismatch only surfaces when the
        /// indexer converts it.
        /// </summary>
        public void Add(string key, FieldType type, object value) {
            if (type == FieldType.Binary) {
                throw new ArgumentException("Properties doesn't support FieldType.Binary");
            }
            storage[key] = new PropertyValue(storageName, key, type, value);
        }

        public bool ValueExists(string key, FieldType type) {
            return storage.ContainsKey(key) && storage[key].Type == type;
        }

        public bool ValueExists(string key) {
            return storage.ContainsKey(key);
        }

        /// <summary>
        /// Deleting before writing matters: writing alone would leave rows for keys removed since
        /// the last Load.
        /// </summary>
        public void Save(IData data) {
            Delete(data, storageName);
            var items = storage.Values;
            data.Write(items);
        }

        public void Remove(string name)
        {
            storage.Remove(name);
        }

        /// <summary>
        /// Rows are filtered by group name only, and the dictionary is filled in the order the
        /// store returns them.
        /// </summary>
        public static Properties Load(IData data, string name) {
            var items = data.Filtered<PropertyValue>(WhereName(name)).ConvertTo<PropertyValue>();
            var result = new Properties(name);
            result._initialize(items);
            return result;
        }

        private static string WhereName(string name) {
            // Single quotes are doubled so a name containing one stays inside the literal; a null
            // name gives an empty string literal on the right-hand side.
            string whereCl = String.Format("{0} = '{1}'", StringTable.GetString(-1347873869), name == null ? null : name.Replace("'", "''"));
            return whereCl;
        }

        /// <summary>
        /// Removes every stored row of the named group, whatever its key.
        /// </summary>
        public static void Delete(IData data, string name) {
            data.Delete<PropertyValue>(WhereName(name));
        }
    }
}
