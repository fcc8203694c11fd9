using System;
using System.Collections.Generic;
using System.Data;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Implements <see cref="IDbTableContainer"/> as an adapter to
    /// a .NET <see cref="DataSet"/> object
    /// </summary>
    /// <remarks>
    /// This object is used to open a binary .NET <see cref="DataSet"/>
    /// and pass it to a method that reads data from a fresh set of loaders.
    /// Any error during the load operation is propagated out from the method
    /// via standard .NET Data exceptions.
    /// </remarks>
    public partial class DbDataSetTableContainer : IDbTableContainer
    {
    DataSet _tableContainer;
    
    

        /// <summary>
        /// Initializes a new <see cref="DbDataSetTableContainer"/> instance
        /// </summary>
        /// <param name="container">The data set instance to adapt</param>
        /// <remarks>
        /// The <paramref name="container"/> is not copied, so is used in-place. Make sure
        /// the data set is not disposed while the <see cref="DbDataSetTableContainer"/> 
        /// instance is alive.
        /// </remarks>
        public DbDataSetTableContainer(DataSet container)
        {
            // Stored by reference, so later changes to the DataSet show up here.
            _tableContainer = container;
        }

        /// <summary>
        /// Initializes a new <see cref="DbDataSetTableContainer"/> instance
        /// </summary>
        /// <param name="container">The other <see cref="DbDataSetTableContainer"/> instance to share the data set of</param>
        /// <remarks>
        /// The data set of <paramref name="container"/> is not copied, both instances use the same data set.
        /// </remarks>
        public DbDataSetTableContainer(DbDataSetTableContainer container)
        {
            _tableContainer = container._tableContainer;
        }



        /// <summary>
        /// Determines whether a table with the specified <paramref name="name"/> exists
        /// </summary>
        public bool ContainsTable(string name)
        {
            return _tableContainer.Tables.Contains(name);
        }



        /// <summary>
        /// Gets an enumerations of all the rows in a table specified by its <paramref name="tableName"/>
        /// </summary>
        public IEnumerable<IDbRow> RowsIn(string tableName)
        {
            // Instantiate our row type instances
            foreach (DataRow r in _tableContainer.Tables[tableName].Rows)
                yield return new DbDataRow(r);
        }
    }
}
