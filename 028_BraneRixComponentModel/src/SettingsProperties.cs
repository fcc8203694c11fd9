using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Strings = BraneRix.ComponentModel.ComponentModelStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Data structure based on key-value collection with name to group values and category for database
    /// </summary>
    public class SettingsProperties : IEnumerable<SettingsValue>
    {
        private readonly List<SettingsValue> _localValues;
        private readonly List<SettingsValue> _defaultValues;
        private string _name;
        private string _category;
        private string _userName;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsProperties"/> class. It is an empty instance.
        /// </summary>
        public SettingsProperties(string category, string username)
        {
            SetUserName(username);
            SetCategory(category);
            _localValues = new List<SettingsValue>();
            _defaultValues = new List<SettingsValue>();
        }

        /// <summary>
        /// Every supplied default is moved into this instance's category before it is stored, so
        /// the category matches what Find(SettingsValue) compares.
        /// </summary>
        internal SettingsProperties(string category, string username, IEnumerable<SettingsValue> values) : this(category, username)
        {
            if (values == null)
                return;

            foreach (SettingsValue value in values)
            {
                value.SetCategory(Category);
            }
            _defaultValues.AddRange(values);
        }

        /// <summary>
        /// The defaults parameter goes into the local list and values into the default list. Clone
        /// and GetCache pass their arguments to match this swap.
        /// </summary>
        private SettingsProperties(string category, string username, IEnumerable<SettingsValue> defaults, IEnumerable<SettingsValue> values)
            : this(category, username, values)
        {
            if (defaults != null)
                _localValues.AddRange(defaults);
        }

        /// <summary>
        /// Gets or sets the name of the properties.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets the category.
        /// </summary>
        public string Category
        {
            get { return _category; }
        }

        private void SetCategory(string value)
        {
            _category = value;
        }

        /// <summary>
        /// Gets the username.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
        }

        private void SetUserName(string value)
        {
            _userName = value;
        }

        /// <summary>
        /// Determines whether this properties are empty.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEmpty
        {
            get { return _localValues.Count == 0 && _defaultValues.Count == 0; }
        }

        /// <summary>
        /// Clone settings
        /// </summary>
        /// <returns></returns>
        public SettingsProperties Clone()
        {
            // Deep copies of both lists, so editing the clone leaves this instance unchanged.
            List<SettingsValue> defaults = _localValues.Select(item => item.Clone()).ToList();
            List<SettingsValue> values = _defaultValues.Select(value => value.Clone()).ToList();
            return new SettingsProperties(Category, UserName, defaults, values)
            {
                Name = Name
            };
        }

        /// <summary>
        /// Gets the settings value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public SettingsValue this[string key]
        {
            get
            {
                SettingsValue value = Find(key);
                // A copy is returned. Changing it does not change the stored value; use the
                // SetValue methods instead.
                return value != null ? value.Clone() : null;
            }
        }

        /// <summary>
        /// Gets local default value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public SettingsValue GetDefault(string key)
        {
            return _defaultValues.FirstOrDefault(item=> string.Compare(item.Name, Name, StringComparison.CurrentCultureIgnoreCase) == 0 && string.Compare(item.Key, key, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// Updates the local default value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void UpdateDefaultValue(string key, object value)
        {
            SettingsValue oldValue = _defaultValues.FirstOrDefault(item => string.Compare(item.Name, Name, StringComparison.CurrentCultureIgnoreCase) == 0 && string.Compare(item.Key, key, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (oldValue != null)
            {
                oldValue.Value = value;
            }
            else
            {
                // New defaults are tagged with Constants.Settings.UserName, not with this
                // instance's UserName.
                _defaultValues.Add(new SettingsValue(Category, Name, key, value.GetSettingsFieldType(), value, false, Constants.Settings.UserName));
            }
        }

        /// <summary>
        /// Gets the cache with only the local changes.
        /// </summary>
        /// <returns></returns>
        public SettingsProperties GetCache()
        {
            // Keeps only entries of the current Name. Other names are left out of the cache.
            List<SettingsValue> defaults = _defaultValues.Where(value => string.Compare(value.Name, Name, StringComparison.CurrentCultureIgnoreCase) == 0).ToList();
            List<SettingsValue> values = _localValues.Where(value => string.Compare(value.Name, Name, StringComparison.CurrentCultureIgnoreCase) == 0).ToList();

            // With the swap in the private constructor, the local entries stay local and the
            // defaults stay defaults.
            return new SettingsProperties(Category, UserName, values, defaults)
            {
                Name = Name
            };
        }

        /// <summary>
        /// Applies the changes to this instance.
        /// </summary>
        /// <param name="properties">The value.</param>
        public void ApplyCache(SettingsProperties properties)
        {
            Name = properties.Name;
            // Enumerating goes through this[key], so each applied value is a copy and the cache is
            // left unchanged. Locked entries and entries of a different type are not overwritten.
            foreach (SettingsValue value in properties)
            {
                Update(value);
            }
        }

        /// <summary>
        /// Determines whether the value with specified key has a default value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///     <c>true</c> if the value has value from category; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDefaultValue(string key)
        {
            // True when no local override exists, even when no default exists either.
            SettingsValue value = _localValues.Find(item => string.Compare(item.Name, Name, StringComparison.CurrentCultureIgnoreCase) == 0 && string.Compare(item.Key, key, StringComparison.CurrentCultureIgnoreCase) == 0);
            return value == null;
        }

        /// <summary>
        /// Lock the specified settings value.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="locked"></param>
        public void SetLock(string key, bool locked)
        {
            // Locks whichever entry wins the lookup, which is the local override if one exists and
            // otherwise the shared default.
            SettingsValue value = Find(key);

            if (value != null)
            {
                value.SetLocked(locked);
            }
        }

        /// <summary>
        /// Determines whether specified record exists.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="type">The field type.</param>
        /// <returns>
        /// 	<c>true</c> if the specified record exists; otherwise, <c>false</c>.
        /// </returns>
        public bool ValueExists(string key, FieldType type)
        {
            SettingsValue value = this[key];
            return value != null && value.Type == type;
        }

        /// <summary>
        /// Determines whether specified record exists.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// 	<c>true</c> if the specified record exists; otherwise, <c>false</c>.
        /// </returns>
        public bool ValueExists(string key)
        {
            return Find(key) != null;
        }

        /// <summary>
        /// Saves the specified local data.
        /// </summary>
        /// <param name="localData">The local data.</param>
        /// <param name="globalData">The global data.</param>
        public void Save(IData localData, IData globalData)
        {
            // The whole category is deleted before the write, so local overrides removed in memory
            // are also gone from the database.
            localData.BeginTransaction();
            try
            {
                DeleteCategory(localData, Category);
                List<SettingsValue> values = _localValues.ToList();
                localData.Write(values);
            }
            catch
            {
                localData.CancelTransaction();
                throw;
            }
            localData.CommitTransaction();
        }

        /// <summary>
        /// Overwrites the specified local data.
        /// </summary>
        /// <param name="localData">The local data.</param>
        public void Overwrite(IData localData)
        {
            List<SettingsValue> values = _localValues.ToList();
            // Each value is deleted and then rewritten inside one transaction. Rows of this
            // category that are not held in memory are kept.
            localData.BeginTransaction();
            foreach (SettingsValue value in values)
            {
                Delete(localData, value);
            }
            localData.Write(values);
            localData.CommitTransaction();
        }

        /// <summary>
        /// Gets the names.
        /// </summary>
        /// <returns></returns>
        public string[] GetNames()
        {
            List<string> names = new List<string>();
            // Names come out in first-seen order, defaults first, with case-sensitive duplicate
            // checking.
            foreach (SettingsValue value in _defaultValues.Where(item => !names.Contains(item.Name)))
            {
                names.Add(value.Name);
            }
            foreach (SettingsValue value in _localValues.Where(item => !names.Contains(item.Name)))
            {
                names.Add(value.Name);
            }
            return names.ToArray();
        }

        /// <summary>
        /// Gets the keys.
        /// </summary>
        /// <returns></returns>
        public string[] GetKeys()
        {
            List<string> keys = new List<string>();
            foreach (SettingsValue value in _defaultValues.Where(item => string.Compare(item.Name, Name, StringComparison.CurrentCultureIgnoreCase) == 0 && !keys.Contains(item.Key)))
            {
                keys.Add(value.Key);
            }
            foreach (SettingsValue value in _localValues.Where(item => string.Compare(item.Name, Name, StringComparison.CurrentCultureIgnoreCase) == 0 && !keys.Contains(item.Key)))
            {
                keys.Add(value.Key);
            }
            return keys.ToArray();
        }

        /// <summary>
        /// Removes the value with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        public void Remove(string key)
        {
            // Only a local override is removed. If none exists, Find returns the default, and
            // List.Remove leaves the list unchanged because that default is not in it.
            SettingsValue value = Find(key);
            if (value != null)
            {
                _localValues.Remove(value);
            }
        }

        private SettingsValue Find(string key)
        {
            return _localValues.Find(item => string.Compare(item.Name, Name, StringComparison.CurrentCultureIgnoreCase) == 0 && string.Compare(item.Key, key, StringComparison.CurrentCultureIgnoreCase) == 0)
                   ?? _defaultValues.Find(item => string.Compare(item.Name, Name, StringComparison.CurrentCultureIgnoreCase) == 0 && string.Compare(item.Key, key, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        private SettingsValue Find(SettingsValue value)
        {
            return
                _localValues.Find(item =>
                                    string.Compare(item.Category, value.Category, StringComparison.CurrentCultureIgnoreCase) == 0 &&
                                    string.Compare(item.Name, value.Name, StringComparison.CurrentCultureIgnoreCase) == 0 &&
                                    string.Compare(item.Key, value.Key, StringComparison.CurrentCultureIgnoreCase) == 0)
                ?? _defaultValues.Find(item =>
                                     string.Compare(item.Category, value.Category, StringComparison.CurrentCultureIgnoreCase) == 0 &&
                                     string.Compare(item.Name, value.Name, StringComparison.CurrentCultureIgnoreCase) == 0 &&
                                     string.Compare(item.Key, value.Key, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// Adds or replaces a local override. It is skipped when the existing entry is locked, when
        /// the type differs, or when the value is equal. A null existing value is always replaced.
        /// </summary>
        internal void Update(SettingsValue value)
        {
            if (value.Type == FieldType.Blob)
            {
                throw new ArgumentException(Strings.BlobAreNotSupportedException);
            }
            SettingsValue existingValue = Find(value);

            if (existingValue != null)
            {
                if (existingValue.Locked || existingValue.Type != value.Type)
                    return;
                if (existingValue.Value != null && existingValue.Value.Equals(value.Value))
                    return;
                _localValues.Remove(existingValue);
            }
            // The value passed in is stored as given, not cloned, and is moved into this
            // instance's category.
            value.SetCategory(Category);
            _localValues.Add(value);
        }

        private void Update(IEnumerable<SettingsValue> values)
        {
            foreach (SettingsValue value in values)
            {
                Update(value);
            }
        }

        /// <summary>
        /// Gets the categories.
        /// </summary>
        /// <param name="localData">The local data.</param>
        /// <param name="globalData">The global data.</param>
        /// <returns></returns>
        public static string[] GetCategories(IData localData, IData globalData)
        {
            List<string> categories = new List<string>();

            if (globalData != null)
            {
                // Global categories are added with no duplicate check. Only local ones are checked
                // against the list.
                SettingsValue[] globalRecords = globalData.Filtered<SettingsValue>("Category").ConvertTo<SettingsValue>();

                categories.AddRange(globalRecords.Select(value => value.Category));
            }

            SettingsValue[] localRecords = localData.Filtered<SettingsValue>("Category").ConvertTo<SettingsValue>();

            foreach (SettingsValue value in localRecords.Where(value => !categories.Contains(value.Category)))
            {
                categories.Add(value.Category);
            }

            return categories.ToArray();
        }

        /// <summary>
        /// Loads from the database.
        /// </summary>
        /// <param name="localData">The local data.</param>
        /// <param name="globalData">The global data.</param>
        /// <param name="category">The category.</param>
        /// <param name="userName">The username</param>
        /// <returns></returns>
        public static SettingsProperties Load(IData localData, IData globalData, string category, string userName)
        {
            // Global rows become the shared defaults, and local rows are then applied as overrides
            // through Update, so locked defaults keep their global values.
            SettingsValue[] globalValues = globalData != null ? globalData.Filtered<SettingsValue>(BuildFilter(category)).ConvertTo<SettingsValue>() : null;
           
            SettingsValue[] localValues = localData.Filtered<SettingsValue>(BuildFilter(category)).ConvertTo<SettingsValue>();

            SettingsProperties properties = new SettingsProperties(category, userName, globalValues);

            properties.Update(localValues);
            return properties;
        }


        private static string BuildFilter(string category)
        {
            // Single quotes are doubled so that a quote inside the value cannot end the literal in
            // the filter.
            return string.Format("{0} = '{1}'", "Category", EscapeValue(category));
        }

        private static string BuildFilter(string category, string name, string key)
        {
            return string.Format("{0} = '{1}' AND {2} = '{3}' AND {4} = '{5}'", "Category", EscapeValue(category), "Name", EscapeValue(name), "Key", EscapeValue(key));
        }

        private static string EscapeValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static void DeleteCategory(IData data, string category)
        {
            data.Delete<SettingsValue>(BuildFilter(category));
        }

        private static void Delete(IData data, SettingsValue value)
        {
            data.Delete<SettingsValue>(BuildFilter(value.Category, value.Name, value.Key));
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.IEnumerator"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<SettingsValue> GetEnumerator()
        {
            string[] keys = GetKeys();
            foreach (SettingsValue value in keys.Select(key => this[key]).Where(value => value != null))
            {
                yield return value;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Saves the direct.
        /// </summary>
        /// <param name="local"></param>
        /// <param name="category">Category</param>
        /// <param name="name">Name</param>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        /// <param name="locked">Locked</param>
        public static void SaveDirect(IData local, string category, string name, string key, object value, bool locked)
        {
            // Writes straight to the store, outside any instance, and replaces the stored row
            // through a delete followed by a write.
            SettingsValue settingsValue = new SettingsValue(category, name, key, value.GetSettingsFieldType(), value, locked, Constants.Settings.UserName);
            local.Delete(settingsValue);
            local.Write(settingsValue);
        }

        /// <summary>
        /// Removes the name locally.
        /// </summary>
        /// <param name="name">The name.</param>
        public void RemoveName(string name)
        {
            // Name is switched for a moment so that GetKeys and Remove act on the other name. This
            // is not thread-safe, and if an exception is thrown the old name is not restored.
            string oldName = Name;
            Name = name;
            string[] keys = GetKeys();
            foreach (string key in keys)
            {
                Remove(key);
            }
            Name = oldName;
        }

        /// <summary>
        /// Checks if the name has any default entries.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public bool NameHasDefaultValues(string name)
        {
            string oldName = Name;
            Name = name;
            string[] keys = GetKeys();
            // True when any key of the name has no local override, that is, when it comes only
            // from the defaults.
            bool any = keys.Any(IsDefaultValue);
            Name = oldName;
            return any;
        }
    }
}
