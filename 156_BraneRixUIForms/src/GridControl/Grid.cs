// Written from its callers: the grid control BraneRix.UI.Forms.GridControl.Grid came with no part (its columns, cache, selection
// and reorder dialog did). Only the members its callers use: a virtual, owner-drawn
// grid whose first column numbers the rows (headed MainColumnLabel) and whose other columns ask GetCellData for their cells
// (one string per sub column, cached per column until InvalidateCache); a header click selects a column (Ctrl adds), a row
// click raises TimeSyncChanged when AllowTimeSync is set, Delete asks RemoveColumns, a header double-click ShowProperties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms.GridControl
{
    /// <summary>
    /// The grid keeps its columns in display order (_columns), the headers clicked into the
    /// selection (_selected), per-column cell text (_cache) and one highlighted row (_selectedRow).
    /// Painting reads all four, and the mouse and key handlers change them.
    /// </summary>
    public class Grid : Control
    {
        private const int DefaultColumnWidth = 100;
        /// <summary>
        /// This is the fixed width of the leading row-number column; every column's x position
        /// starts after it.
        /// </summary>
        private const int NumberColumnWidth = 50;

        private readonly List<GridColumn> _columns = new List<GridColumn>();
        private readonly List<GridColumn> _selected = new List<GridColumn>();
        private readonly GridCache _cache = new GridCache();
        private readonly VScrollBar _scrollBar = new VScrollBar { Dock = DockStyle.Right };
        private IColumn _activeColumn;
        private int _rowCount;
        /// <summary>
        /// -1 means no row is highlighted.
        /// </summary>
        private int _selectedRow = -1;

        public event CellDataHandler GetCellData;
        /// <summary>A cell's own text colour; null: the column's.</summary>
        public event Func<IColumn, int, Color?> GetCellColor;
        public event EventHandler ActiveColumnChanged;
        public event EventHandler<ColumnFormatArgs> ColumnFormatting;
        public event EventHandler<ColumnItemsArgs> RemoveColumns;
        public event EventHandler<ColumnItemsArgs> ShowProperties;
        public event EventHandler<GridSelectionArgs> TimeSyncChanged;

        public Grid()
        {
            // The grid draws everything itself in OnPaint, double-buffered. ResizeRedraw repaints
            // on each resize, and Selectable lets Focus() give it the keyboard so the Delete key
            // reaches OnKeyDown.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            // Scrolling only moves TopRow, so a repaint is all that is needed.
            _scrollBar.ValueChanged += (s, e) => Invalidate();
            Controls.Add(_scrollBar);
        }

        public Font HeaderFont { get; set; } = new Font("Tahoma", 8F, FontStyle.Bold);
        public Font RowFont { get; set; } = new Font("Tahoma", 8F);
        [DefaultValue("")]
        public string MainColumnLabel { get; set; } = string.Empty;
        public bool AllowTimeSync { get; set; }
        public bool TimeSyncOnlyOneRow { get; set; }

        /// <summary>
        /// These return copies, so callers cannot change the grid's own lists.
        /// </summary>
        public GridColumn[] Columns => _columns.ToArray();
        public GridColumn[] SelectedColumns => _selected.ToArray();

        /// <summary>The column last clicked (null when none).</summary>
        public IColumn ActiveColumn
        {
            get => _activeColumn;
            set
            {
                // ActiveColumnChanged is raised only when the value actually changes.
                if (_activeColumn == value) return;
                _activeColumn = value;
                ActiveColumnChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int RowCount
        {
            get => _rowCount;
            set
            {
                // Negative counts become 0. The scroll range is then recomputed so TopRow stays
                // within the rows.
                _rowCount = Math.Max(0, value);
                UpdateScrollBar();
                Invalidate();
            }
        }

        /// <summary>The first row shown.</summary>
        public int TopRow
        {
            get => _scrollBar.Value;
            // The value is clamped to 0..RowCount-1. For example, with 50 rows, 100 becomes 49 and
            // -5 becomes 0.
            set => _scrollBar.Value = Math.Max(_scrollBar.Minimum, Math.Min(value, Math.Max(0, _scrollBar.Maximum)));
        }

        private int HeaderHeight => HeaderFont.Height + 6;
        private int RowHeight => RowFont.Height + 4;
        /// <summary>
        /// This is always at least 1. For example, a 19 px header, 17 px rows and a 200 px tall
        /// client give (200-19)/17 = 10 rows.
        /// </summary>
        private int VisibleRows => Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight);

        public void AddColumn(IColumn column)
        {
            // Each new column is 100 px wide and appended at the right. Parent links it back to
            // this grid.
            var col = new GridColumn(column, DefaultColumnWidth) { Parent = this };
            _columns.Add(col);
            Invalidate();
        }

        public void RemoveColumn(IColumn column)
        {
            _columns.RemoveAll(c => c.Column == column);
            // The active column moves to the first remaining selected column only when the removed
            // column was both selected and active.
            if (_selected.RemoveAll(c => c.Column == column) > 0 && ActiveColumn == column)
                ActiveColumn = _selected.Select(c => c.Column).FirstOrDefault();
            Invalidate();
        }

        /// <summary>Lets the user reorder the columns (GridColumnReorderDialog) and takes the new order on OK.</summary>
        public void ReorderColumns()
        {
            // The dialog works on a copy of the list. The grid's own order changes only on OK.
            using (var dialog = new GridColumnReorderDialog(_columns.ToArray()))
            {
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                var order = dialog.GetNewColumnOrder();
                _columns.Clear();
                _columns.AddRange(order);
            }
            Invalidate();
        }

        /// <summary>Forgets every cell asked so far; the next paint asks GetCellData again.</summary>
        public void InvalidateCache()
        {
            // This only empties the cached rows and requests no repaint, so new data shows on the
            // next paint.
            foreach (var col in _columns) _cache[col].Clear();
        }

        private string[] CellData(GridColumn col, int row)
        {
            // On a hit the cached array is returned; on a miss GetCellData is asked. With no
            // handler, an empty array is cached, so a handler added later is not asked for that
            // cell until InvalidateCache.
            if (_cache.ContainsRow(col, row)) return _cache[col][row];
            var data = GetCellData?.Invoke(col.Column, row) ?? new string[0];
            _cache[col][row] = data;
            return data;
        }

        private void UpdateScrollBar()
        {
            _scrollBar.Minimum = 0;
            // A page click on the bar moves one screenful of rows.
            _scrollBar.LargeChange = VisibleRows;
            _scrollBar.Maximum = Math.Max(0, _rowCount - 1);
            // The value is pulled back so the last page is full. For example, with 100 rows and 10
            // visible, the value is capped at 90.
            if (_scrollBar.Value > Math.Max(0, _rowCount - VisibleRows)) _scrollBar.Value = Math.Max(0, _rowCount - VisibleRows);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBar();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintGrid(e);
        }

        /// <summary>Draws the header and the visible rows into e.Graphics within e.ClipRectangle's width (also used to print).</summary>
        public void PaintGrid(PaintEventArgs e)
        {
            var g = e.Graphics;
            // The width comes from the clip's right edge, so a printing caller that passes a wider
            // clip gets rows drawn across that width.
            int width = e.ClipRectangle.Right;
            g.FillRectangle(new SolidBrush(BackColor), 0, 0, width, Math.Max(ClientSize.Height, e.ClipRectangle.Bottom));
            using (var gridPen = new Pen(Color.LightGray))
            {
                // header
                g.FillRectangle(SystemBrushes.Control, 0, 0, width, HeaderHeight);
                int x = 0;
                DrawCell(g, MainColumnLabel, HeaderFont, Brushes.Black, new Rectangle(x, 0, NumberColumnWidth, HeaderHeight), StringAlignment.Center);
                x += NumberColumnWidth;
                var formats = new Dictionary<GridColumn, ColumnFormatArgs>();
                foreach (var col in _columns)
                {
                    // Each column's colour and alignment go through ColumnFormatting once per
                    // paint. The result is kept in formats and reused for every row.
                    var format = new ColumnFormatArgs(col.TextColor, col.Alignment, col.Column);
                    ColumnFormatting?.Invoke(this, format);
                    formats[col] = format;
                    var header = new Rectangle(x, 0, col.Width, HeaderHeight);
                    if (_selected.Contains(col)) g.FillRectangle(SystemBrushes.Highlight, header);
                    DrawCell(g, col.Column.Label ?? col.Column.Name, HeaderFont, _selected.Contains(col) ? SystemBrushes.HighlightText : Brushes.Black, header, StringAlignment.Center);
                    g.DrawLine(gridPen, x, 0, x, ClientSize.Height);
                    x += col.Width;
                }
                g.DrawLine(gridPen, x, 0, x, ClientSize.Height);

                // rows
                int y = HeaderHeight;
                // Rows are drawn from TopRow until either the rows run out or y passes the bottom
                // of the client or clip area.
                for (int row = TopRow; row < _rowCount && y < Math.Max(ClientSize.Height, e.ClipRectangle.Bottom); row++, y += RowHeight)
                {
                    // The highlight ends at x, the right edge of the last column.
                    if (row == _selectedRow) g.FillRectangle(Brushes.LightSteelBlue, 0, y, x, RowHeight);
                    // Row numbers are shown starting at 1, while row indexes start at 0.
                    DrawCell(g, (row + 1).ToString(), RowFont, Brushes.Gray, new Rectangle(0, y, NumberColumnWidth, RowHeight), StringAlignment.Far);
                    int cx = NumberColumnWidth;
                    foreach (var col in _columns)
                    {
                        var cells = CellData(col, row);
                        // A column is split into as many equal parts as the larger of SubColumns
                        // and the number of strings returned. For example, a 100 px column with
                        // SubColumns 2 and 3 strings gets 3 parts of 33 px, at offsets 0, 33 and
                        // 66.
                        int parts = Math.Max(1, Math.Max(col.SubColumns, cells.Length));
                        int partWidth = col.Width / parts;
                        // A null result from GetCellColor falls back to the formatted column
                        // colour. With several handlers, only the last one's result counts.
                        using (var brush = new SolidBrush(GetCellColor?.Invoke(col.Column, row) ?? formats[col].TextColor))
                            for (int i = 0; i < cells.Length; i++)
                                DrawCell(g, cells[i], RowFont, brush, new Rectangle(cx + i * partWidth, y, partWidth, RowHeight), formats[col].Alignment);
                        cx += col.Width;
                    }
                    g.DrawLine(gridPen, 0, y + RowHeight - 1, x, y + RowHeight - 1);
                }
            }
        }

        private static void DrawCell(Graphics g, string text, Font font, Brush brush, Rectangle bounds, StringAlignment alignment)
        {
            // Text is inset 2 px on each side, kept on one line, and cut with an ellipsis when it
            // is too long.
            using (var format = new StringFormat { Alignment = alignment, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
                g.DrawString(text ?? string.Empty, font, brush, new RectangleF(bounds.X + 2, bounds.Y, bounds.Width - 4, bounds.Height), format);
        }

        /// <summary>
        /// Returns null for the number column or for any x beyond the last column.
        /// </summary>
        private GridColumn ColumnAt(int x)
        {
            int left = NumberColumnWidth;
            foreach (var col in _columns)
            {
                if (x >= left && x < left + col.Width) return col;
                left += col.Width;
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Y < HeaderHeight)
            {
                var col = ColumnAt(e.X);
                // Without Ctrl the selection restarts. A click on the number column or on empty
                // header space therefore clears the selection and sets ActiveColumn to null. With
                // Ctrl, clicking an already selected column leaves it selected.
                if ((ModifierKeys & Keys.Control) == 0) _selected.Clear();
                if (col != null && !_selected.Contains(col)) _selected.Add(col);
                ActiveColumn = col?.Column;
            }
            else
            {
                // For example, with TopRow 20, a 19 px header and 17 px rows, a click at y = 60
                // gives 20 + 41/17 = row 22.
                int row = TopRow + (e.Y - HeaderHeight) / RowHeight;
                // A click below the last row changes nothing and requests no repaint.
                if (row >= _rowCount) return;
                _selectedRow = row;
                if (AllowTimeSync)
                    TimeSyncChanged?.Invoke(this, new GridSelectionArgs(row, row, 0, _columns.Count));
            }
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // The first click of the double-click has already selected the header through
            // OnMouseDown, so this reports the current selection.
            if (e.Y < HeaderHeight && _selected.Count > 0)
                ShowProperties?.Invoke(this, new ColumnItemsArgs(_selected.Select(c => c.Column).ToArray()));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Each wheel notch moves 3 rows, up when Delta is positive, and the TopRow setter
            // clamps the result.
            TopRow -= Math.Sign(e.Delta) * 3;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The grid removes nothing itself; the RemoveColumns handler decides and is expected
            // to call RemoveColumn.
            if (e.KeyCode == Keys.Delete && _selected.Count > 0)
                RemoveColumns?.Invoke(this, new ColumnItemsArgs(_selected.Select(c => c.Column).ToArray()));
        }
    }
}
