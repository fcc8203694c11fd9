/*
 * Keeps a sorted, reference-counted set of marker keys. Adding a key that is already present
 * raises its count, and removing it lowers the count until the entry is dropped at zero. Each
 * member locks on the instance, so callers on several threads take turns on the one SortedList.
 * Count reports distinct keys, not the sum of their counts.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ScoringEngine.Core
{
	public class MarkerKeys : IEnumerable<MarkerKey>
	{
		public MarkerKeys()
		{
			_keysToCounts = new SortedList<MarkerKey, int>();
		}

		public void AddOrIncrement(MarkerKey key)
		{
			if (key == null)
			{
				return;
			}
			lock (this)
			{
				int index = _keysToCounts.IndexOfKey(key);
				if (index >= 0)
				{
					// The count is reached through the stored key instance rather than the
					// argument. Example: adding an equal key twice leaves one entry with count 2.
					_keysToCounts[_keysToCounts.Keys[index]]++;
				}
				else
				{
					_keysToCounts.Add(key, 1);
				}
			}
		}

		public void RemoveOrDecrement(MarkerKey key)
		{
			lock (this)
			{
				// Keys with an empty type are ignored, and a key that is not present is a no-op.
				// Example: count 2 drops to 1 and the key stays; count 1 drops to 0 and the key is
				// removed.
				if (key.Type.IsEmpty == false)
				{
					if (_keysToCounts.ContainsKey(key))
					{
						_keysToCounts[key]--;
						if (_keysToCounts[key] == 0)
						{
							_keysToCounts.Remove(key);
						}
					}
				}
			}
		}

		public bool Contains(MarkerKey key)
		{
			lock (this)
			{
				return _keysToCounts.ContainsKey(key);
			}
		}

		internal bool ContainsMatch(Expression expression)
		{
			lock (this)
			{
				bool matches = false;
				foreach (MarkerKey key in _keysToCounts.Keys)
				{
					if (expression.Matches(key))
					{
						matches = true;
						break;
					}
				}
				return matches;
			}
		}


		public MarkerKey[] ToArray()
		{
			lock (this)
			{
				var keys = new MarkerKey[_keysToCounts.Count];
				_keysToCounts.Keys.CopyTo(keys, 0);
				return keys;
			}
		}

		public int Count
		{
			get
			{
				lock (this)
				{
					return _keysToCounts.Count;
				}
			}
		}

		public int CountFromkey(MarkerKey key)
		{
			lock (this)
			{
				// The SortedList indexer throws KeyNotFoundException for an absent key, unlike
				// Contains.
				return _keysToCounts[key];
			}
		}
		
		internal void Clear()
		{
			lock (this)
			{
				_keysToCounts.Clear();
			}
		}

		internal MarkerKey Matching(MarkerKey markerKey)
		{
			lock (this)
			{
				// Returns the instance held in the list, which can be a different object from an
				// argument that only compares equal.
				int index = _keysToCounts.Keys.IndexOf(markerKey);
				if (index >= 0)
				{
					return _keysToCounts.Keys[index];
				}
				else
				{
					return null;
				}
			}
		}

		#region IEnumerable Implementation

		public IEnumerator<MarkerKey> GetEnumerator()
		{
			lock (this)
			{
				return _keysToCounts.Keys.GetEnumerator();
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			lock (this)
			{
				return _keysToCounts.Keys.GetEnumerator();
			}
		}

		#endregion

		private SortedList<MarkerKey, int> _keysToCounts;
	}
}
