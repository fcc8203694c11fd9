/*
 * Dialog for editing a SpectrogramChartData: axis, Y-label, border and content-label flags, a
 * color map chosen by label from ColorMap.PeriodogramMaps, and a period. Saved values are copied
 * into the controls on Load and copied back only when the caller invokes Apply. Apply must
 * therefore follow the form's Load, which creates the SelectPeriod it reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;

namespace BraneRix.TXReportingSheets
{
    internal class SpectogramEditorForm : Form
    {
        private IWorkspace _workspace;
        private SpectrogramChartData _data;
        /// <summary>
        /// Created in FillInSavedValues, so it stays null until the form has loaded.
        /// </summary>
        SelectPeriod _selectedPeriod;

        public SpectogramEditorForm(SpectrogramChartData data)
        {
            _data = data;
            InitializeComponent();

            // The combo holds map labels as strings and is filled here, before Load, so
            // FillInSavedValues can select the saved label.
            foreach (var map in ColorMap.PeriodogramMaps)
            {
                _coloeShemeCombo.Items.Add(map.Label);
            }
        }

        public void Apply()
        {
            // The period is stored as the text of the active item's Named value, or as an empty
            // string when no item or name is set.
            _data.SelectedPeriod = _selectedPeriod.ActiveItem != null && _selectedPeriod.ActiveItem.Named != null ? _selectedPeriod.ActiveItem.Named.ToString() : string.Empty;
            _data.ShowXAxis = _showTimeAxis.Checked;
            _data.ShowYAxis = _showValueAxis.Checked;
            _data.ShowYLabel = _showYLabel.Checked;
            _data.DrawBorder = _drawBorder.Checked;
            _data.DrawContentLabel = _showContentLabelCheckBox.Checked;

            // With no selection, the stored color map label is left unchanged.
            if (_coloeShemeCombo.SelectedItem != null)
            {
                _data.ColorMapLabel = _coloeShemeCombo.SelectedItem.ToString();
            }
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        #region Event Handling

        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            FillInSavedValues();
        }

        #endregion

        private void FillInSavedValues()
        {
            _showTimeAxis.Checked = _data.ShowXAxis;
            _showValueAxis.Checked = _data.ShowYAxis;
            _showYLabel.Checked = _data.ShowYLabel;
            _drawBorder.Checked = _data.DrawBorder;
            _showContentLabelCheckBox.Checked = _data.DrawContentLabel;

            // Labels are compared exactly; a saved label that matches no map leaves the combo
            // without a selection.
            foreach (var map in ColorMap.PeriodogramMaps)
            {
                if (map.Label == _data.ColorMapLabel)
                {
                    _coloeShemeCombo.SelectedItem = map.Label;
                    break;
                }
            }

            // The SelectPeriod built from the saved text is handed to the combo and kept in
            // _selectedPeriod, the same object Apply later reads.
            _selectedPeriod = new SelectPeriod(_data.SelectedPeriod);
            _selectPeriodCombo.Initialize(_selectedPeriod);
        }

        #region Dispose And InitializeComponent

        private IContainer components;
        private ErrorProvider _errorProvider;
        private Button _okButton;
        private Button _cancelButton;
        private FlowLayoutPanel flowLayoutPanel1;
        private CheckBox _showTimeGrid;
        private CheckBox _showTimeAxis;
        private CheckBox _showValueAxis;
        private CheckBox _showYLabel;
        private CheckBox _drawBorder;
        private CheckBox _showValueAxisGrid;
        private Label _colorSchemeLabel;
        private ComboBox _coloeShemeCombo;
        private CheckBox _showContentLabelCheckBox;
        private BraneRix.UI.Forms.Controls.SelectPeriodCombo _selectPeriodCombo;
        private Label label1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpectogramEditorForm));
            this._errorProvider = new ErrorProvider(this.components);
            this._cancelButton = new Button();
            this._okButton = new Button();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this._showTimeGrid = new CheckBox();
            this._showTimeAxis = new CheckBox();
            this._showValueAxis = new CheckBox();
            this._showYLabel = new CheckBox();
            this._drawBorder = new CheckBox();
            this._showValueAxisGrid = new CheckBox();
            this._coloeShemeCombo = new ComboBox();
            this._colorSchemeLabel = new Label();
            this._showContentLabelCheckBox = new CheckBox();
            this.label1 = new Label();
            this._selectPeriodCombo = new BraneRix.UI.Forms.Controls.SelectPeriodCombo();
            ((ISupportInitialize)(this._errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _showTimeGrid
            // 
            resources.ApplyResources(this._showTimeGrid, "_showTimeGrid");
            this._showTimeGrid.Name = "_showTimeGrid";
            this._showTimeGrid.UseVisualStyleBackColor = true;
            // 
            // _showTimeAxis
            // 
            resources.ApplyResources(this._showTimeAxis, "_showTimeAxis");
            this._showTimeAxis.Name = "_showTimeAxis";
            this._showTimeAxis.UseVisualStyleBackColor = true;
            // 
            // _showValueAxis
            // 
            resources.ApplyResources(this._showValueAxis, "_showValueAxis");
            this._showValueAxis.Name = "_showValueAxis";
            this._showValueAxis.UseVisualStyleBackColor = true;
            // 
            // _showYLabel
            // 
            resources.ApplyResources(this._showYLabel, "_showYLabel");
            this._showYLabel.Name = "_showYLabel";
            this._showYLabel.UseVisualStyleBackColor = true;
            // 
            // _drawBorder
            // 
            resources.ApplyResources(this._drawBorder, "_drawBorder");
            this._drawBorder.Name = "_drawBorder";
            this._drawBorder.UseVisualStyleBackColor = true;
            // 
            // _showValueAxisGrid
            // 
            resources.ApplyResources(this._showValueAxisGrid, "_showValueAxisGrid");
            this._showValueAxisGrid.Name = "_showValueAxisGrid";
            this._showValueAxisGrid.UseVisualStyleBackColor = true;
            // 
            // _coloeShemeCombo
            // 
            this._coloeShemeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this._coloeShemeCombo.FormattingEnabled = true;
            resources.ApplyResources(this._coloeShemeCombo, "_coloeShemeCombo");
            this._coloeShemeCombo.Name = "_coloeShemeCombo";
            // 
            // _colorSchemeLabel
            // 
            resources.ApplyResources(this._colorSchemeLabel, "_colorSchemeLabel");
            this._colorSchemeLabel.Name = "_colorSchemeLabel";
            // 
            // _showContentLabelCheckBox
            // 
            resources.ApplyResources(this._showContentLabelCheckBox, "_showContentLabelCheckBox");
            this._showContentLabelCheckBox.Name = "_showContentLabelCheckBox";
            this._showContentLabelCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _selectPeriodCombo
            // 
            this._selectPeriodCombo.BackColor = SystemColors.Control;
            this._selectPeriodCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this._selectPeriodCombo.FormattingEnabled = true;
            resources.ApplyResources(this._selectPeriodCombo, "_selectPeriodCombo");
            this._selectPeriodCombo.Name = "_selectPeriodCombo";
            // 
            // SpectogramEditorForm
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._selectPeriodCombo);
            this.Controls.Add(this._colorSchemeLabel);
            this.Controls.Add(this._coloeShemeCombo);
            this.Controls.Add(this._drawBorder);
            this.Controls.Add(this._showValueAxisGrid);
            this.Controls.Add(this._showTimeGrid);
            this.Controls.Add(this._showContentLabelCheckBox);
            this.Controls.Add(this._showYLabel);
            this.Controls.Add(this._showTimeAxis);
            this.Controls.Add(this._showValueAxis);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpectogramEditorForm";
            this.Load += new EventHandler(this.SignalOverviewSubReportEditor_Load);
            ((ISupportInitialize)(this._errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
