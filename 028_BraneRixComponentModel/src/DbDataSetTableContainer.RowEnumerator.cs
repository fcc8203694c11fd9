/*
 * Enumeration yields each row of the table named table_name in the held data set, lazily wrapped
 * one per step.
 */
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public partial class DbDataSetTableContainer : IDbTableContainer
    {
        IEnumerator<IDbRow> IEnumerable<IDbRow>.GetEnumerator()
        {
            foreach (System.Data.DataRow row in table.Tables[table_name].Rows)
            {
                // A fresh wrapper is built for every row, so two enumerations give distinct
                // DbDataRow objects.
                yield return new DbDataRow(row);
            }
        }
    }
}
