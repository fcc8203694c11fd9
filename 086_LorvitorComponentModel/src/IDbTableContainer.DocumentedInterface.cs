using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for recording file formats that can have multiple tables, like a DB-file.
    /// </summary>
    public interface IDbTableContainer
    {
        /// <summary>
        /// Does the file format have a named table inside?
        /// Note that the name is the section name form .obm files (i.e. LORVITOR_A2, Info etc.)
        /// </summary>
        /// <param name="name">Name of the requested table.</param>
        bool ContainsTable(string name);

        /// <summary>
        /// Gets the rows in a named table.
        /// </summary>
        IEnumerable<IDbRow> RowsIn(string tableName);
    }
}
