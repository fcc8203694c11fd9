using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
	/// <summary>
	/// A strongly typed helper class for storing an array of marker keys.
	/// </summary>
	public class MarkerKeys : IEnumerable<MarkerKey>
	{
        /// <summary>
        /// This maps each key to the number of times it has been added, kept sorted by key.
        /// </summary>
        private SortedList<MarkerKey, int> _keys;

		public MarkerKeys() {
            _keys = new SortedList<MarkerKey, int>();
		}


        /// <summary>
        /// Adds the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		public void AddOrIncrement(MarkerKey key) {
			// A null key is ignored rather than counted.
			if (key != null) {
                int index = _keys.IndexOfKey(key);
                if (index >= 0)
                {
                    // The count is updated through the stored key instance found by the index, so
                    // the first key added stays the one kept.
                    _keys[_keys.Keys[index]]++;
                }
				else {
                    // A new key starts with a count of 1.
                    _keys.Add(key, 1);
                }
			}
		}

        /// <summary>
        /// Removes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        public void RemoveOrDecrement(MarkerKey key) {
            // Keys with an empty Type and keys not in the set are ignored.
            if (!key.Type.IsEmpty && _keys.ContainsKey(key)) {
                _keys[key]--;
                // An entry is removed when its count reaches zero. For example, two adds and two
                // removes leave no entry, so Contains then returns false.
                if (_keys[key] == 0) {
                    _keys.Remove(key);
                }
            }
        }


		/// <summary>
		/// Determines whether the list contains a specific value.
		/// </summary>
		/// <param name="key">The key to locate.</param>
		public bool Contains(MarkerKey key) {
            return _keys.ContainsKey(key);
		}


		/// <summary>
		/// Matches the set of keys using the expression.
		/// </summary>
		/// <param name="expression">The expression.</param>
		/// <remarks>
        /// If any key matches the expression, then return true.
		/// </remarks>
		internal bool MatchesAny(Expression expression) {
			bool affirm = false;
			foreach (MarkerKey key in _keys.Keys) {
                // A partial match on any one key is enough, and an empty set returns false.
                if (expression.HasPartialMatchFor(key)) {
					affirm = true;
					break;
				}
			}
			return affirm;
		}



		/// <summary>
        /// Returns an array of all the keys stored in the set.
		/// </summary>
		public MarkerKey[] ToArray() {
			// The array is a copy in sorted key order, so later changes to the set do not affect
			// it.
			MarkerKey[] newKeys = new MarkerKey[_keys.Count];
			_keys.Keys.CopyTo(newKeys, 0);
			return newKeys;
        }




        /// <summary>
        /// Gets the number of keys contained in the set.
        /// </summary>
        public int Count { get { return _keys.Count; } }



        /// <summary>
        /// Returns the count stored for the key.
        /// </summary>
        /// <param name="key">The key.</param>
        public int CountFromkey(MarkerKey key) {
            // The SortedList indexer throws KeyNotFoundException for a key that is not in the set.
            return _keys[key];
        }

        /// <summary>
        /// Removes all the keys from the set.
        /// </summary>
        internal void Clear() {
            _keys.Clear();
        }

        /// <summary>
        /// Returns the existing key if it has been found.
        /// </summary>
        /// <param name="key">The key.</param>
        internal MarkerKey GetExistingKey(MarkerKey key) {
            // This returns the stored instance rather than the one passed in, so callers can reuse
            // the key already held by the set.
            int index = _keys.Keys.IndexOf(key);
            if (index >= 0) {
                return _keys.Keys[index];
            }
            return null;
        }


        public IEnumerator<MarkerKey> GetEnumerator() {
            return _keys.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return _keys.Keys.GetEnumerator();
        }
    }
}
