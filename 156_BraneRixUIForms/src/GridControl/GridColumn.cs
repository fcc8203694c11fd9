/*
 * Wraps an IColumn with display settings for the grid: pixel width, text colour, alignment,
 * sub-column count and labels, and the owning Grid. Columns compare by their IColumn's Name, which
 * lets them serve as SortedList keys in GridCache.
 */
using System;
using System.Drawing;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms.GridControl
{
    public class GridColumn : IComparable<GridColumn>, IComparable
    {
        private IColumn _column;
        private Grid _parent;
        private int _width;
        private Color _textColor = Color.Black;
        private StringAlignment _alignment;
        private int _subColumns;
        private string[] _subColumnLabels;

        public GridColumn(IColumn column, int width)
        {
            _column = column;
            _width = width;
        }

        public IColumn Column => _column;

        public Color TextColor
        {
            get => _textColor; 
            set => _textColor = value;
        }

        public StringAlignment Alignment
        {
            get => _alignment; 
            set => _alignment = value;
        }

        public int Width
        {
            get => _width;
            set => _width = value;
        }

        internal Grid Parent
        {
            get => _parent; 
            set => _parent = value;
        }

        public int SubColumns
        {
            get => _subColumns;
            set => _subColumns = value;
        }

        public string[] SubColumnLabels
        {
            get => _subColumnLabels;
            set => _subColumnLabels = value;
        }

        /// <summary>
        /// string.CompareTo is culture-sensitive; two columns whose names compare equal return 0
        /// and count as the same key.
        /// </summary>
        public int CompareTo(GridColumn other)
        {
            return Column.Name.CompareTo(other.Column.Name);
        }

        /// <summary>
        /// Non-generic form for callers that sort through IComparable. Anything other than a
        /// GridColumn, including null, throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is GridColumn col)
            {
                return CompareTo(col);
            }
            throw new ArgumentException("Object is not GridColumn type");
        }
    }
}
