/*
 * Exposes a DataSet's tables by name and wraps each row of a table as a DbDataRow, yielded lazily.
 */
using System.Collections.Generic;
using System.Data;
namespace Lorvitor.ComponentModel
{
  public interface IDbTableContainer
  {
    bool ContainsTable(string name);
    IEnumerable<IDbRow> RowsIn(string tableName);
  }

  public class DbDataSetTableContainer : IDbTableContainer
  {
    private DataSet _container;

    public DbDataSetTableContainer(DataSet container)
    {
      _container = container;
    }

    /// <summary>
    /// Shares the same DataSet rather than copying it.
    /// </summary>
    public DbDataSetTableContainer(DbDataSetTableContainer container)
    {
      _container = container._container;
    }

    public bool ContainsTable(string name)
    {
      return _container.Tables.Contains(name);
    }

    public IEnumerable<IDbRow> RowsIn(string tableName)
    {
      // Runs only when enumerated. A table name not in the set makes the lookup return null, so
      // check ContainsTable first.
      foreach (DataRow t in _container.Tables[tableName].Rows)
      {
        yield return new DbDataRow(t);
      }
    }
  }
}
