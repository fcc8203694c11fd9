/*
 * Pair of recording counts, indexed and total, built only through the static New factory since the
 * constructor is private; both counts stay settable afterwards.
 */
namespace Lorvitor.ApplicationModel
{
	public class IndexingData
	{
		private IndexingData(int indexedRecordingsCount, int totalRecordingsCount)
		{
			this.IndexedRecordings = indexedRecordingsCount;
			this.TotalRecordings = totalRecordingsCount;
		}

		public int IndexedRecordings { get; set; }
		public int TotalRecordings { get; set; }

		public static IndexingData New(int indexedRecordingsCount, int totalRecordingsCount)
		{
			return new IndexingData(indexedRecordingsCount, totalRecordingsCount);
		}
	}
}
