namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents a filter that can be appliedt to a data table
    /// </summary>
    /// <remarks>
    /// <see cref="DataFilter"/> use SQLLite to assemble the values and 
    /// the resulting query. This implied that the string constructed by
    /// the <see cref="Condition"/> follow SQLLite rules instead of
    /// T-SQL, Oracle, or any other standard sql syntax.
    /// <see cref="Args"/> is an array of objects that are supposed to
    /// be inserted in the <see cref="Condition"/> string in the same
    /// order as the inserted objects. The syntax should follow
    /// standard C# string.Format syntax.
    /// </remarks>
    public class DataFilter
    {
    private string _condition;
    /// <summary>
    /// Typed as object, so the params array is stored as a single value and callers must cast it
    /// back to object[].
    /// </summary>
    private object _args;



        /// <summary>
        /// Initializes a new <see cref="DataFilter"/> instance
        /// </summary>
        /// <param name="condition">The condition to insert after the where clause</param>
        /// <param name="args">Optional arguments to insert into the condition</param>
        public DataFilter( string condition, params object[] args )
        {
            SetCondition(condition);
            // With no arguments given, this is an empty array, not null.
            SetArgs(args);
        }



        /// <summary>
        /// Gets the where condition part of the filter
        /// </summary>
        public string Condition
        {
            get { return _condition; }
        }
        private void SetCondition(string value)
        {
            _condition = value;
        }


        /// <summary>
        /// Gets optional arguments that will be inserted into the condition after the 'where' clause
        /// </summary>
        public object Args
        {
            get { return _args; }
        }
        private void SetArgs(object value)
        {
            _args = value;
        }
    }
}
