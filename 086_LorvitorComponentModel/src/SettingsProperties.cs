/*
 * Keeps the settings of one category and user in two lists, user values and defaults, and answers
 * lookups by key within the currently selected Name. Name acts as a cursor: the indexer, GetKeys,
 * Remove and the other key-based members see only entries whose Name matches it
 * case-insensitively, and a user value wins over a default. Enumeration and GetUserDefinedValues
 * move Name through every name and leave it on the last one, while RemoveName and
 * NameHasDefaultValues restore it. Add is the checked way into the user list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
    public class SettingsProperties : IEnumerable<SettingsValue>
    {
        #region Instantiation
        public SettingsProperties(string category, string username)
        {
            UserName = username;
            Category = category;
            _values = new List<SettingsValue>();
            _defaultValues = new List<SettingsValue>();
        }

        /// <summary>
        /// The defaults are not cloned: each passed object has its Category overwritten with this
        /// set's category and stays shared with the caller. The as-cast avoids enumerating a
        /// non-array sequence twice.
        /// </summary>
        public SettingsProperties(string category, string username, IEnumerable<SettingsValue> defaultValues)
            : this(category, username)
        {
            if (defaultValues != null)
            {
                var defaultValueArray = defaultValues as SettingsValue[] ?? defaultValues.ToArray();

                foreach (var value in defaultValueArray)
                {
                    value.Category = Category;
                }

                _defaultValues.AddRange(defaultValueArray);
            }
        }

        /// <summary>
        /// Used by Clone and GetCache. User values are added directly, without Add's blob, lock and
        /// type checks and without having their Category reset.
        /// </summary>
        private SettingsProperties(string category, string username, IEnumerable<SettingsValue> values, IEnumerable<SettingsValue> defaultValues)
            : this(category, username, defaultValues)
        {
            if (values != null)
                _values.AddRange(values);
        }
        #endregion


        #region Properties
        public string Name { get; set; }
        public string Category { get; private set; }
        public string UserName { get; private set; }

        public bool IsEmpty { get { return _values.Count == 0 && _defaultValues.Count == 0; } }

        private readonly List<SettingsValue> _values;
        private readonly List<SettingsValue> _defaultValues;
        #endregion

        /// <summary>
        /// Deep copy: every user and default value is cloned, so changes to the copy's values do
        /// not reach this set.
        /// </summary>
        public SettingsProperties Clone()
        {
            var selfValues = _values.Select(value => value.Clone()).ToList();
            var defaultValues = _defaultValues.Select(value => value.Clone()).ToList();
            return new SettingsProperties(Category, UserName, selfValues, defaultValues) { Name = Name };
        }

        /// <summary>
        /// Returns a clone, so changing the returned value does not alter the set; use UpdateValue,
        /// Add or SetLock to make changes. Returns null when neither list has the key under the
        /// current Name.
        /// </summary>
        public SettingsValue this[string key]
        {
            get
            {
                var foundValue = InternalFind(key);
                return foundValue == null ? null : foundValue.Clone();
            }
        }

        /// <summary>
        /// Searches defaults only and returns the stored object itself, not a clone. It matches
        /// with ordinal case-insensitive comparison, as HasDefaultValue and UpdateValue do, while
        /// the other lookups compare by current culture.
        /// </summary>
        public SettingsValue GetDefault(string key)
        {
            return _defaultValues.FirstOrDefault(x => string.Equals(x.Name, Name, System.StringComparison.OrdinalIgnoreCase) && string.Equals(key, x.Key, System.StringComparison.OrdinalIgnoreCase));
        }

        public bool HasDefaultValue(string key)
        {
            var settingValue = _defaultValues.FirstOrDefault(x => string.Equals(x.Name, Name, System.StringComparison.OrdinalIgnoreCase) && string.Equals(key, x.Key, System.StringComparison.OrdinalIgnoreCase));
            return settingValue != null && settingValue.ToString().HasContent();
        }

        public void UpdateDefaultValue(string key, object value)
        {
            UpdateValue(key, value, true);
        }

        /// <summary>
        /// Updates the first match in the chosen list in place, or appends a new entry typed from
        /// the value. Unlike Add, this applies no lock or type check, so a locked entry or one of
        /// another type is still overwritten.
        /// </summary>
        public void UpdateValue(string key, object value, bool useDefaults)
        {
            var collection = useDefaults ? _defaultValues : _values;
            var exists = collection.FirstOrDefault(x => string.Equals(x.Name, Name, System.StringComparison.OrdinalIgnoreCase) && string.Equals(key, x.Key, System.StringComparison.OrdinalIgnoreCase));
            if (exists != null)
            {
                exists.Value = value;
                return;
            }

            collection.Add(new SettingsValue(Category, Name, key, value.GetFieldTypeFromObject(), value, false, Constants.Settings.UserName));
        }

        /// <summary>
        /// Snapshot of the entries under the current Name only. The lists are new but hold the same
        /// value objects, so editing a cached value edits this set.
        /// </summary>
        public SettingsProperties GetCache()
        {
            //travel the keys, copy the default values
            var defaultValues = _defaultValues.Where(defaultValue => string.Compare(defaultValue.Name, Name, System.StringComparison.CurrentCultureIgnoreCase) == 0).ToList();
            var values = _values.Where(value => string.Compare(value.Name, Name, System.StringComparison.CurrentCultureIgnoreCase) == 0).ToList();

            var properties = new SettingsProperties(Category, UserName, values, defaultValues)
            {
                Name = Name
            };

            return properties;
        }

        /// <summary>
        /// Enumerating the cache yields each key's effective value, user over default, as clones,
        /// and moves the cache's own Name. Each value goes through Add, so defaults in the cache
        /// arrive here as user values, and locked or differently typed matches are skipped.
        /// </summary>
        public void ApplyCache(SettingsProperties properties)
        {
            Name = properties.Name;
            foreach (var value in properties)
            {
                Add(value);
            }
        }

        public void ClearValues()
        {
            _values.Clear();
        }

        /// <summary>
        /// Returns true whenever the current Name has no user value for the key, including when no
        /// default exists either.
        /// </summary>
        public bool IsDefaultValue(string key)
        {
            return _values.Find(v => string.Compare(v.Name, Name, System.StringComparison.CurrentCultureIgnoreCase) == 0
                    && string.Compare(v.Key, key, System.StringComparison.CurrentCultureIgnoreCase) == 0) == null;
        }

        /// <summary>
        /// Acts on the stored entry, not a clone: the user value if there is one, otherwise the
        /// default. An unknown key is ignored.
        /// </summary>
        public void SetLock(string key, bool locked)
        {
            var value = InternalFind(key);
            if (value != null)
            {
                value.Locked = locked;
            }
        }

        public bool ValueExists(string key, FieldType type)
        {
            var value = this[key];
            return (value != null) && (value.Type == type);
        }

        public bool ValueExists(string key)
        {
            return InternalFind(key) != null;
        }

        /// <summary>
        /// Union drops only exact duplicates; the case-insensitive Distinct also merges names that
        /// differ in case, so "Display" and "display" count once.
        /// </summary>
        public string[] GetNames()
        {
            return _defaultValues.Select(v => v.Name)
                                    .Union(_values.Select(v => v.Name))
                                    .Distinct(System.StringComparer.CurrentCultureIgnoreCase).ToArray();
        }

        /// <summary>
        /// Lists default keys first, then any user keys not yet present. Names match
        /// case-insensitively but keys.Contains is case-sensitive, so "Size" in defaults and "size"
        /// in user values both appear.
        /// </summary>
        public string[] GetKeys()
        {
            var keys = new List<string>();

            // keys in the default-value array.
            foreach (var value in _defaultValues.Where(value => string.Compare(Name, value.Name, System.StringComparison.CurrentCultureIgnoreCase) == 0 && !keys.Contains(value.Key)))
            {
                keys.Add(value.Key);
            }

            // keys in the actual USER-value array.
            foreach (var value in _values.Where(value => string.Compare(Name, value.Name, System.StringComparison.CurrentCultureIgnoreCase) == 0 && !keys.Contains(value.Key)))
            {
                keys.Add(value.Key);
            }

            return keys.ToArray();

        }
        /// <summary>
        /// Removes user values only. When a key has only a default, InternalFind returns that
        /// default and removing it from the user list changes nothing. Removing a user value makes
        /// its default visible again.
        /// </summary>
        public void Remove(string key)
        {
            var value = InternalFind(key);
            if (value != null)
            {
                _values.Remove(value);
            }

        }

        private SettingsValue InternalFind(string key)
        {
            var value = _values.Find(v => string.Compare(v.Name, Name, System.StringComparison.CurrentCultureIgnoreCase) == 0
                                      && string.Compare(v.Key, key, System.StringComparison.CurrentCultureIgnoreCase) == 0);

            return value ?? _defaultValues.Find(v => string.Compare(v.Name, Name, System.StringComparison.CurrentCultureIgnoreCase) == 0
                                                  && string.Compare(v.Key, key, System.StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// Matches on the given value's own Name rather than the current Name, so Add works for
        /// values under any name.
        /// </summary>
        private SettingsValue InternalFind(SettingsValue value)
        {
            return _values.Find(v => string.Compare(value.Name, v.Name, System.StringComparison.CurrentCultureIgnoreCase) == 0
                    && string.Compare(v.Key, value.Key, System.StringComparison.CurrentCultureIgnoreCase) == 0)
                        ?? _defaultValues.Find(v => string.Compare(v.Name, value.Name, System.StringComparison.CurrentCultureIgnoreCase) == 0
                                                && string.Compare(v.Key, value.Key, System.StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// Adds a value item, will not accept blob types.
        /// It is not possible to change the type of a value to blob.
        /// </summary>
        internal void Add(SettingsValue value)
        {
            if (value.Type == FieldType.Blob)
            {
                //Will never be able to set blob as a property...
                throw new System.ArgumentException("Blob not accepted as a property");
            }
            var existing = InternalFind(value);
            if (existing != null)
            {
                // A locked entry or a type mismatch drops the new value silently, and an equal
                // value changes nothing; an existing null value never counts as equal.
                if (existing.Locked ||  //Do not accept edition on a locked property
                    existing.Type != value.Type) return;

                if (existing.Value != null && existing.Value.Equals(value.Value)) return;

                // Matches on Key and Name only, like the lookups, so the stored user value is replaced.
                int position = _values.FindIndex(v => v.Key.Equals(value.Key, System.StringComparison.CurrentCultureIgnoreCase)
                        && v.Name.Equals(value.Name, System.StringComparison.CurrentCultureIgnoreCase));

                if (position > -1)
                {
                    _values.RemoveAt(position);
                }
                // The new value takes over the Id of the entry it replaces. If that entry was only
                // a default, nothing is removed, and the value joins the user list carrying the
                // default's Id.
                value.Id = existing.Id;

            }
            value.Category = Category;
            _values.Add(value);
        }

        /// <summary>
        /// Adds a range of values to this property set.
        /// </summary>
        /// <param name="values"></param>
        public void AddRange(IEnumerable<SettingsValue> values)
        {
            // Adds values one by one, so a blob partway through throws after the earlier values
            // are already stored.
            foreach (var value in values)
            {
                Add(value);
            }
        }

        /// <summary>
        /// Returns the list of categories available from the default values and the ones added.
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCategories()
        {
            return SettingsPropertiesManager.GetAllCategories();
        }

        /// <summary>
        /// A lazy iterator that sets Name to each name as it goes, so Name changes during
        /// enumeration and stays on the last name afterwards. Values come through the indexer, so
        /// they are clones.
        /// </summary>
        public IEnumerator<SettingsValue> GetEnumerator()
        {
            var names = GetNames();
            foreach (var name in names)
            {
                Name = name;
                var keys = GetKeys();
                foreach (var value in keys.Select(key => this[key]).Where(value => value != null))
                {
                    yield return value;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Walks the names the same way as enumeration and also leaves Name on the last one, but
        /// returns clones of user values only.
        /// </summary>
        public List<SettingsValue> GetUserDefinedValues()
        {
            var names = GetNames();
            var values = new List<SettingsValue>();
            foreach (var name in names)
            {
                Name = name;
                var keys = GetKeys();
                values.AddRange(keys.Select(key => GetUserDefinedValue(key)).Where(value => value != null));
            }
            return values;
        }

        private SettingsValue GetUserDefinedValue(string key)
        {
            return _values.Find(v => string.Compare(v.Name, Name, System.StringComparison.CurrentCultureIgnoreCase) == 0
                                      && string.Compare(v.Key, key, System.StringComparison.CurrentCultureIgnoreCase) == 0)?.Clone();
        }

        /// <summary>
        /// Removes entries with _Name_ field set to given name.
        /// </summary>
        /// <param name="name"></param>
        public void RemoveName(string name)
        {
            // Switches Name temporarily so that GetKeys and Remove act on the given name; defaults
            // under that name stay.
            var old_name = Name;
            Name = name;
            foreach (var key in GetKeys())
            {
                Remove(key);
            }
            Name = old_name;
        }

        /// <summary>
        /// Returns true if one of the values accessible in the name(_Name_ field) has a default value.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool NameHasDefaultValues(string name)
        {
            var old_name = Name;
            Name = name;
            // IsDefaultValue is true for a key with no user value, so this reports whether any key
            // under the name is served only by its default.
            var hasAnyDefaultValue = GetKeys().Any(IsDefaultValue);
            Name = old_name;
            return hasAnyDefaultValue;
        }

        public override string ToString()
        {
            return string.Format("{0} values, {1} default values", _values?.Count ?? 0, _defaultValues?.Count ?? 0);
        }
    }
}
