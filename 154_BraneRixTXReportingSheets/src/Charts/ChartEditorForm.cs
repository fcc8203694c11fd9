/*
 * Edits a ChartData in a tabbed dialog. The constructor copies names, value definitions and
 * display flags into the grid and controls. Value cells hold FieldCell objects that wrap parameter
 * definitions, which arrive by drag and drop or by activating a parameter in the list. Apply
 * writes everything back into the same ChartData instance. Switching to the appearance or preview
 * tab calls Apply, and the preview tab then renders through DataChart, so the rendered chart
 * reflects the grid as it stands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;

namespace BraneRix.TXReportingSheets.Charts
{
	internal class ChartEditorForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Wraps a value definition so the grid can show a readable name while Apply still reads
		/// back the raw definition string.
		/// </summary>
		private class FieldCell {
			public FieldCell(string definition) {
				Definition = definition;
			}

			public string Definition { get; }

			public override string ToString() {
				// A definition starting with a brace is parsed as a JSON custom parameter and its
				// name is shown. Any exception from parsing falls back to the raw definition, and
				// so does any other text.
				if (Definition.StartsWith("{")) {
					try	{
						return CustomParameter.FromJson(Definition).Name.Value;
					}
					catch { }
				}
				return Definition;
			}
		}

        private Lorvitor.ApplicationModel.IWorkspace _workspace;
		/// <summary>
		/// Apply writes into this instance, which is also what Data returns, so tab switches change
		/// the caller's object before the dialog closes.
		/// </summary>
		private readonly ChartData _data;
		
		private readonly BraneRix.UI.Forms.Controls.ParametersManagementControl _parametersControl;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.DataGridView _dataGridView;
        private System.Windows.Forms.TabControl _tabControl;
        private System.Windows.Forms.TabPage _dataTabPage;
        private System.Windows.Forms.TabPage _apperanceTabPage;
        private System.Windows.Forms.TabPage _previewTabPage;
        private System.Windows.Forms.SplitContainer _splitContainer;
        private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.CheckBox _showLegendsCheckBox;
        private System.Windows.Forms.RadioButton _pieChartRadioButton;
        private System.Windows.Forms.RadioButton _doughnutChartRadioButton;
        private System.Windows.Forms.CheckBox _3dChartCheckBox;
        private System.Windows.Forms.CheckBox _drawBorderCheckBox;
        private System.Windows.Forms.DataVisualization.Charting.Chart _previewChart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _paletteCombo;
        private System.Windows.Forms.CheckBox _showLabels;
        private System.Windows.Forms.CheckBox _drawLabelsOutsideCheckBox;
        private System.Windows.Forms.RadioButton _barChartRadioButton;
        private TextBox _valueUnitTExtBox;
		private Label _valueUnitLabel;
        private Label _explodedPointLabel;
        private ComboBox _explodedPointComboBox;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;

        public ChartEditorForm(ChartData data)
		{
            _data = data;

			InitializeComponent();
            _dataGridView.KeyDown += OnGridKeyDown;
            // One row is added per entry of the longer array. With 3 names and 2 values there are
            // 3 rows, and the third value cell stays empty and editable.
            for (int i = 0; i < Math.Max(_data.Names.Length, _data.Values.Length); i++) {
                _dataGridView.Rows.Add();
            }

            for (int i = 0; i < data.Names.Length; i++) {
                _dataGridView[0, i].Value = data.Names[i];
            }

            for (int i = 0; i < data.Values.Length; i++) {
                // Cells holding a parameter are read-only so typing cannot overwrite the
                // definition; OnGridKeyDown is what unlocks them.
                _dataGridView[1, i].Value = new FieldCell(data.Values[i]);
                _dataGridView[1, i].ReadOnly = true;
            }
            // Each assignment can raise OnChartTypeChanged. The legend checkbox is set from the
            // data afterwards, so its value comes from the data even when the bar chart is
            // selected.
            _pieChartRadioButton.Checked = data.PieChart;
            _doughnutChartRadioButton.Checked = data.DougnutChart;
            _barChartRadioButton.Checked = data.BarChart;
            _3dChartCheckBox.Checked = _data.Chart3D;
            _showLegendsCheckBox.Checked = _data.ShowLegends;
            _drawBorderCheckBox.Checked = _data.ShowBorder;
            _showLabels.Checked = _data.ShowLabels;
            _drawLabelsOutsideCheckBox.Checked = _data.DrawLabelsOutside;
            _valueUnitTExtBox.Text = _data.ValueUnit;

            // The parameter list is built in code and docked into the split container's second
            // panel. It stays uninitialized until the Workspace setter runs.
            _parametersControl = new BraneRix.UI.Forms.Controls.ParametersManagementControl();
			_parametersControl.Dock = DockStyle.Fill;
            _parametersControl.Parent = _splitContainer.Panel2;
            _parametersControl.ListControl.ParameterActivated += OnParameterSelected;

            _paletteCombo.DataSource = Enum.GetValues(typeof(ChartColorPalette));
            // The palette's numeric value is used as a list index. This matches only while the
            // enum values run 0, 1, 2 in the order returned by Enum.GetValues.
            _paletteCombo.SelectedIndex = (int)_data.Palette;

			this._explodedPointComboBox.Items.AddRange(data.Names);
			// IndexOf gives -1 when ExplodedPoint is not among the names, for example the empty
			// default, and that leaves nothing selected.
			this._explodedPointComboBox.SelectedIndex = Array.IndexOf(data.Names, _data.ExplodedPoint);
		}
        /// <summary>
        /// Any key on a selected read-only parameter cell clears it and makes it editable. Editable
        /// cells are cleared only on Delete. Every selected cell is handled.
        /// </summary>
        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            foreach (DataGridViewCell item in _dataGridView.SelectedCells)
            {
                if (item.ReadOnly)
                {
                    item.Value = null;
                    item.ReadOnly = false;
                }
                else
                {
                    // Clear the cell when deletion key is pressed
                    if (e.KeyData == Keys.Delete)
                    {
                        item.Value = null;
                    }
                }
            }
        }

        public ChartData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Rows where both name and value are empty are dropped, including the grid's blank new
        /// row. For example, rows ("A", parameter), ("", empty) and ("B", empty) give names [A, B]
        /// and values [definition, ""].
        /// </summary>
        public void Apply() {
            var names = new List<string>();
            var values = new List<string>();

            for (var i = 0; i < _dataGridView.Rows.Count; i++)
            {
                var value = string.Empty;
                var name = string.Empty;

                // Parameter cells store their definition, while typed cells store their text.
                if (_dataGridView[1, i].Value is FieldCell)
                {
                    value = ((FieldCell)_dataGridView[1, i].Value).Definition;
                }
                else if (_dataGridView[1, i].Value != null)
                {
                    value = _dataGridView[1, i].Value.ToString();
                }

                if (_dataGridView[0, i].Value != null)
                {
                    name = _dataGridView[0, i].Value.ToString();
                }

                if (!string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(value)) {
                    names.Add(name);
                    values.Add(value);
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

            // If parsing fails, chartPalette keeps the enum's default value.
            Enum.TryParse<ChartColorPalette>(_paletteCombo.SelectedValue.ToString(), out var chartPalette);
            _data.Palette = chartPalette;

            // The exploded-point list is refilled from the new names so its choices follow grid
            // edits, and the earlier choice is restored by its text.
            var explodedPoint = _explodedPointComboBox.Text;
            _explodedPointComboBox.Items.Clear();
            _explodedPointComboBox.Items.AddRange(_data.Names);
            _explodedPointComboBox.Text = explodedPoint;
        }
        private void OnParameterSelected(object sender, EventArgs e)
        {
            // Acts only when the first selected cell is in the value column, and it uses only the
            // first selected parameter.
            if (_dataGridView.SelectedCells.Count > 0 && _dataGridView.SelectedCells[0].ColumnIndex == 1)
            {
                var targetCell = _dataGridView.SelectedCells[0];
                var activatedParam = _parametersControl.ListControl.SelectedParameters;
                if (activatedParam.Length > 0)
                {
                    targetCell.Value = new FieldCell(activatedParam[0].Definition);
                    targetCell.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Must be set after construction because it initializes the parameter list. An unloaded
        /// workspace removes the preview tab, so RenderChart is never reached in that case.
        /// </summary>
        public Lorvitor.ApplicationModel.IWorkspace Workspace
        {
            get { return _workspace; }
            set
            {
                _workspace = value;
                if (_workspace != null)
                {
                    _parametersControl.Initialize(_workspace.Application);
                    if (!_workspace.IsLoaded)
                    {
                        _tabControl.TabPages.Remove(_previewTabPage);
                    }
                }
                else {
                    _parametersControl.Initialize(null);
                }
            }
        }

        /// <summary>
        /// Each dragged item tagged with an IParameter is placed into the value cell under the drop
        /// point. Drops outside a cell, or on the name column, are ignored. Several dragged
        /// parameters all target the same cell, so the last one wins.
        /// </summary>
        private void OnGridViewDragDrop(object sender, DragEventArgs e)
        {
            var dddt = typeof(BraneRix.UI.Forms.ListViewX.DragItemData);
            if (e.Data.GetDataPresent(dddt))
            {
                var items = ((BraneRix.UI.Forms.ListViewX.DragItemData)e.Data.GetData(dddt)).DragItems;
                foreach (ListViewItem itm in items)
                {
                    if (itm.Tag is IParameter param)
                    {
                        var point = _dataGridView.PointToClient(new Point(e.X, e.Y));
                        var hit = _dataGridView.HitTest(point.X, point.Y);
                        if (hit.RowIndex < 0 || hit.ColumnIndex < 0)
                        {
                            continue;
                        }
                        var cell = _dataGridView.Rows[_dataGridView.HitTest(point.X, point.Y).RowIndex].Cells[_dataGridView.HitTest(point.X, point.Y).ColumnIndex];
                        if (cell.ColumnIndex == 1)
                        {
                            cell.Value = new FieldCell(param.Definition);
                            cell.ReadOnly = true;
                        }
                    }
                }
            }
        }

        private void OnGridViewDragEnter(object sender, DragEventArgs e)
        {
            // Any drag is accepted as a copy here; the drop handler filters for parameter items.
            e.Effect = DragDropEffects.Copy;
        }

        private void OnTabSelectedIndexChanged(object sender, EventArgs e)
        {
            //Apply settings made so far to the chart's data values
            if (_tabControl.SelectedTab == _apperanceTabPage)
            {
                // Applying on entry keeps the exploded-point choices in step with names just
                // edited in the grid.
                Apply();
            }

            if (_tabControl.SelectedTab == _previewTabPage)
            {
                // Apply must come first so the renderer reads the current grid and settings from
                // _data.
                Apply();
                RenderChart();
            }
        }

        private void RenderChart() {
            // Draws into the preview control using the current workspace and the edited ChartData.
            var generator = new DataChart();
            generator.ReplaceChart(_workspace, _previewChart, _data);
        }

        private void OnChartTypeChanged(object sender, EventArgs e)
        {
            // The bar chart unchecks and disables the legends option and disables outside labels.
            // The outside-labels box keeps its checked state, and Apply still saves it.
            if (_barChartRadioButton.Checked) {
                _showLegendsCheckBox.Checked = false;
                _drawLabelsOutsideCheckBox.Enabled = false;
                _showLegendsCheckBox.Enabled = false;
            }
            else {
                _drawLabelsOutsideCheckBox.Enabled = true;
                _showLegendsCheckBox.Enabled = true;
            }
        }

        /// <summary>
        /// The components container owns the error provider; the other controls belong to the
        /// form's control tree.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartEditorForm));
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._cancelButton = new System.Windows.Forms.Button();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._dataTabPage = new System.Windows.Forms.TabPage();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._apperanceTabPage = new System.Windows.Forms.TabPage();
            this._valueUnitTExtBox = new System.Windows.Forms.TextBox();
            this._valueUnitLabel = new System.Windows.Forms.Label();
            this._explodedPointLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._explodedPointComboBox = new System.Windows.Forms.ComboBox();
            this._paletteCombo = new System.Windows.Forms.ComboBox();
            this._drawLabelsOutsideCheckBox = new System.Windows.Forms.CheckBox();
            this._showLabels = new System.Windows.Forms.CheckBox();
            this._showLegendsCheckBox = new System.Windows.Forms.CheckBox();
            this._pieChartRadioButton = new System.Windows.Forms.RadioButton();
            this._barChartRadioButton = new System.Windows.Forms.RadioButton();
            this._doughnutChartRadioButton = new System.Windows.Forms.RadioButton();
            this._drawBorderCheckBox = new System.Windows.Forms.CheckBox();
            this._3dChartCheckBox = new System.Windows.Forms.CheckBox();
            this._previewTabPage = new System.Windows.Forms.TabPage();
            this._previewChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._okButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this._tabControl.SuspendLayout();
            this._dataTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this._apperanceTabPage.SuspendLayout();
            this._previewTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._previewChart)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowDrop = true;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            resources.ApplyResources(this._dataGridView, "_dataGridView");
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnGridViewDragDrop);
            this._dataGridView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnGridViewDragEnter);
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            // 
            // _tabControl
            // 
            resources.ApplyResources(this._tabControl, "_tabControl");
            this._tabControl.Controls.Add(this._dataTabPage);
            this._tabControl.Controls.Add(this._apperanceTabPage);
            this._tabControl.Controls.Add(this._previewTabPage);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabSelectedIndexChanged);
            // 
            // _dataTabPage
            // 
            this._dataTabPage.Controls.Add(this._splitContainer);
            resources.ApplyResources(this._dataTabPage, "_dataTabPage");
            this._dataTabPage.Name = "_dataTabPage";
            this._dataTabPage.UseVisualStyleBackColor = true;
            // 
            // _splitContainer
            // 
            resources.ApplyResources(this._splitContainer, "_splitContainer");
            this._splitContainer.Name = "_splitContainer";
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._dataGridView);
            // 
            // _apperanceTabPage
            // 
            this._apperanceTabPage.Controls.Add(this.flowLayoutPanel2);
            this._apperanceTabPage.Controls.Add(this._valueUnitTExtBox);
            this._apperanceTabPage.Controls.Add(this._valueUnitLabel);
            this._apperanceTabPage.Controls.Add(this._explodedPointLabel);
            this._apperanceTabPage.Controls.Add(this.label1);
            this._apperanceTabPage.Controls.Add(this._explodedPointComboBox);
            this._apperanceTabPage.Controls.Add(this._paletteCombo);
            this._apperanceTabPage.Controls.Add(this._drawLabelsOutsideCheckBox);
            this._apperanceTabPage.Controls.Add(this._showLabels);
            this._apperanceTabPage.Controls.Add(this._showLegendsCheckBox);
            this._apperanceTabPage.Controls.Add(this._drawBorderCheckBox);
            this._apperanceTabPage.Controls.Add(this._3dChartCheckBox);
            resources.ApplyResources(this._apperanceTabPage, "_apperanceTabPage");
            this._apperanceTabPage.Name = "_apperanceTabPage";
            this._apperanceTabPage.UseVisualStyleBackColor = true;
            // 
            // _valueUnitTExtBox
            // 
            resources.ApplyResources(this._valueUnitTExtBox, "_valueUnitTExtBox");
            this._valueUnitTExtBox.Name = "_valueUnitTExtBox";
            // 
            // _valueUnitLabel
            // 
            resources.ApplyResources(this._valueUnitLabel, "_valueUnitLabel");
            this._valueUnitLabel.Name = "_valueUnitLabel";
            // 
            // _explodedPointLabel
            // 
            resources.ApplyResources(this._explodedPointLabel, "_explodedPointLabel");
            this._explodedPointLabel.Name = "_explodedPointLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _explodedPointComboBox
            // 
            this._explodedPointComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._explodedPointComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._explodedPointComboBox, "_explodedPointComboBox");
            this._explodedPointComboBox.Name = "_explodedPointComboBox";
            // 
            // _paletteCombo
            // 
            this._paletteCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._paletteCombo.FormattingEnabled = true;
            resources.ApplyResources(this._paletteCombo, "_paletteCombo");
            this._paletteCombo.Name = "_paletteCombo";
            // 
            // _drawLabelsOutsideCheckBox
            // 
            resources.ApplyResources(this._drawLabelsOutsideCheckBox, "_drawLabelsOutsideCheckBox");
            this._drawLabelsOutsideCheckBox.Name = "_drawLabelsOutsideCheckBox";
            this._drawLabelsOutsideCheckBox.UseVisualStyleBackColor = true;
            // 
            // _showLabels
            // 
            resources.ApplyResources(this._showLabels, "_showLabels");
            this._showLabels.Name = "_showLabels";
            this._showLabels.UseVisualStyleBackColor = true;
            // 
            // _showLegendsCheckBox
            // 
            resources.ApplyResources(this._showLegendsCheckBox, "_showLegendsCheckBox");
            this._showLegendsCheckBox.Name = "_showLegendsCheckBox";
            this._showLegendsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _pieChartRadioButton
            // 
            resources.ApplyResources(this._pieChartRadioButton, "_pieChartRadioButton");
            this._pieChartRadioButton.Name = "_pieChartRadioButton";
            this._pieChartRadioButton.UseVisualStyleBackColor = true;
            this._pieChartRadioButton.CheckedChanged += new System.EventHandler(this.OnChartTypeChanged);
            // 
            // _barChartRadioButton
            // 
            resources.ApplyResources(this._barChartRadioButton, "_barChartRadioButton");
            this._barChartRadioButton.Name = "_barChartRadioButton";
            this._barChartRadioButton.UseVisualStyleBackColor = true;
            this._barChartRadioButton.CheckedChanged += new System.EventHandler(this.OnChartTypeChanged);
            // 
            // _doughnutChartRadioButton
            // 
            resources.ApplyResources(this._doughnutChartRadioButton, "_doughnutChartRadioButton");
            this._doughnutChartRadioButton.Checked = true;
            this._doughnutChartRadioButton.Name = "_doughnutChartRadioButton";
            this._doughnutChartRadioButton.TabStop = true;
            this._doughnutChartRadioButton.UseVisualStyleBackColor = true;
            this._doughnutChartRadioButton.CheckedChanged += new System.EventHandler(this.OnChartTypeChanged);
            // 
            // _drawBorderCheckBox
            // 
            resources.ApplyResources(this._drawBorderCheckBox, "_drawBorderCheckBox");
            this._drawBorderCheckBox.Name = "_drawBorderCheckBox";
            this._drawBorderCheckBox.UseVisualStyleBackColor = true;
            // 
            // _3dChartCheckBox
            // 
            resources.ApplyResources(this._3dChartCheckBox, "_3dChartCheckBox");
            this._3dChartCheckBox.Name = "_3dChartCheckBox";
            this._3dChartCheckBox.UseVisualStyleBackColor = true;
            // 
            // _previewTabPage
            // 
            this._previewTabPage.Controls.Add(this._previewChart);
            resources.ApplyResources(this._previewTabPage, "_previewTabPage");
            this._previewTabPage.Name = "_previewTabPage";
            this._previewTabPage.UseVisualStyleBackColor = true;
            // 
            // _previewChart
            // 
            resources.ApplyResources(this._previewChart, "_previewChart");
            this._previewChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this._previewChart.Name = "_previewChart";
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this._pieChartRadioButton);
            this.flowLayoutPanel2.Controls.Add(this._doughnutChartRadioButton);
            this.flowLayoutPanel2.Controls.Add(this._barChartRadioButton);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // ChartEditorForm
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this._tabControl.ResumeLayout(false);
            this._dataTabPage.ResumeLayout(false);
            this._splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
            this._splitContainer.ResumeLayout(false);
            this._apperanceTabPage.ResumeLayout(false);
            this._apperanceTabPage.PerformLayout();
            this._previewTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._previewChart)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
