/*
 * Stores struct values in a list of fixed-size arrays instead of one growing array, so each array
 * holds at most about 100 KB of element data and growth never copies existing items. The indexer
 * splits an index into a chunk and a slot. Add and AddRange reserve chunks through PreAllocate
 * before writing at count. Enumeration walks the chunks in order and stops after count items.
 */
namespace BraneRix.ComponentModel
{
	using System.Collections;
	using System.Collections.Generic;

	public class LOHList<T> : IEnumerable<T>, ICollection<T>
		where T : struct
	{
		List<T[]> tables = new List<T[]>();
		int chunkSize;
		int allocatedCount;
		int count;

		public LOHList()
		{
			long maxSizeInBytes = 100 * 1024;
			// Enums are measured by their underlying integral type, since Marshal.SizeOf rejects
			// enum types. Example: for int, 102400 / 4 = 25600 items per chunk.
			chunkSize = (int)maxSizeInBytes / System.Runtime.InteropServices.Marshal.SizeOf(typeof(T).IsEnum ? System.Enum.GetUnderlyingType(typeof(T)) : typeof(T));
			Clear();
		}

		public T this[int index]
		{
			get
			{
				// With 25600 items per chunk, index 25601 is slot 1 of chunk 1.
				int id = index % chunkSize;
				int tableId = index / chunkSize;
				return tables[tableId][id];
			}
			set
			{
				int id = index % chunkSize;
				int tableId = index / chunkSize;

				tables[tableId][id] = value;
			}
		}

		public void Add(T item)
		{
			PreAllocate(1);
			this[count++] = item;
		}

		public void AddRange(T[] items)
		{
			PreAllocate(items.Length);

			foreach (var item in items)
			{
				this[count++] = item;
			}
		}

		public void AddRange(IEnumerable<T> items)
		{
			foreach (var item in items)
			{
				this.Add(item);
			}
		}

		private void PreAllocate(int items_count)
		{
			if (count + items_count > allocatedCount)
			{
				// Allocates floor(shortfall / chunkSize) + 1 chunks, which covers the shortfall:
				// with count 25000 and 25600 allocated, adding 30000 gives 55000 / 25600 = 2 new
				// chunks.
				int allocationCycles = (chunkSize + items_count + count - allocatedCount) / chunkSize;

				for (int i = 0; i < allocationCycles; i++)
				{
					T[] table = new T[chunkSize];
					tables.Add(table);

					allocatedCount += table.Length;
				}
			}
		}

		public void Clear()
		{
			tables.Clear();
			allocatedCount = 0;
			count = 0;
		}

		public bool Contains(T item)
		{
			for (int i = 0; i < count; i++)
				if (item.Equals(this[i]))
					return true;
			return false;
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			// The number of elements copied is Count, and copying always starts from item 0.
			int tocopy = this.Count;
			if (array.Length - arrayIndex < tocopy)
				throw new System.ArgumentException("Not enough place in the array.");

			for (int i = 0; i < tocopy; i++)
				array[arrayIndex + i] = this[i];
		}

		public int Count
		{
			get { return count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(T item)
		{
			return false;
		}

		public IEnumerator<T> GetEnumerator()
		{
			int allocatedCounter = 0;

			foreach (T[] table in tables)
			{
				foreach (T item in table)
				{
					// Stops at count, so the unused slots at the end of the last chunk are never
					// yielded.
					if (allocatedCounter >= this.count)
						yield break;

					yield return item;
					allocatedCounter++;
				}
			}
		}

		// for non-generic IEnumerable
		IEnumerator IEnumerable.GetEnumerator()
		{
			int allocatedCounter = 0;

			foreach (T[] table in tables)
			{
				foreach (T item in table)
				{
					if (allocatedCounter >= this.count)
						yield break;

					yield return item;
					allocatedCounter++;
				}
			}
		}
	}
}
