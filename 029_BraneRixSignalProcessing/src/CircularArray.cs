/*
 * Keeps the last Length items written, overwriting the oldest; _currentIndex marks both the next
 * write slot and the oldest item. The indexer, the Array property and the enumerator all read
 * oldest first, so index 0 is the oldest item. With length 3, adding a, b, c, d stores d, b, c
 * with current index 1, and Array returns b, c, d.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.SignalProcessing
{
	public class CircularArray<T> : IEnumerable<T> {
		private readonly int _arraySize;
		private int _currentIndex;
		private readonly T[] _array;

		public CircularArray(int arraySize) {
			_currentIndex = 0;
			_arraySize = arraySize;
			_array = new T[_arraySize];
		}

		public CircularArray(int arraySize, T defaultValue)
			: this(arraySize) {
				for (int i = 0; i < _array.Length; i++) {
					_array[i] = defaultValue;
				}
		}

		public T this[int index]
		{
			get
			{
				if (index < 0 || index >= _array.Length) {
					throw new ArgumentOutOfRangeException("index");
				}
				return _array[(_currentIndex + index) % _array.Length];
			}
		}

		public int Length
		{
			get { return _array.Length; }
		}

		public void AddData(T data) {
			_array[_currentIndex] = data;
			_currentIndex = (_currentIndex + 1) % _array.Length;
		}

		public void AddData(T[] dataArray) {
			foreach (T data in dataArray) {
				AddData(data);
			}
		}

		public T[] Array
		{
			get
			{
				var tb = new T[_arraySize];
				int index = 0;
				for (int i = _currentIndex; i < tb.Length; i++) {
					tb[index] = _array[i];
					index++;
				}
				for (int i = 0; i < _currentIndex; i++) {
					tb[index] = _array[i];
					index++;
				}
				return tb;
			}
		}

		/// <summary>
		/// Returns the internal array itself, in storage order, so writes through it change this
		/// instance.
		/// </summary>
		public T[] SourceArray
		{
			get { return _array; }
		}

		#region IEnumerable<T> Members

		public IEnumerator<T> GetEnumerator() {
			return new CircularArrayEnumerator<T>(this);
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		#endregion
	}
}
