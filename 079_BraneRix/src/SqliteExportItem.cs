/*
 * Exports IndexKeyWalker records to an SQLite file. The constructor names the file and seeds a
 * DistinctValueWalker, and Join merges other items aimed at the same path. Export creates the file
 * if needed, creates the data table unless it already exists, then has the walker insert each
 * record.
 */
using BraneRix.ComponentModel;

sealed class SqliteExportItem : IExportableItem
{
	string fileName;

	DistinctValueWalker walker;

	public SqliteExportItem(string folder, string name, IndexKeyWalker item)
	{
		// This path is the identity that Join compares.
		fileName = System.IO.Path.Combine(folder, name + ".sqlite");
		walker = new DistinctValueWalker();
		walker.AddOrMerge(item);
	}

	public bool Join(IExportableItem item)
	{
		if ((object) item != (object) this)
		{
			SqliteExportItem other = (object) item as SqliteExportItem;
			bool same = other != null && other.fileName == this.fileName;
			if (same)
			{
				walker.Merge(other.walker);
			}
			return same;
		}
		else return true;
	}

	public void Export()
	{
		// An existing file is kept, so new rows add to those already there.
		if (!System.IO.File.Exists(fileName))
		{
			System.IO.FileStream file = System.IO.File.Create(fileName);
			file.Close();
		}
		System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + fileName);
		connection.Open();
		System.Text.StringBuilder columns = new System.Text.StringBuilder();
		bool first = true;
		foreach (string column in walker.ColumnNames())
		{
			if (first)
			{
				columns.Append(',');
			}
			first = false;
			columns.Append(' ');
			columns.Append(column);
			columns.Append(' ');
			// Types come from the first record. Null or string gives text, DateTime gives integer
			// (dates are stored as ticks), double or float gives float, and anything else gives
			// integer.
			System.Type type = walker.GetColumnType(column);
			if (type == null || type == typeof(string))
			{
				columns.Append("text");
			}
			else
			{
				if (type == typeof(System.DateTime))
				{
					columns.Append("integer");
				}
				else
				{
					if (type == typeof(double) || type == typeof(float))
					{
						columns.Append("float");
					}
					else
					{
						columns.Append("integer");
					}
				}
			}
			columns.Append(',');
		}
        System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();

        try
        {
            command.Connection = connection;
            // Because of "if not exists", a table already present keeps its columns, and a new
            // definition is ignored.
            command.CommandText = string.Format("create table if not exists {0} ({1});", "data", columns.ToString().Trim(new char[] { ',' }));
            command.ExecuteNonQuery();
            walker.WriteToDatabase(connection);
        }
        finally
        {
            // The connection is closed even when table creation or the inserts throw.
            command.Connection.Close();
        }
	}
}
