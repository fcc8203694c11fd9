/*
 * Counts how many times each marker key has been added and keeps the keys in sorted order. A key
 * stays present until it has been removed as many times as it was added. Every member locks on the
 * instance. For example, adding a key twice and removing it once leaves a count of 1, and a second
 * removal drops the key.
 */
using System.Collections;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core {
    public class MarkerKeys : IEnumerable<MarkerKey> {

        /// <summary>
        /// Maps each key to its count, which stays at least one while the key is present.
        /// </summary>
        private SortedList<MarkerKey, int> _keysToCounts;

        public MarkerKeys() {
            _keysToCounts = new SortedList<MarkerKey, int>();
        }

        public void AddOrIncrement(MarkerKey key) {
            // A null key is ignored and never stored.
            if (key == null) return;

            lock (this) {
                int position = _keysToCounts.IndexOfKey(key);
                // Reads and writes through the stored key found by IndexOfKey, not through the
                // caller's equal key.
                if (position >= 0) _keysToCounts[_keysToCounts.Keys[position]] = _keysToCounts[_keysToCounts.Keys[position]] + 1;
                else _keysToCounts.Add(key, 1);
            }
        }

        public void RemoveOrDecrement(MarkerKey key) {
            lock (this) {
                // A key with an empty Type, or one that is not present, is ignored. Removing more
                // often than adding therefore never pushes a count below zero.
                if (key.Type.IsEmpty || !_keysToCounts.ContainsKey(key)) return;

                _keysToCounts[key] = _keysToCounts[key] - 1;
                if (_keysToCounts[key] == 0) _keysToCounts.Remove(key);
            }
        }

        public bool Contains(MarkerKey key) {
            lock (this) {
                return _keysToCounts.ContainsKey(key);
            }
        }


        internal bool ContainsMatch(Expression expression) {
            lock (this) {
                var found = false;
                // Keys are visited in sorted order, and the scan stops at the first key the
                // expression matches.
                foreach (var key in _keysToCounts.Keys) {
                    if (!expression.Matches(key)) continue;
                    found = true;
                    break;
                }

                return found;
            }
        }

        public MarkerKey[] ToArray() {
            lock (this) {
                // The array is a snapshot in sorted order, so later adds or removals do not change
                // it.
                var markerKeys = new MarkerKey[_keysToCounts.Count];
                _keysToCounts.Keys.CopyTo(markerKeys, 0);
                return markerKeys;
            }
        }

        public int Count {
            get {
                lock (this) {
                    return _keysToCounts.Count;
                }
            }
        }

        public int CountFromkey(MarkerKey key) {
            lock (this) {
                // Throws KeyNotFoundException when the key is not present; use Contains to check
                // first.
                return _keysToCounts[key];
            }
        }



        #region IEnumerable<MarkerKey> Members

        internal void Clear() {
            lock (this) {
                _keysToCounts.Clear();
            }
        }

        internal MarkerKey Matching(MarkerKey markerKey) {
            lock (this) {
                // Returns the stored instance that compares equal to markerKey, or null when none
                // does.
                var index = _keysToCounts.Keys.IndexOf(markerKey);
                return index >= 0 ? _keysToCounts.Keys[index] : null;
            }
        }

        public IEnumerator<MarkerKey> GetEnumerator() {
            lock (this) {
                return _keysToCounts.Keys.GetEnumerator();
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator() {
            lock (this) {
                return _keysToCounts.Keys.GetEnumerator();
            }
        }

        #endregion
    }
}
