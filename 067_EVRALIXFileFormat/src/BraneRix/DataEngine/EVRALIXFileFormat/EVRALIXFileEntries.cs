/*
 * Holds file entries in the order they were added and filters them by an index range; each entry
 * pairs a path with a start and stop index and a sorted long-to-long mapping.
 */
using System.Collections;
using System.Collections.Generic;
using BraneRix.DataEngine.EVRALIXFileFormat;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
	public class EVRALIXFileEntries : IEnumerable<EVRALIXFileEntry>, IEnumerable
	{
		private List<EVRALIXFileEntry> entries = new List<EVRALIXFileEntry>();
		
		public EVRALIXFileEntries()
		{
		}
		
		public EVRALIXFileEntry this[int index] => entries[index];
		
		public EVRALIXFileEntry Add(string filePath, long startIndex, long stopIndex, SortedList<long, long> mapping)
		{
			EVRALIXFileEntry evraLixFileEntry = new EVRALIXFileEntry(filePath, startIndex, stopIndex, mapping);
			Add(evraLixFileEntry);
			return evraLixFileEntry;
		}
		
		public void Add(EVRALIXFileEntry entry)
		{
			entries.Add(entry);
		}
		
		/// <summary>
		/// Returns a new collection holding the same entry objects that overlap the range, in their
		/// original order; it is empty when none match or when startIndex is greater than
		/// stopIndex.
		/// </summary>
		public EVRALIXFileEntries InRange(long startIndex, long stopIndex)
		{
			EVRALIXFileEntries evraLixFileEntries = new EVRALIXFileEntries();
			foreach (EVRALIXFileEntry item in entries)
			{
				if (item.IsInRange(startIndex, stopIndex))
				{
					evraLixFileEntries.Add(item);
				}
			}
			return evraLixFileEntries;
		}
		
		public int Count => entries.Count;
		
		public IEnumerator<EVRALIXFileEntry> GetEnumerator()
		{
			return entries.GetEnumerator();
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return entries.GetEnumerator();
		}
	}
}
