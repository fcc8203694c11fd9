/*
 * Exports merged records to a spreadsheet file. The constructor fixes the target path and seeds a
 * RecordCollection, and Join folds in other items aimed at the same path. Export then copies an
 * embedded empty workbook to disk and opens it over OLE DB. It creates a sheet table whose column
 * types follow the first record's values, and finally hands the open connection to
 * RecordCollection.WriteToDatabase for the row inserts.
 */
using System;
using System.Reflection;
using System.Data.OleDb;
using System.IO;
using System.Text;
using BraneRix.ComponentModel;

sealed class AccessExportItem : IExportableItem
{
    string fileName;
    RecordCollection records;

    public AccessExportItem(string folder, string name, CacheKeyWalker item)
	{
		// This path is the item's identity, and Join compares it exactly, so two items built with
		// the same folder and name share one file.
		fileName = System.IO.Path.Combine(folder, name + ".xls");
        records = new RecordCollection();

        records.AddOrMerge(item);
	}

	public bool Join(IExportableItem item)
	{
		if ((object) item != (object) this)
		{
			AccessExportItem other = (object) item as AccessExportItem;
			// Another item type or another path gives false, and nothing is merged. Joining an
			// item to itself returns true without merging.
			bool same = other != null && other.fileName == this.fileName;
			if (same)
			{
                records.Merge(other.records);
			}
			return same;
		}
		else return true;
	}

	public void Export()
	{
		try
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			assembly.GetManifestResourceNames();
			// The template's bytes are written with FileMode.Create, which truncates any existing
			// file, so each Export starts from the empty workbook.
			Stream resource = assembly.GetManifestResourceStream("PluginTest.empty.xls");
			byte[] data = new byte[resource.Length];
			resource.Read(data, 0, (Int32) resource.Length);

			FileStream file = null;
			try
			{
				file = new FileStream(fileName, FileMode.Create);
				file.Write(data, 0, (Int32) resource.Length);
			}
			catch (Exception writeError)
			{
				throw writeError;
			}
			finally
			{
				if (file != null)
				{
					file.Close();
					file = null;
				}
				if (resource != null)
				{
					resource = null;
				}
			}
		}
		catch (Exception ex)
		{
			throw ex;
		}

		OleDbConnection connection = null;

		try
		{
			// Any failure with the first provider leaves connection null, and the second provider
			// string is tried. A failure there propagates to the caller.
			connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + fileName);
			connection.Open();
		}
		catch
		{
			connection = null;
		}

		if (connection == null)
		{
			connection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0; Data Source='" + fileName + "'");
			connection.Open();
		}

		StringBuilder columns = new StringBuilder();
		bool first = true;
		foreach (string column in records.ColumnNames())
		{
			if (!first)
			{
				columns.Append(',');
			}
			first = false;
			columns.Append(' ');
			columns.Append(column);
			columns.Append(' ');
			// The type comes from the first record only. Null or string gives nvarchar, DateTime
			// gives datetime, double or float gives double, and anything else gives integer. For
			// example, Val1 holding 2.5 becomes " Val1 double".
			Type type = records.GetColumnType(column);
			if (type == null || type == typeof(string))
			{
				columns.Append("nvarchar");
			}
			else
			{
				if (type == typeof(DateTime))
				{
					columns.Append("datetime");
				}
				else
				{
					if (type == typeof(double) || type == typeof(float))
					{
						columns.Append("double");
					}
					else
					{
						columns.Append("integer");
					}
				}
			}
		}
        OleDbCommand command = new OleDbCommand();

        try
        {
            command.Connection = connection;
            // Commas are placed only between columns, and Trim strips commas at either end. The
            // sheet name data$ must match the one RecordCollection inserts into.
            command.CommandText = string.Format("create table [{0}] ({1});", "data$", columns.ToString().Trim(new char[] { ',' }));
            command.ExecuteNonQuery();
            records.WriteToDatabase(connection);
        }
        finally
        {
            // The connection is closed even when the create statement or the inserts throw.
            command.Connection.Close();
        }
    }
}
