/*
 * Gathers CacheKeyWalker records for the spreadsheet export, merging equal ones, and writes each
 * through OLE DB as an insert with positional parameters into the data$ sheet that
 * AccessExportItem creates. The fixed column list drives the create-table statement and also
 * decides which record keys are written. GetColumnType infers types from the first record only.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text;

sealed class RecordCollection
{
    List<CacheKeyWalker> records;

    public RecordCollection()
    {
        this.records = new List<CacheKeyWalker>();
    }

    internal void AddOrMerge(CacheKeyWalker item)
    {
        // Matching uses ==. A matching record takes in the new one through CacheKeyWalker.Merge;
        // otherwise the new one is appended.
        CacheKeyWalker existing = records.Find(delegate(CacheKeyWalker candidate)
        {
            return candidate == item;
        });
        if (existing != null) existing.Merge(item);
        else records.Add(item);
    }

    /// <summary>
    /// Another collection is added item by item, so records equal across both collections merge.
    /// </summary>
    internal void Merge(RecordCollection other)
    {
        foreach (CacheKeyWalker item in other.records)
        {
            AddOrMerge(item);
        }
    }

    /// <summary>
    /// This order is used both for the columns in the table definition and for the columns in each
    /// insert.
    /// </summary>
    internal IEnumerable<string> ColumnNames()
    {
        yield return "Date";
        yield return "Batch";
        yield return "Site";
        yield return "AG";
        yield return "Cell";
        yield return "Service";
        yield return "Class";
        yield return "Rating";
        yield return "Status";
        yield return "Val1";
        yield return "Val2";
        yield return "Val3";
        yield return "Note";
        yield return "File";
        yield return "Category";
        yield return "Cat1";
        yield return "Cat2";
        yield return "Cat3";
        yield return "Cat4";
        yield return "Cat5";
        yield return "Cat6";
        yield return "Cat7";
        yield return "Cat8";
    }

    internal Type GetColumnType(string column)
    {
        if (records.Count > 0)
        {
            try
            {
                // Only the first record counts. If reading the key throws, the exception is
                // swallowed, and both that and a null value give null, which the caller treats as
                // text.
                Object value = this.records[0][column];
                if (value != null)
                {
                    return value.GetType();
                }
            }
            catch { }
        }
        return null;
    }

    internal void WriteToDatabase(OleDbConnection connection)
    {
        StringBuilder values;
        StringBuilder columns;
        object value;

        foreach (CacheKeyWalker record in records)
        {
            if (record != null)
            {
                try
                {
                    values = new StringBuilder();
                    columns = new StringBuilder();
                    OleDbCommand command = new OleDbCommand();
                    foreach (string column in this.ColumnNames())
                    {
                        // Only keys the record has become columns, so rows can list different
                        // columns, and the rest stay empty.
                        if (record.HasKey(column))
                        {
                            columns.Append(' ');
                            columns.Append(column);
                            columns.Append(',');
                            value = record[column];
                            if (value is double)
                            {
                                if (!Double.IsNaN((Double)value))
                                {
                                    // OLE DB binds ? parameters by position, so they must be added
                                    // in the same order as the column list.
                                    command.Parameters.AddWithValue("?", value);
                                }
                                else
                                {
                                    // A NaN double is stored as a database null.
                                    command.Parameters.AddWithValue("?", DBNull.Value);
                                }
                            }
                            else
                            {
                                // Text goes in as it is; other values as text with commas turned to
                                // dots, so 1,5 becomes "1.5"; a null value throws and drops the row.
                                command.Parameters.AddWithValue("?", value is string ? (string)value : value.ToString().Replace(',', '.'));
                            }
                            values.Append("?,");
                        }
                    }

                    command.Connection = connection;
                    // Trim drops the trailing comma, so " Date, Site," becomes " Date, Site" and
                    // "?,?," becomes "?,?".
                    command.CommandText = string.Format("Insert into [{0}] ({1}) values ({2});", "data$", columns.ToString().Trim(new char[] { ',' }), values.ToString().Trim(new char[] { ',' }));
                    command.ExecuteNonQuery();
                }
                catch
                { }
            }
        }
    }
}
