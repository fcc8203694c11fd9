/*
 * A database row whose values are read and written by column name, with its column names listed
 * and testable.
 */
#region References

using System.Collections.Generic;

#endregion References

namespace BraneRix.ComponentModel
{
    public interface IDbRow
    {
        object this[string name] { get; set; }
        IEnumerable<string> ColumnNames { get; }
        bool ContainsColumn(string columnName);
    }
}
