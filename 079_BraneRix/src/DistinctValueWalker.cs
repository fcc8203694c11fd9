/*
 * Holds IndexKeyWalker records, merging equal ones by copying values across, and inserts them into
 * the data table of an SQLite connection with one parameterised statement per record. Its column
 * list matches the spreadsheet collections plus Type. GetColumnType infers types from the first
 * record, for the table definition that SqliteExportItem builds.
 */
using System;
using System.Collections.Generic;
using System.Text;

sealed class DistinctValueWalker
{
	List<IndexKeyWalker> records;
    public DistinctValueWalker()
    {
        this.records = new List<IndexKeyWalker>();
    }

    internal void AddOrMerge(IndexKeyWalker item)
    {
        IndexKeyWalker existing = records.Find(delegate(IndexKeyWalker candidate)
        {
            return candidate == item;
        });
        // On a match, the newcomer's keys overwrite the existing record's values. Otherwise the
        // record is appended in arrival order.
        if (existing != null) existing.CopyFrom(item);
        else records.Add(item);
    }

    internal void Merge(DistinctValueWalker other)
    {
        foreach (IndexKeyWalker item in other.records)
        {
            AddOrMerge(item);
        }
    }

    internal IEnumerable<String> ColumnNames()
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
        yield return "Type";
    }

    /// <summary>
    /// Only record 0 is consulted. A key it lacks makes the dictionary indexer throw, which is
    /// swallowed here, and that case, like a null value, yields null, which callers treat as text.
    /// </summary>
    internal Type GetColumnType(string column)
    {
        if (records.Count > 0)
        {
            try
            {
                Object value = this.records[0][column];
                if (value != null)
                    return value.GetType();
            }
            catch { }
        }
        return null;
    }

    internal void WriteToDatabase(System.Data.SQLite.SQLiteConnection connection)
    {
        System.Text.StringBuilder values;
        object value;

        System.Text.StringBuilder columns;
        foreach (IndexKeyWalker record in records)
        {
            if (record != null)
            {
                try
                {
                    values = new StringBuilder();
                    columns = new StringBuilder();
                    System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand();
                    // Only the columns the record holds are listed, so each insert names its own
                    // subset. Parameters @p0, @p1 and so on are numbered by the current count,
                    // which keeps them in column order.
                    foreach (string column in this.ColumnNames())
                    {
                        if (record.ContainsKey(column))
                        {
                            columns.Append(' ');
                            columns.Append(column);
                            columns.Append(',');
                            value = record[column];
                            string parameter = "@p" + command.Parameters.Count;
                            if (value is double)
                            {
                                // A NaN double is stored as NULL.
                                if (!Double.IsNaN((Double)value))
                                {
                                    command.Parameters.AddWithValue(parameter, value);
                                }
                                else
                                {
                                    command.Parameters.AddWithValue(parameter, DBNull.Value);
                                }
                            }
                            else if (value is DateTime)
                            {
                                // A DateTime is stored as its tick count, which fits the integer
                                // column type that SqliteExportItem chooses for dates.
                                command.Parameters.AddWithValue(parameter, ((DateTime)value).Ticks);
                            }
                            else
                            {
                                // Other values go in as text with commas turned to dots, so 3,5
                                // becomes "3.5". A null value throws here.
                                command.Parameters.AddWithValue(parameter, value is string ? (string)value : value.ToString().Replace(',', '.'));
                            }
                            values.Append(parameter);
                            values.Append(',');
                        }
                    }

                    command.Connection = connection;
                    // Trim drops the trailing comma of both lists, so " Date, Site," becomes "
                    // Date, Site" and "@p0,@p1," becomes "@p0,@p1".
                    command.CommandText = string.Format("Insert into {0} ({1}) values ({2});", "data", columns.ToString().Trim(new char[] { ',' }), values.ToString().Trim(new char[] { ',' }));
                    command.ExecuteNonQuery();
                }
                catch
                { }
            }
        }
    }
}
