using System;
using System.Collections.Generic;
using System.Data;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Implements <see cref="IDbRow"/> as an adapter to the .NET <see cref="DataRow"/> class
    /// </summary>
    /// <remarks>
    /// <b>To traverse data rows of all tables contained in a data set</b>, use the 
    /// following code:
    /// <code>
    /// var rows = dataSet.Tables.AsEnumerable().SelectMany(t => t.Rows.AsEnumerable().Select(r => new DbDataRow(r)));
    /// </code>
    /// </remarks>
    public partial class DbDataRow : IDbRow
    {
    DataRow _row;
    /// <summary>
    /// May differ from _row.Table. Column lookups use this table, but value access still goes
    /// through _row.
    /// </summary>
    DataTable _table;



        /// <summary>
        /// Initializes a new <see cref="DbDataRow"/> that
        /// adapts the <paramref name="row"/> parameter.
        /// </summary>
        /// <param name="row">The row to adapt</param>
        public DbDataRow(DataRow row) : this(row, row.Table)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="DbDataRow"/> that
        /// adapts the <paramref name="row"/> parameter, but
        /// uses a different <see cref="DataTable"/> instance
        /// for certain operations
        /// </summary>
        /// <param name="row">The row to adapt</param>
        public DbDataRow(DataRow row, DataTable table)
        {
            _row = row;
            _table = table;
        }



        /// <summary>
        /// Implements indexed access to the column values in the row
        /// </summary>
        /// <param name="name">The name of the column</param>
        /// <remarks>
        /// Any error during this operation is propagated out from the method
        /// via standard .NET Data exceptions.
        /// </remarks>
        public object this[string name]
        {
            // Missing columns throw, and DBNull comes back as it is, not as null.
            get { return _row[name]; }
            set { _row[name] = value; }
        }



        /// <summary>
        /// Gets an enumeration of all column names of the row
        /// </summary>
        public IEnumerable<string> ColumnNames
        {
            get
            {
                // Lazily evaluated, so the columns are read when enumerated, not when the property
                // is read.
                foreach (DataColumn col in _table.Columns)
                    yield return col.ColumnName;
            }
        }


        /// <summary>
        /// Determines whether the row contains a specified column
        /// </summary>
        /// <param name="columnName">The name of the column to look for</param>
        /// <remarks>
        /// Any error during this operation is propagated out from the method
        /// via standard .NET Data exceptions.
        /// </remarks>
        public bool ContainsColumn(string columnName)
        {
            // Asks the alternate table, which may list columns the row itself does not have.
            return _table.Columns.Contains(columnName);
        }
    }
}
