namespace Lorvitor.ComponentModel
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Provides functionality for storing big lists of same type objects. Default List<> implementation may cause Out Of Memory exceptions if many buffers are allocated.
	/// LOHList is a simplified version of List, except that it only stores numerical values, enums and structs. Generic contraint (struct) ensures only value-types can be used.
	/// Type can not exceed 85,000 bytes in order to avoid LOH, this is handle automatically.
	/// Standard List<> (implemented as class) functions are not supported, for more advance functionality use List<>.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class LOHList<T> : ICollection<T> where T : struct
	{
		/// <summary>
		/// Number of elements per chunk, fixed for the life of the list by the size of T.
		/// </summary>
		int _buffersSize;
		/// <summary>
		/// Chunks all have length _buffersSize; only the last one may be partly filled.
		/// </summary>
		List<T[]> _buffers = new List<T[]>();
		/// <summary>
		/// Total capacity: the sum of all chunk lengths.
		/// </summary>
		int _totalBufferCount;
		/// <summary>
		/// Number of stored items; always &lt;= _totalBufferCount.
		/// </summary>
		int _totalCount;

		public LOHList()
		{
			///================================================================================
			///cause of memory de/allocation the bigger chuks will be allocated better
			///preferable data chunk is 100 * 1024 = 102400 bytes
			///================================================================================
			_buffersSize = 102400 / Marshal.SizeOf(typeof(T).IsEnum ? Enum.GetUnderlyingType(typeof(T)) : typeof(T));
			Clear();
		}

		public T this[int index]
		{
			get
			{
				// Splits a flat index into chunk and offset. With 25600 per chunk, index 30000
				// maps to chunk 1, offset 4400.
				long bufferIndex = index % _buffersSize;
				long arrIndex = index / _buffersSize;
				return _buffers[(int)arrIndex][bufferIndex];
			}
			set
			{
				long bufferIndex = index % _buffersSize;
				long arrIndex = index / _buffersSize;
				_buffers[(int)arrIndex][bufferIndex] = value;
			}
		}

		public void Add(T item)
		{
			// Capacity must exist before writing, because the indexer does not grow the list.
			TestAndCreateBuffers(1);
			this[_totalCount++] = item;
		}

		public void AddRange(T[] items)
		{
			// Reserves room for the whole array at once, so no per-item capacity check is needed.
			TestAndCreateBuffers(items.Length);
			foreach (var item in items)
				this[_totalCount++] = item;
		}

		public void AddRange(IEnumerable<T> items)
		{
			foreach (var item in items)
				Add(item);
		}

		void TestAndCreateBuffers(int numSamples)
		{
			if (_totalCount + numSamples > _totalBufferCount)
			{
				// Rounds the shortfall up to whole chunks. With 25600 per chunk, capacity 25600,
				// count 25600 and 1 new item, this gives (25600 + 1 + 0) / 25600 = 1 chunk.
				var chunksToCreate = (_buffersSize + numSamples + _totalCount - _totalBufferCount) / _buffersSize;
				for (int i = 0; i < chunksToCreate; i++)
				{
					T[] newBuffer = new T[_buffersSize];
					_buffers.Add(newBuffer);
					_totalBufferCount += newBuffer.Length;
				}
			}
		}

		public void Clear()
		{
			_buffers.Clear();
			_totalBufferCount = 0;
			_totalCount = 0;
		}

		/// <summary>
		/// Accepted values: int, uint, short, uShort, double, float, decimal and enums.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public bool Contains(T item)
		{
			foreach (var value in this)
				if (item.Equals(value))
					return true;

			return false;
		}

		/// <summary>
		/// Copies all Count items to the target from arrayIndex on.
		/// Throws if the target has less room than Count.
		/// </summary>
		public void CopyTo(T[] array, int arrayIndex)
		{
			if (array.Length - arrayIndex < Count)
				throw new ArgumentException("Not enough place in the array.");

			for (var i = 0; i < Count; i++)
				array[arrayIndex + i] = this[i];
		}

		public int Count
		{
			get { return _totalCount; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(T item)
		{
			return false;
		}

		/// <summary>
		/// Walks every slot of every chunk, but yields only the first _totalCount. Trailing unused
		/// slots of the last chunk are skipped.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			int counter = 0;

			foreach (var buffer in _buffers)
				foreach (var v in buffer)
				{
					if (counter < _totalCount)
						yield return v;

					counter++;
				}
		}

        IEnumerator IEnumerable.GetEnumerator()
        {
            int counter = 0;

            foreach (var buffer in _buffers)
                foreach (var v in buffer)
                {
                    if (counter < _totalCount)
                        yield return v;

                    counter++;
                }
        }

    }
}
