/*
 * Keeps named sets of strings. Callers can add to, remove from, replace or drop a key's set, and
 * can read one set or all of them. Adds and removes lock the key's set. Overwrite swaps in a new
 * set and Clear drops the key, so neither takes a lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.UI.Core.Models
{
    /// <summary>
    /// Maps a key to a set of strings. The dictionary is concurrent but the inner HashSets are not,
    /// so writes to one key lock on that key's set.
    /// </summary>
    public class ThreadSafeStringDict
    {
        private readonly ConcurrentDictionary<string, HashSet<string>> _dictionary = new ConcurrentDictionary<string, HashSet<string>>();

        /// <summary>
        /// Splits on semicolons, not commas. For example, "a;b;;a" adds a, b and an empty string.
        /// Null is treated as empty, which adds a single empty entry.
        /// </summary>
        public void AddList(string key, string commaSeparatedString)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            if (commaSeparatedString is null)
            {
                commaSeparatedString = string.Empty;
            }

            string[] splitString = commaSeparatedString.Split(';');
            HashSet<string> iValList = _dictionary.GetOrAdd(key, _ => new HashSet<string>());
            lock (iValList)
            {
                foreach (string item in splitString)
                {
                    iValList.Add(item);
                }
            }
        }

        /// <summary>
        /// There is no key check here, unlike AddList; a null key throws from the dictionary.
        /// </summary>
        public void AddToList(string key, string value)
        {
            HashSet<string> iValList = _dictionary.GetOrAdd(key, _ => new HashSet<string>());
            lock (iValList)
            {
                iValList.Add(value);
            }
        }

        public void RemoveFromList(string key, string value)
        {
            if (_dictionary.TryGetValue(key, out HashSet<string> iValList))
            {
                lock (iValList)
                {
                    iValList.Remove(value);
                }
            }
        }

        public void Clear(string key)
        {
            _dictionary.TryRemove(key, out _);
        }

        /// <summary>
        /// Returns the stored set itself, not a copy. A missing key gives a fresh empty set that is
        /// not stored, so adding to it changes nothing in the dictionary.
        /// </summary>
        public HashSet<string> GetValuesForKey(string key)
        {
            if (_dictionary.TryGetValue(key, out HashSet<string> iValList))
            {
                return iValList;
            }

            return new HashSet<string>();
        }

        public void Overwrite(string key, IEnumerable<string> values)
        {
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            // The values are copied into a new set; anyone still holding the old set from
            // GetValuesForKey keeps the old contents.
            var newList = new HashSet<string>(values);
            _dictionary[key] = newList; // atomisch überschreiben
        }
        public IEnumerable<KeyValuePair<string, HashSet<string>>> GetAll()
        {
            // ToArray takes a snapshot of the pairs, but each value is still the live set.
            return _dictionary.ToArray();
        }
    }
}
