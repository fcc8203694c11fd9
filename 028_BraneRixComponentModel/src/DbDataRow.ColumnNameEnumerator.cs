/*
 * Enumerating this row lazily yields the column names of its DataRow's table, in column order.
 */
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public partial class DbDataRow : IDbRow
    {
        IEnumerator<string> IEnumerable<string>.GetEnumerator()
        {
            foreach (System.Data.DataColumn column in row.Table.Columns)
                yield return column.ColumnName;

        }
    }
}
