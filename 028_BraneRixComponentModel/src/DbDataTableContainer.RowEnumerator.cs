/*
 * Enumeration yields the rows of the table at indexOfTable, each wrapped in a new DbDataRow.
 */
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public partial class DbDataTableContainer : IDbTableContainer
    {
        IEnumerator<IDbRow> IEnumerable<IDbRow>.GetEnumerator()
        {
            // Deferred by yield, so the index is read at the first MoveNext, not at GetEnumerator.
            System.Data.DataTable table = tables[indexOfTable];
            foreach (System.Data.DataRow row in table.Rows)
            {
                yield return new DbDataRow(row);
            }
        }
    }
}
