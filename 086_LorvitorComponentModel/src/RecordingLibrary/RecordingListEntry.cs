/*
 * Links a recording, by its GUID and path, to a recording list GUID and moves that link to and
 * from the RecordingList table.
 */
namespace Lorvitor.ComponentModel.RecordingLibrary
{
	public class RecordingListEntry : IDbSerializable
	{
		private string _entryGuid;
		private string _listGuid;
		private string _entryPath;

		/// <summary>
		/// Leaves all fields null; ReadFrom fills them from a record.
		/// </summary>
		public RecordingListEntry()
		{
		}

		public RecordingListEntry(string listID, string entryGuid, string entryPath)
		{
			_listGuid = listID;
			_entryGuid = entryGuid;
			_entryPath = entryPath;
		}

		public string ListGuid => _listGuid;

		public string EntryGuid => _entryGuid;

		public string EntryPath => _entryPath;

		#region Database

		public static DbSchema Schema = CreateSchema();

		public DbSchema GetSchema()
		{
			return Schema;
		}

		#region Static Methods

		private static DbSchema CreateSchema()
		{
			DbSchema schema = new DbSchema("DB", "RecordingList");
			schema.AddField(Columns.ListID, FieldType.Text, true, true);
			schema.AddField(Columns.EntryID, FieldType.Text, false, true);
			schema.AddField(Columns.EntryPath, FieldType.Text, false, true);
			return schema;
		}

		#endregion

		/// <summary>
		/// Writes the three fields under the same columns ReadFrom reads, so a written record reads
		/// back into the same link.
		/// </summary>
		public void WriteTo(Record record)
		{
			record[Columns.ListID] = _listGuid;
			record[Columns.EntryID] = _entryGuid;
			record[Columns.EntryPath] = _entryPath;
		}

		public void ReadFrom(Record record)
		{
			// The casts need string or null column values; any other type throws
			// InvalidCastException.
			_listGuid = (string)record[Columns.ListID];
			_entryGuid = (string)record[Columns.EntryID];
			_entryPath = (string)record[Columns.EntryPath];
		}

		#endregion

		#region Table Definition

		public static class Columns
		{
			public static string EntryID = "EntryID";
			public static string ListID = "ListID";
			/// <summary>
			/// The property EntryPath is stored in a column named Path.
			/// </summary>
			public static string EntryPath = "Path";
		}

		#endregion
	}
}
