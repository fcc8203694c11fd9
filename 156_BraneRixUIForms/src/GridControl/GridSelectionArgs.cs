/*
 * Event data carrying the start and end row and column of a grid selection. The setters let a
 * handler change the values after the event is raised.
 */
using System;

namespace BraneRix.UI.Forms.GridControl
{
    public class GridSelectionArgs : EventArgs
    {
        private int _startRow;
        private int _endRow;
        private int _startColumn;
        private int _endColumn;

        /// <summary>
        /// Stores the four values as given, with no check on their order or range.
        /// </summary>
        public GridSelectionArgs(int startRow, int endRow, int startColumn, int endColumn)
        {
            _startRow = startRow;
            _endRow = endRow;
            _startColumn = startColumn;
            _endColumn = endColumn;
        }

        public int StartRow
        {
            get => _startRow;
            set => _startRow = value;
        }

        public int EndRow
        {
            get => _endRow;
            set => _endRow = value;
        }

        public int StartColumn
        {
            get => _startColumn;
            set => _startColumn = value;
        }

        public int EndColumn
        {
            get => _endColumn;
            set => _endColumn = value;
        }
    }
}
