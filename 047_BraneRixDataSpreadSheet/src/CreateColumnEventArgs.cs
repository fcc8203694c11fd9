using System;
using System.Collections.Generic;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Event arguments for column insertion.
    /// </summary>
    public class CreateColumnEventArgs : EventArgs
    {
        #region Private Fields

        /// <summary>
        /// The list is created empty and never replaced, so handlers add the created columns to it.
        /// </summary>
        private List<Column> _columns = new List<Column>();
        private ColumnType _type;
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateColumnEventArgs"/> class.
        /// </summary>
        /// <param name="type">Type of column to create.</param>
        public CreateColumnEventArgs(ColumnType type)
        {
            // The column type is fixed at construction and cannot be changed by handlers.
            _type = type;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The columns that are created.
        /// </summary>
        public List<Column> Columns
        {
            get { return _columns; }
        }

        /// <summary>
        /// The type of column created.
        /// </summary>
        public ColumnType Type
        {
            get { return _type; }
        }

        #endregion Public Properties
    }
}
