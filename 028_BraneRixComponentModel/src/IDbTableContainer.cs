/*
 * Holds named tables; RowsIn returns a table's rows as IDbRow items, and ContainsTable tests a
 * name.
 */
#region References

using System.Collections.Generic;

#endregion References

namespace BraneRix.ComponentModel
{
    public interface IDbTableContainer
    {
        bool ContainsTable(string name);
        IEnumerable<IDbRow> RowsIn(string tableName);
    }
}
