// Written from its callers: the signal grid's view, DataSpreadSheet, came with no part. Only the members DataSheet calls, on
// the twin MarkerGridSheetControl's pattern: a toolbar (new column of each ColumnType through the controller, remove,
// properties, export) over the virtual Grid (chosen: a new grid's epochs are the sheet's scoring epochs), whose rows are the model's epochs and whose columns follow the model's
// ColumnAdded/ColumnRemoved; a row click moves the workspace's time when the sheet is time-synced.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.DataSpreadSheet.Conditions;
using BraneRix.DataSpreadSheet.Resources;
using BraneRix.UI.Forms.GridControl;

namespace BraneRix.DataSpreadSheet
{
    public class DataSpreadSheet : UserControl
    {
        private readonly SignalGridController _controller;
        private readonly Grid _grid = new Grid { Dock = DockStyle.Fill, BackColor = Color.White };
        private readonly ToolStrip _toolStrip = new ToolStrip();
        private readonly ToolStripButton _removeButton, _propertiesButton, _exportButton, _conditionsButton;
        private IWorkspace _workspace;
        private DataSheet _sheet;
        private bool _isTimeSynced;
        private readonly Dictionary<IColumn, ConditionBase[]> _conditions = new Dictionary<IColumn, ConditionBase[]>();

        public DataSpreadSheet(SignalGridController controller)
        {
            _controller = controller;
            var newColumn = new ToolStripDropDownButton("+");
            foreach (ColumnType type in Enum.GetValues(typeof(ColumnType)))
            {
                var columnType = type;
                newColumn.DropDownItems.Add(type.ToString(), null, (s, e) => _controller.CreateColumn(columnType));
            }
            _removeButton = new ToolStripButton("-", null, (s, e) => _controller.RemoveActiveColumn());
            _propertiesButton = new ToolStripButton("...", null, (s, e) => ShowProperties(_grid.ActiveColumn));
            _exportButton = new ToolStripButton(Strings.ExportGridData, null, (s, e) => _sheet.ShowExportDialog());
            // the conditional formats of a column of numbers (the model's ConditionalFormattingEnabled)
            _conditionsButton = new ToolStripButton(Strings.Condition, null, (s, e) => EditConditions(_controller.Model.ActiveColumn));
            _toolStrip.Items.AddRange(new ToolStripItem[] { newColumn, _removeButton, _propertiesButton, _conditionsButton, _exportButton });
            _grid.MainColumnLabel = Strings.EpochNumber;
            // a cell whose value reaches one of its column's conditions shows the condition's text, else its colour
            _grid.GetCellData += (column, row) => Reached(column, row) is ConditionBase c && c.Text.Length > 0 ? new[] { c.Text } : column.GetFormattedValues(row);
            _grid.GetCellColor += (column, row) => Reached(column, row) is ConditionBase c && c.Text.Length == 0 ? c.Color : (Color?)null;
            _grid.ActiveColumnChanged += (s, e) => _controller.SelectColumn(_grid.ActiveColumn as Column);
            _grid.RemoveColumns += (s, e) => { foreach (var column in e.Columns) _controller.Model.Remove(column as Column); };
            _grid.ShowProperties += (s, e) => ShowProperties(e.Columns[0]);
            _grid.TimeSyncChanged += OnRowClicked;
            _grid.AllowTimeSync = true;
            _grid.TimeSyncOnlyOneRow = true;
            Controls.Add(_grid);
            Controls.Add(_toolStrip);

            var model = _controller.Model;
            foreach (var column in model.Columns)
                _grid.AddColumn(column);
            model.ColumnAdded += (s, e) => { _grid.AddColumn(e.Column); ResetGrid(); };
            model.ColumnRemoved += (s, e) => { _grid.RemoveColumn(e.Column); ResetGrid(); };
            model.ColumnPropertyChanged += (s, e) => InvalidateCache();
            model.ActiveColumnChanged += (s, e) => UpdateControlStatus();
            model.EpochDurationChanged += (s, e) => ResetGrid();
            // the first column that needs epochs asks for their length: the sheet's scoring epoch (none: the column is not added)
            model.RequestEpochDuration += (s, e) => { e.EpochDuration = model.ScoringEpochDuration; e.Cancel = e.EpochDuration <= TimeSpan.Zero; };
            UpdateControlStatus();
        }

        public void Initialize(IWorkspace workspace, DataSheet sheet)
        {
            _workspace = workspace;
            _sheet = sheet;
            _isTimeSynced = sheet.IsTimeSynched;
        }

        /// <summary>Takes the model's row count again and shows the grid from its first row.</summary>
        public void ResetGrid()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ResetGrid));
                return;
            }
            _grid.TopRow = 0;
            _grid.RowCount = _controller.Model.RowCount;
            UpdateControlStatus();
            InvalidateCache();
        }

        public void InvalidateCache()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(InvalidateCache));
                return;
            }
            _grid.InvalidateCache();
            _grid.Invalidate();
        }

        public void OnVisibleChange()
        {
            if (Visible)
                InvalidateCache();
        }

        public void SetIsTimeSynced(bool value)
        {
            _isTimeSynced = value;
        }

        /// <summary>Scrolls the grid to the epoch holding the given time.</summary>
        public void SetSyncTime(DateTime time)
        {
            var model = _controller.Model;
            if (model.EpochDuration > TimeSpan.Zero && time >= model.StartTime)
                _grid.TopRow = (int)((time - model.StartTime).Ticks / model.EpochDuration.Ticks);
        }

        public int GetColumnWidth(Column column)
        {
            foreach (GridColumn col in _grid.Columns)
                if (col.Column == column)
                    return col.Width;
            return 100;
        }

        public void SetColumnWidth(Column column, int width)
        {
            foreach (GridColumn col in _grid.Columns)
                if (col.Column == column)
                    col.Width = width;
        }

        public Image GetThumbnail(Size thumbnailSize)
        {
            using (var image = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (var g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                    _grid.PaintGrid(new PaintEventArgs(g, new Rectangle(Point.Empty, image.Size)));
                }
                return image.GetThumbnailImage(thumbnailSize.Width, thumbnailSize.Height, null, IntPtr.Zero);
            }
        }

        private void ShowProperties(IColumn column)
        {
            if (column != null && _workspace.Dialogs.Show(DialogID.ColumnProperties, column) == DialogResult.OK)
                InvalidateCache();
        }

        private void EditConditions(Column column)
        {
            _conditions.TryGetValue(column, out var conditions);
            using (var dialog = new ConditionalFormattingDialog(conditions ?? new ConditionBase[0]))
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _conditions[column] = dialog.Conditions;
                    InvalidateCache();
                }
        }

        /// <summary>The first of the column's conditions that its value in the row reaches (null: none).</summary>
        private ConditionBase Reached(IColumn column, int row)
        {
            return _conditions.TryGetValue(column, out var conditions) && (column as Column)?.GetRawValue(row) is double value
                ? conditions.FirstOrDefault(c => c.ConditionReached(value)) : null;
        }

        private void OnRowClicked(object sender, GridSelectionArgs e)
        {
            var model = _controller.Model;
            if (_isTimeSynced && _workspace != null)
                _workspace.SetSyncTime(_sheet, model.StartTime + TimeSpan.FromTicks(model.EpochDuration.Ticks * e.StartRow));
        }

        private void UpdateControlStatus()
        {
            var model = _controller.Model;
            _removeButton.Enabled = model.RemoveEnabled;
            _propertiesButton.Enabled = model.PropertiesEnabled;
            _conditionsButton.Enabled = model.ConditionalFormattingEnabled;
            _exportButton.Enabled = model.ExportEnabled;
        }
    }
}
