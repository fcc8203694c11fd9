using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for objects which can be added to a database table.
    /// </summary>
    public interface IDbRow
    {
        /// <summary>
        /// Indexer to access data in the row with a name (like column name, header name).
        /// Setting the value for a non-existing name adds both name and value to the row.
        /// </summary>
        object this[string name] { get; set; }

        /// <summary>
        /// Returns all the column names contained in the row.
        /// </summary>
        IEnumerable<string> ColumnNames { get; }

        /// <summary>
        /// Checks if the row contains the named column.
        /// </summary>
        /// <param name="columnName">Column name to look for.</param>
        /// <returns>True if column exists in this row.</returns>
        bool ContainsColumn(string columnName);
    }
}
