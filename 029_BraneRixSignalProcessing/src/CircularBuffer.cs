/*
 * Collects items into a fixed-size ring that wraps once full; until then Length is the count
 * added, and afterwards it stays at capacity with _pointer marking the oldest item. ToLinearArray
 * and the indexer read oldest first, while ToBuffer returns storage order, and when full the
 * internal array itself.
 */
namespace BraneRix.SignalProcessing
{
	public class CircularBuffer<T>
	{
		T[] _values;
		int _pointer;
		bool _isFull;

		public CircularBuffer(int size)
		{
			_values = new T[size];
			_pointer = 0;
			_isFull = false;
		}

		public T this[int index]
		{
			get
			{
				if (_isFull)
				{
					return _values[ToIndex(index+_pointer)];
				}
				return _values[ToIndex(index)];
			}
		}

		public bool IsFull
		{
			get
			{
				return _isFull;
			}
		}

		public int Length
		{
			get
			{
				if (_isFull) return _values.Length;
				return _pointer;
			}
		}

		public T[] ToBuffer()
		{
			if (!_isFull)
			{
				T[] result = new T[_pointer];
				for (int i = 0; i < _pointer; i++)
				{
					result[i] = _values[i];
				}
				return result;
			}
			return _values;
		}

		public T[] ToLinearArray()
		{
			T[] result = new T[Length];
			int j = 0;
			// When not full, Length equals _pointer, so this loop is skipped and only the second
			// one copies.
			for (int i = _pointer; i < Length; i++)
			{
				result[j++] = _values[i];
			}
			for (int i = 0; i < _pointer; i++)
			{
				result[j++] = _values[i];
			}
			return result;
		}

		public void Add(T value)
		{
			_values[_pointer] = value;
			_pointer++;
			if (_pointer == _values.Length)
			{
				_isFull = true;
				_pointer = 0;
			}
		}

		public void AddRange(T[] array)
		{
			foreach (T value in array)
			{
				Add(value);
			}
		}

		private int ToIndex(int index)
		{
			return (index % _values.Length);
		}
	}
}
