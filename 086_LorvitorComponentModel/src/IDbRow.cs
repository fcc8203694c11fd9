/*
 * Gives access to one row by column name through two backings. DbDataRow reads and writes a
 * System.Data DataRow and checks columns against its table. DbRow keeps values in a dictionary
 * whose keys are its columns.
 */
using System.Collections.Generic;
using System.Data;

namespace Lorvitor.ComponentModel
{
  public interface IDbRow
  {
    object this[string name] { get; set; }
    IEnumerable<string> ColumnNames { get; }
    bool ContainsColumn(string columnName);
  }

  public class DbDataRow : IDbRow
  {
    private DataRow _row;
    private DataTable _table;

    /// <summary>
    /// Uses the row's own table for column lookups.
    /// </summary>
    public DbDataRow(DataRow row) : this(row, row.Table)
    {
    }

    public DbDataRow(DataRow row, DataTable table)
    {
      _row = row;
      _table = table;
    }

    public object this[string name]
    {
      get { return _row[name]; }
      set { _row[name] = value;  }
    }

    public IEnumerable<string> ColumnNames
    {
      get
      {
        foreach(DataColumn col in _table.Columns) yield return col.ColumnName;
      }
    }

    public bool ContainsColumn(string columnName)
    {
      return _table.Columns.Contains(columnName);
    }
  }

  public class DbRow : IDbRow
  {
    private Dictionary<string, object> _values = new Dictionary<string, object>();

    public DbRow()
    {
    }

    public object this[string name] {
      // A name never set throws KeyNotFoundException; the setter adds or replaces.
      get { return _values[name]; }
      set { _values[name] = value; }
    }

    public IEnumerable<string> ColumnNames {
      get { return _values.Keys; }
    }

    public bool ContainsColumn(string columnName)
    {
      return _values.ContainsKey(columnName);
    }
  }
}
