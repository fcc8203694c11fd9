namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Event arguments used to carry information about the 
    /// changes in a SignalMatrix Column
    /// </summary>
    public class ColumnEventArgs : System.EventArgs
    {
        #region Member Variables
        private Column _column;
        private int _index;
        #endregion // Member Variables

        #region Construction
        /// <summary>
        /// Column passes -1 when one of its formats changes, because the row is not known at that
        /// level.
        /// </summary>
        public ColumnEventArgs(Column column, int index)
        {
            _column = column;
            _index = index;
        }
        #endregion // Construction

        #region Properties

        /// <summary>
        /// The column that has change
        /// </summary>
        public Column Column
        {
            get
            {
                return _column;
            }
        }

        /// <summary>
        /// The row index that has changed
        /// -1 means all rows of the Column
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
        }

        #endregion //Properties

    }
}
