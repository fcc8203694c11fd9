using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Implements <see cref="IDbRow"/> without subclassing or
    /// invoking a ADD implementation (and is not intended to either).
    /// </summary>
    public class DbRow : IDbRow
    {
        /// <summary>
        /// Keys compare with the default ordinal comparer, so column names are case-sensitive,
        /// unlike DataRow.
        /// </summary>
        Dictionary<string, object> _value = new Dictionary<string, object>();
        


        /// <summary>
        /// Initializes a new instance of the <see cref="DbRow"/> class.
        /// </summary>
        public DbRow()
        {
        }



        /// <summary>
        /// Gets a column value with a specified <paramref name="name"/>,
        /// or sets a column value with the <paramref name="name"/> to 
        /// the specified <paramref name="value"/>.
        /// </summary>
        /// <param name="name">The <paramref name="name"/> of the column to get or set</param>
        /// <returns>The value in the column <paramref name="name"/></returns>
        public object this[string name]
        {
            // An unset column throws KeyNotFoundException, while the setter adds the column.
            get { return _value[name]; }
            set { _value[name] = value; }
        }
        
        /// <summary>
        /// Gets the column in this row
        /// </summary>
        public IEnumerable<string> ColumnNames
        {
            // A live view of the keys, so adding a column while enumerating throws.
            get { return _value.Keys; }
        }

        /// <summary>
        /// Gets a value indicating whether a column with the <paramref name="columnName"/> exists in this rwo
        /// </summary>
        /// <param name="columnName">The name of the column to check for</param>
        /// <returns>True if the column has been set in this row, otherwise false</returns>
        public bool ContainsColumn(string columnName)
        {
            return _value.ContainsKey(columnName);
        }
    }
}
