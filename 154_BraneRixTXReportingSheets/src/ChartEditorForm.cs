/*
 * Dialog that edits a ChartData: a grid pairs entry names with field definitions, an appearance
 * tab holds chart type and display options, and a preview tab draws the chart. Field definitions
 * reach the value column from the parameters list beside the grid, by activation or drag and drop,
 * and are stored as read-only FieldCell values. Apply copies grid and controls back into the same
 * ChartData instance that Data returns, so Data shows edits only after Apply has run. Workspace
 * gives the parameters list its application and decides whether preview is offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BraneRix.ComponentModel;
using BraneRix.ApplicationModel;
using BraneRix.Statistics;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.ListViewX;

namespace BraneRix.TXReportingSheets
{
    internal partial class ChartEditorForm : Form
    {
        IWorkspace _workspace;
        ChartData _data;
        ParametersManagementControl _parametersControl = null;

        /// <summary>
        /// Grid value wrapping a field definition, so the cell shows a readable name while Apply
        /// still reads the raw definition.
        /// </summary>
        class FieldCell
        {
            private string _definition;

            public FieldCell(string definition)
            {
                _definition = definition;
            }

            public string Definition
            {
                get
                {
                    return _definition;
                }
            }

            /// <summary>
            /// Definitions starting with a brace are parsed as a JSON custom parameter and shown by
            /// its name; if parsing fails, or for any other text, the raw definition is shown.
            /// </summary>
            public override string ToString()
            {
                if(_definition.StartsWith("{"))
                {
                    try
                    {
                        return
                            ParameterLibrary.Models.CustomParameter
                            .FromJson(_definition).Name.Value;
                    }
                    catch { }
                }
                return _definition;
            }
        }

        public ChartEditorForm(ChartData data)
        {
            _data = data;
            InitializeComponent();

            _dataGridView.KeyDown += OnGridKeyDown;

            // One row per entry of the longer array, so with three names and two values the third
            // row gets a name and an empty value cell.
            for (int i = 0;
                i < Math.Max(
                    _data.Names.Length, _data.Values.Length);
                i++)
            {
                _dataGridView.Rows.Add();
            }

            for(int i = 0;
                i < data.Names.Length;
                i++)
            {
                _dataGridView[0, i].Value = data.Names[i];
            }
            for (int i = 0;
                i < data.Values.Length;
                i++)
            {
                _dataGridView[1, i].Value = new FieldCell(data.Values[i]);
                // Read-only marks a cell holding a parameter; OnGridKeyDown clears such a cell and
                // makes it typeable again.
                _dataGridView[1, i].ReadOnly = true;
            }

            // The three radio buttons share one panel, so checking one clears the others; this
            // overrides the designer's default doughnut choice.
            _pieChartRadioButton.Checked = data.PieChart;
            _doughnutChartRadioButton.Checked = data.DougnutChart;
            _barChartRadioButton.Checked = data.BarChart;

            _3dChartCheckBox.Checked = _data.Chart3D;
            _showLegendsCheckBox.Checked = _data.ShowLegends;
            _drawBorderCheckBox.Checked = _data.ShowBorder;
            _showLabels.Checked = _data.ShowLabels;
            _drawLabelsOutsideCheckBox.Checked = _data.DrawLabelsOutside;
            _valueUnitTExtBox.Text = _data.ValueUnit;

            _parametersControl =
                new ParametersManagementControl();
            _parametersControl.Dock = DockStyle.Fill;
            _parametersControl.Parent = _splitContainer.Panel2;
            _parametersControl.ListControl.ParameterActivated
                += OnParameterSelected;

            // The list is filled from the enum in value order, so the stored palette's numeric
            // value serves as its index.
            _paletteCombo.DataSource = Enum.GetValues(typeof(ChartColorPalette));
            _paletteCombo.SelectedIndex = (int)_data.Palette;

            _explodedPointComboBox.Items.AddRange(data.Names);
            // IndexOf gives -1 when ExplodedPoint is empty or not among the names, which leaves
            // nothing selected.
            _explodedPointComboBox.SelectedIndex =
                Array.IndexOf(data.Names, _data.ExplodedPoint);
        }

        /// <summary>
        /// Any key on a read-only parameter cell clears and unlocks it; on an editable cell only
        /// Delete clears the value.
        /// </summary>
        void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            foreach (DataGridViewCell cell in _dataGridView.SelectedCells)
            {
                if (cell.ReadOnly)
                {
                    cell.Value = null;
                    cell.ReadOnly = false;
                }
                else if(e.KeyData == Keys.Delete)
                {
                    cell.Value = null;
                }
            }
        }

        /// <summary>
        /// The instance passed to the constructor, updated in place by Apply.
        /// </summary>
        public ChartData Data
        {
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// Rebuilds Names and Values row by row, keeping them parallel: a row with only a name gets
        /// an empty field, one with only a field gets an empty name, and one with neither is
        /// dropped. Parameter cells give their raw definition, not the displayed name.
        /// </summary>
        public void Apply()
        {
            List<string> names = new List<string>();
            List<string> values = new List<string>();

            for(int i = 0; i < _dataGridView.Rows.Count; i++)
            {
                string field = string.Empty;
                string name = string.Empty;
                if ( _dataGridView[1, i].Value is FieldCell)
                {
                    FieldCell cell =
                        (FieldCell)_dataGridView[1, i].Value;
                    field = cell.Definition;
                }
                else if (_dataGridView[1, i].Value != null)
                {
                    field = _dataGridView[1, i].Value.ToString();
                }

                if (_dataGridView[0, i].Value != null)
                {
                    name = _dataGridView[0, i].Value.ToString();
                }

                if(!string.IsNullOrEmpty(name) ||
                    !string.IsNullOrEmpty(field))
                {
                    names.Add(name);
                    values.Add(field);
                }

            }

            _data.Names = names.ToArray();
            _data.Values = values.ToArray();

            _data.PieChart = _pieChartRadioButton.Checked;
            _data.DougnutChart = _doughnutChartRadioButton.Checked;
            _data.BarChart = _barChartRadioButton.Checked;

            _data.ShowBorder = _drawBorderCheckBox.Checked;
            _data.Chart3D = _3dChartCheckBox.Checked;
            _data.ShowLegends = _showLegendsCheckBox.Checked;
            _data.ShowLabels = _showLabels.Checked;
            _data.DrawLabelsOutside = _drawLabelsOutsideCheckBox.Checked;
            _data.ValueUnit = _valueUnitTExtBox.Text;

            _data.ExplodedPoint = _explodedPointComboBox.Text;

            ChartColorPalette palette;
            // The combo's selected value is the enum member; its name is parsed back, and if
            // parsing fails palette stays at its default, None.
            Enum.TryParse<ChartColorPalette>(
                _paletteCombo.SelectedValue.ToString(), out palette);
            _data.Palette = palette;

            // Refills the exploded-point list from the new names while keeping the chosen text, so
            // names added or renamed in the grid can be picked.
            string exploded = _explodedPointComboBox.Text;

            _explodedPointComboBox.Items.Clear();
            _explodedPointComboBox.Items.AddRange(_data.Names);
            _explodedPointComboBox.Text = exploded;
        }

        /// <summary>
        /// Puts the first selected parameter into the first selected grid cell, only when that cell
        /// is in the value column.
        /// </summary>
        void OnParameterSelected(object sender, EventArgs e)
        {
            if(_dataGridView.SelectedCells.Count > 0 &&
                _dataGridView.SelectedCells[0].ColumnIndex == 1)
            {
                DataGridViewCell cell = _dataGridView.SelectedCells[0];
                IWorkspaceParameter[] parameters =
                    _parametersControl.ListControl.SelectedParameters;
                if(parameters.Length > 0)
                {
                    cell.Value = new FieldCell(
                        parameters[0].Definition);
                    cell.ReadOnly = true;
                }
            }
        }

        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
            // A null workspace still initializes the parameters list, with no application; an
            // unloaded workspace removes the preview tab, which this setter never adds back.
            set
            {
                _workspace = value;

                if(_workspace != null)
                {
                    _parametersControl.Initialize(_workspace.Application);
                    if(!_workspace.IsLoaded)
                    {
                        _tabControl.TabPages.Remove(_previewTabPage);
                    }
                }
                else
                {
                    _parametersControl.Initialize(null);
                }
            }
        }

        /// <summary>
        /// The drop point arrives in screen coordinates and is converted to grid coordinates before
        /// hit testing; drops outside a cell or on the name column are ignored. With several
        /// dragged parameters each overwrites the same cell, so the last one wins.
        /// </summary>
        private void OnGridViewDragDrop(object sender, DragEventArgs e)
        {
            Type cellDragItemListType = typeof(DragItemData);
            if (e.Data.GetDataPresent(cellDragItemListType))
            {
                DragItemData data =
                    (DragItemData)e.Data.GetData(cellDragItemListType);

                foreach (ListViewItem item in data.DragItems)
                {
                    if(item.Tag is IWorkspaceParameter)
                    {
                        IWorkspaceParameter parameter =
                            item.Tag as IWorkspaceParameter;

                        Point dest =
                            _dataGridView.PointToClient(new Point(e.X, e.Y));

                        if(_dataGridView.HitTest(dest.X, dest.Y).RowIndex < 0 ||
                            _dataGridView.HitTest(dest.X, dest.Y).ColumnIndex < 0)
                        {
                            continue;
                        }

                        DataGridViewCell targetCell =
                            _dataGridView.Rows[
                            _dataGridView.HitTest(
                            dest.X, dest.Y).RowIndex].Cells[
                            _dataGridView.HitTest(
                            dest.X, dest.Y).ColumnIndex];

                        if(targetCell.ColumnIndex == 1)
                        {
                            targetCell.Value =
                                new FieldCell(parameter.Definition);
                            targetCell.ReadOnly = true;
                        }
                    }
                }
            }
        }

        private void OnGridViewDragEnter(object sender, DragEventArgs e)
        {
            // Copy is offered for any drag whatever it carries; OnGridViewDragDrop checks the
            // payload.
            e.Effect = DragDropEffects.Copy;
        }

        public DataTable Table
        {
            get
            {
                return _dataGridView.DataSource as DataTable;
            }
        }

        /// <summary>
        /// Opening the appearance tab applies first so the exploded-point list matches the grid;
        /// opening preview applies and then redraws.
        /// </summary>
        private void OnTabSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_tabControl.SelectedTab == _apperanceTabPage)
            {
                Apply();
            }

            if(_tabControl.SelectedTab == _previewTabPage)
            {
                Apply();
                RenderChart();
            }
        }

        void RenderChart()
        {
            // Passes the workspace, the preview chart control and the just-applied data to
            // DataChart.ReplaceChart.
            DataChart chart = new DataChart();
            chart.ReplaceChart(_workspace, _previewChart, _data);
        }

        private void OnChartTypeChanged(object sender, EventArgs e)
        {
            // Bar charts get no legend or outside labels: the legend is unchecked and both boxes
            // disabled; other types re-enable them without restoring the old legend state.
            if (_barChartRadioButton.Checked)
            {
                _showLegendsCheckBox.Checked = false;
                _drawLabelsOutsideCheckBox.Enabled = false;
                _showLegendsCheckBox.Enabled = false;
            }
            else
            {
                _drawLabelsOutsideCheckBox.Enabled = true;
                _showLegendsCheckBox.Enabled = true;
            }
        }
    }
}
