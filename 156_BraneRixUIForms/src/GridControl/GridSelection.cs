/*
 * Describes a rectangular block of grid cells with half-open row and column ranges: each From is
 * included and each To is not.
 */
namespace BraneRix.UI.Forms.GridControl
{
    public class GridSelection
    {
        public static GridSelection Empty = new GridSelection(0, 0, 0, 0);

        public int RowFrom;
        public int RowTo;
        public int ColumnFrom;
        public int ColumnTo;

        public GridSelection()
        {
        }

        public GridSelection(int rowFrom, int rowTo, int columnFrom, int columnTo)
        {
            RowFrom = rowFrom;
            RowTo = rowTo;
            ColumnFrom = columnFrom;
            ColumnTo = columnTo;
        }

        /// <summary>
        /// Empty only when both ranges have no extent and no bound is negative. (0, 0, 0, 0) is
        /// empty, while (2, 2, 0, 5) is not.
        /// </summary>
        public bool IsEmpty => (RowFrom >= RowTo && ColumnFrom >= ColumnTo) && !(RowFrom < 0 || RowTo < 0 || ColumnFrom < 0 || ColumnTo < 0);

        internal bool Contains(int columnIndex, int rowIdx)
        {
            return columnIndex >= ColumnFrom && columnIndex < ColumnTo && rowIdx >= RowFrom && rowIdx < RowTo;
        }
    }
}
