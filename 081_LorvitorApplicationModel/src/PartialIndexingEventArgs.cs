using System;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Args for indexer partial indexing event.
	/// </summary>
	public class PartialIndexingEventArgs : EventArgs
	{
		/// <summary>
		/// Constructs an instance.
		/// </summary>
		/// <param name="indexedRecordings">Number of indexed recordings.</param>
		/// <param name="totalRecordings">Overall number of recordings in current library.</param>
		public PartialIndexingEventArgs(int indexedRecordings, int totalRecordings)
		{
			IndexedRecordings = indexedRecordings;
			TotalRecordings = totalRecordings;
		}

		/// <summary>
		/// Copies the counts, so later changes to the IndexingData do not reach these args.
		/// </summary>
		public PartialIndexingEventArgs(IndexingData indexingData)
		{
			IndexedRecordings = indexingData.IndexedRecordings;
			TotalRecordings = indexingData.TotalRecordings;
		}

		/// <summary>
		/// Gets number of indexed recordings.
		/// </summary>
		public int IndexedRecordings { get; }

		/// <summary>
		/// Gets overall number of recordings in current library.
		/// </summary>
		public int TotalRecordings { get; }
	}
}
