using System.Collections.Generic;
using System.Data;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Implements <see cref="IDbTableContainer"/> as an adapter to
    /// a .NET <see cref="DataTable"/> object
    /// </summary>
    /// <remarks>
    /// This object is used to open binary .NET <see cref="DataTable"/> objects
    /// and pass them to a method that reads data from a fresh set of loaders
    /// </remarks>
    public partial class DbDataTableContainer : IDbTableContainer
    {
        Dictionary<string, DataTable> _tables = new Dictionary<string, DataTable>();
        
        
        
        /// <summary>
        /// Initializes a new <see cref="DbDataTableContainer"/> instance
        /// </summary>
        public DbDataTableContainer()
        {
        }



        /// <summary>
        /// Adds a table to the collection of tables that can be opened
        /// </summary>
        /// <param name="table">The .NET data table object</param>
        /// <param name="tableName">The name of the table</param>
        public void Add(DataTable table, string tableName)
        {
            // Adding under an existing name replaces the earlier table instead of throwing.
            _tables[tableName] = table;
        }
        
        
        /// <summary>
        /// Determines whether a container has a table named <paramref name="name"/>
        /// </summary>
        public bool ContainsTable(string name)
        {
            return _tables.ContainsKey(name);
        }
        


        /// <summary>
        /// Gets an enumerations of all the rows in a table specified by its <paramref name="tableName"/>
        /// </summary>
        public IEnumerable<IDbRow> RowsIn(string tableName)
        {
            // Instantiate our row type instances
            foreach (DataRow r in _tables[tableName].Rows)
                yield return new DbDataRow(r);
        }
    }
}
