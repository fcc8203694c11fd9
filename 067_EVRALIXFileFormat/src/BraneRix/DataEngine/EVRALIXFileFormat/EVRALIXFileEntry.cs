/*
 * Records one file's index span and its sorted long-to-long mapping, and tests whether a requested
 * span overlaps that span.
 */
using System.Collections.Generic;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
	public class EVRALIXFileEntry
	{
		private string entryPath;
		
		private long entryStart;
		
		private long entryStop;
		
		private SortedList<long, long> entryMapping;
		
		internal EVRALIXFileEntry(string filePath, long startIndex, long stopIndex, SortedList<long, long> mapping)
		{
			entryPath = filePath;
			entryStart = startIndex;
			entryStop = stopIndex;
			entryMapping = mapping;
		}
		
		public string FilePath => entryPath;
		
		public long StartIndex => entryStart;
		
		public long StopIndex => entryStop;
		
		public SortedList<long, long> Mapping => entryMapping;
		
		public static EVRALIXFileEntry CreateFileEntry(long startIndex, long stopIndex, SortedList<long, long> mapping)
		{
			return new EVRALIXFileEntry(string.Empty, startIndex, stopIndex, mapping);
		}
		
		/// <summary>
		/// The entry's stop is exclusive and the query's stop is inclusive: for an entry spanning
		/// 100 to 200, the query 50 to 100 overlaps but the query 200 to 300 does not.
		/// </summary>
		public bool IsInRange(long startIndex, long stopIndex)
		{
			if (startIndex > stopIndex)
			{
				return false;
			}
			if (stopIndex < entryStart || startIndex >= entryStop)
			{
				return false;
			}
			return true;
		}
	}
}
