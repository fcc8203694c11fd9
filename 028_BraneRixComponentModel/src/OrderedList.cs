/*
 * Keeps items sorted by their IComparable order in a private List, using BinarySearch both to
 * place new items and to find range bounds. Add is the only way items enter, while Remove,
 * RemoveRange and Clear only take items out, so the order always holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
	public class OrderedList<T> : IEnumerable<T>, ICollection<T> where T : IComparable
	{
		#region Construction

		public OrderedList() {}

		#endregion

		#region Public Members

		/// <summary>
		/// An item that compares equal to an existing one replaces it, so the list never holds two
		/// items that compare as zero.
		/// </summary>
		public void Add(T item)
		{
			int matchIndex;

			if (BinarySearch(item, out matchIndex))
			{
				_internal[matchIndex] = item;
				return;
			}

			_internal.Insert(matchIndex, item);
		}

		public void Clear()
		{
			_internal.Clear();
		}

		/// <summary>
		/// Scans linearly with Equals rather than with CompareTo, as Remove does too.
		/// </summary>
		public bool Contains(T item)
		{
			return _internal.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			_internal.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return _internal.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(T item)
		{
			return _internal.Remove(item);
		}

		public void RemoveRange(int index, int count)
		{
			_internal.RemoveRange(index, count);
		}

		#endregion

		#region IEnumerable<T> Members

		public IEnumerator<T> GetEnumerator()
		{
			return _internal.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _internal.GetEnumerator();
		}

		#endregion

		#region Find Range

		/// <summary>
		/// Return the offset to the item that matches or just before the match.
		/// </summary>
		public int RangeFrom(T bottom)
		{
			// Yields the matching index or, with no match, the insertion point: the index of the
			// first larger item, or Count.
			int fromIndex;
			BinarySearch(bottom, out fromIndex);
			return fromIndex;
		}

		/// <summary>
		/// Return the offset to the item that matches or just before the match.
		/// </summary>
		public Pair<int, int> RangeFromTo(T bottom, T top)
		{
			int fromIndex;
			BinarySearch(bottom, out fromIndex);

			int toIndex;
			BinarySearch(top, out toIndex);

			return new Pair<int, int>(fromIndex, toIndex);
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Searches the half-open range [lo, hi). For [10, 20, 30] and 25 it probes 20 (lo becomes
		/// 2), then 30 (hi becomes 2), and leaves matchIndex at 2, the insertion point.
		/// </summary>
		private bool BinarySearch(T item, out int matchIndex)
		{
			int lo = 0;
			int hi = Count;

			matchIndex = (lo + hi)/2;

			while (hi > lo)
			{
				int cp = _internal[matchIndex].CompareTo(item);

				if (cp == 0)
					return true;

				if (cp > 0)
					hi = matchIndex;
				else
					lo = matchIndex + 1;

				matchIndex = (lo + hi)/2;
			}

			return false;
		}

		#endregion

		#region Member Variables

		private List<T> _internal = new List<T>();

		#endregion
	}
}
