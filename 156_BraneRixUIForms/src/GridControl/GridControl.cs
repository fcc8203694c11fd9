/*
 * Event-argument types for a grid. RowItemArgs fixes its row index at construction and has a
 * settable Visible flag that starts false. ColumnFormatArgs carries a column with its text colour
 * and alignment. ColumnItemsArgs wraps a column array that cannot be replaced after construction.
 */
using System;
using System.Drawing;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms.GridControl
{
    public class RowItemArgs : EventArgs
    {
        public RowItemArgs(int rowIndex) => RowIndex = rowIndex;
        public int RowIndex { get; private set; }
        public bool Visible { get; set; }
    }

    public class ColumnFormatArgs : EventArgs
    {
        /// <summary>
        /// The only constructor always overwrites this Black initializer with its textColor
        /// argument.
        /// </summary>
        public Color TextColor { get; set; } = Color.Black;
        public ColumnFormatArgs(Color textColor, StringAlignment alignment, IColumn column)
        {
            Alignment = alignment;
            TextColor = textColor;
            Column = column;
        }

        public StringAlignment Alignment { get; set; }

        public IColumn Column { get; set; }
    }

    public class ColumnItemsArgs : EventArgs
    {
        public ColumnItemsArgs(IColumn[] columns) => Columns = columns;
        public IColumn[] Columns { get; }
    }
}
