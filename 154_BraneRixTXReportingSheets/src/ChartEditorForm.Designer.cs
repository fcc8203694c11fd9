namespace BraneRix.TXReportingSheets
{
    partial class ChartEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
        private System.Windows.Forms.TextBox _valueUnitTExtBox;
        private System.Windows.Forms.Label _valueUnitLabel;
        private System.Windows.Forms.Label _explodedPointLabel;
        private System.Windows.Forms.ComboBox _explodedPointComboBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
