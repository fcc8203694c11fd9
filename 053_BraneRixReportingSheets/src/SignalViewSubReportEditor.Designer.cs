namespace BraneRix.ReportingSheets
{
    partial class SignalViewSubReportEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalViewSubReportEditor));
            this._signalGroupBomboBox = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._showMinMaxValues = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._signalGroupRadioButton = new System.Windows.Forms.RadioButton();
            this._signalTypeRadioButton = new System.Windows.Forms.RadioButton();
            this._signalTypeComboBox = new System.Windows.Forms.ComboBox();
            this._showOnlyRecordedSignalsCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._signalColorButton = new BraneRix.UI.Forms.Controls.ColorButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._graphHeightTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._valueAxisLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._valueAxisHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this._autoScaleCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._labelActionsFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._deleteLabelButton = new System.Windows.Forms.Button();
            this._labelListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._enableLabelsCheckbox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._editLabelButton = new System.Windows.Forms.Button();
            this._addLabelButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this._labelActionsFlowPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _signalGroupBomboBox
            // 
            this._signalGroupBomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._signalGroupBomboBox.FormattingEnabled = true;
            resources.ApplyResources(this._signalGroupBomboBox, "_signalGroupBomboBox");
            this._signalGroupBomboBox.Name = "_signalGroupBomboBox";
            this._signalGroupBomboBox.SelectedIndexChanged += new System.EventHandler(this._signalGroupBomboBox_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._showMinMaxValues);
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _showMinMaxValues
            // 
            resources.ApplyResources(this._showMinMaxValues, "_showMinMaxValues");
            this._showMinMaxValues.Name = "_showMinMaxValues";
            this._showMinMaxValues.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._signalGroupRadioButton);
            this.flowLayoutPanel1.Controls.Add(this._signalGroupBomboBox);
            this.flowLayoutPanel1.Controls.Add(this._signalTypeRadioButton);
            this.flowLayoutPanel1.Controls.Add(this._signalTypeComboBox);
            this.flowLayoutPanel1.Controls.Add(this._showOnlyRecordedSignalsCheckBox);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _signalGroupRadioButton
            // 
            resources.ApplyResources(this._signalGroupRadioButton, "_signalGroupRadioButton");
            this._signalGroupRadioButton.Name = "_signalGroupRadioButton";
            this._signalGroupRadioButton.TabStop = true;
            this._signalGroupRadioButton.UseVisualStyleBackColor = true;
            this._signalGroupRadioButton.CheckedChanged += new System.EventHandler(this._signalGroupRadioButton_CheckedChanged);
            // 
            // _signalTypeRadioButton
            // 
            resources.ApplyResources(this._signalTypeRadioButton, "_signalTypeRadioButton");
            this._signalTypeRadioButton.Name = "_signalTypeRadioButton";
            this._signalTypeRadioButton.TabStop = true;
            this._signalTypeRadioButton.UseVisualStyleBackColor = true;
            // 
            // _signalTypeComboBox
            // 
            this._signalTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._signalTypeComboBox, "_signalTypeComboBox");
            this._signalTypeComboBox.Name = "_signalTypeComboBox";
            this._signalTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._signalTypeComboBox_SelectedIndexChanged);
            // 
            // _showOnlyRecordedSignalsCheckBox
            // 
            resources.ApplyResources(this._showOnlyRecordedSignalsCheckBox, "_showOnlyRecordedSignalsCheckBox");
            this._showOnlyRecordedSignalsCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
            this._showOnlyRecordedSignalsCheckBox.Name = "_showOnlyRecordedSignalsCheckBox";
            this._showOnlyRecordedSignalsCheckBox.UseVisualStyleBackColor = true;
            this._showOnlyRecordedSignalsCheckBox.CheckedChanged += new System.EventHandler(this._showOnlyRecordedSignalsCheckBox_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._signalColorButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._graphHeightTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _signalColorButton
            // 
            this._signalColorButton.DefaultColor = System.Drawing.Color.Black;
            this._signalColorButton.Image = ((System.Drawing.Image)(resources.GetObject("_signalColorButton.Image")));
            resources.ApplyResources(this._signalColorButton, "_signalColorButton");
            this._signalColorButton.Name = "_signalColorButton";
            this._signalColorButton.SelectedColor = System.Drawing.Color.Black;
            this._signalColorButton.ColorChanged += new System.EventHandler(this._signalColorButton_ColorChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _graphHeightTextBox
            // 
            resources.ApplyResources(this._graphHeightTextBox, "_graphHeightTextBox");
            this._graphHeightTextBox.Name = "_graphHeightTextBox";
            this._graphHeightTextBox.TextChanged += new System.EventHandler(this._graphHeightTextBox_TextChanged);
            this._graphHeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._graphHeightTextBox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _valueAxisLowTextBox
            // 
            resources.ApplyResources(this._valueAxisLowTextBox, "_valueAxisLowTextBox");
            this._valueAxisLowTextBox.Name = "_valueAxisLowTextBox";
            this._valueAxisLowTextBox.TextChanged += new System.EventHandler(this._valueAxisLowTextBox_TextChanged);
            this._valueAxisLowTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._valueAxisLowTextBox_Validating);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _valueAxisHighTextBox
            // 
            resources.ApplyResources(this._valueAxisHighTextBox, "_valueAxisHighTextBox");
            this._valueAxisHighTextBox.Name = "_valueAxisHighTextBox";
            this._valueAxisHighTextBox.TextChanged += new System.EventHandler(this._valueAxisHighTextBox_TextChanged);
            this._valueAxisHighTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._valueAxisHighTextBox_Validating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _autoScaleCheckBox
            // 
            resources.ApplyResources(this._autoScaleCheckBox, "_autoScaleCheckBox");
            this._autoScaleCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
            this._autoScaleCheckBox.Name = "_autoScaleCheckBox";
            this._autoScaleCheckBox.UseVisualStyleBackColor = true;
            this._autoScaleCheckBox.CheckedChanged += new System.EventHandler(this._autoScaleCheckBox_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this._labelActionsFlowPanel);
            this.groupBox3.Controls.Add(this._labelListView);
            this.groupBox3.Controls.Add(this._enableLabelsCheckbox);
            this.groupBox3.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // _labelActionsFlowPanel
            // 
            resources.ApplyResources(this._labelActionsFlowPanel, "_labelActionsFlowPanel");
            this._labelActionsFlowPanel.Controls.Add(this._deleteLabelButton);
            this._labelActionsFlowPanel.Controls.Add(this._editLabelButton);
            this._labelActionsFlowPanel.Controls.Add(this._addLabelButton);
            this._labelActionsFlowPanel.Name = "_labelActionsFlowPanel";
            // 
            // _deleteLabelButton
            // 
            resources.ApplyResources(this._deleteLabelButton, "_deleteLabelButton");
            this._deleteLabelButton.Image = global::BraneRix.ReportingSheets.Properties.Resources.Red_Delete_16_n_p;
            this._deleteLabelButton.Name = "_deleteLabelButton";
            this._deleteLabelButton.UseVisualStyleBackColor = true;
            this._deleteLabelButton.Click += new System.EventHandler(this._deleteLabelButton_Click);
            // 
            // _labelListView
            // 
            resources.ApplyResources(this._labelListView, "_labelListView");
            this._labelListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this._labelListView.FullRowSelect = true;
            this._labelListView.MultiSelect = false;
            this._labelListView.Name = "_labelListView";
            this._labelListView.UseCompatibleStateImageBehavior = false;
            this._labelListView.View = System.Windows.Forms.View.Details;
            this._labelListView.SelectedIndexChanged += new System.EventHandler(this._labelListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // _enableLabelsCheckbox
            // 
            resources.ApplyResources(this._enableLabelsCheckbox, "_enableLabelsCheckbox");
            this._enableLabelsCheckbox.Name = "_enableLabelsCheckbox";
            this._enableLabelsCheckbox.UseVisualStyleBackColor = true;
            this._enableLabelsCheckbox.CheckedChanged += new System.EventHandler(this._enableLabelsCheckbox_CheckedChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this._valueAxisHighTextBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._autoScaleCheckBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._valueAxisLowTextBox, 1, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _editLabelButton
            // 
            resources.ApplyResources(this._editLabelButton, "_editLabelButton");
            this._editLabelButton.Image = global::BraneRix.ReportingSheets.Properties.Resources.Edit_16_n_p;
            this._editLabelButton.Name = "_editLabelButton";
            this._editLabelButton.UseVisualStyleBackColor = true;
            this._editLabelButton.Click += new System.EventHandler(this._editLabelButton_Click);
            // 
            // _addLabelButton
            // 
            this._addLabelButton.Image = global::BraneRix.ReportingSheets.Properties.Resources.Green_Plus_16_n_p;
            resources.ApplyResources(this._addLabelButton, "_addLabelButton");
            this._addLabelButton.Name = "_addLabelButton";
            this._addLabelButton.UseVisualStyleBackColor = true;
            this._addLabelButton.Click += new System.EventHandler(this._addLabelButton_Click);
            // 
            // SignalViewSubReportEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "SignalViewSubReportEditor";
            this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this._labelActionsFlowPanel.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox _signalGroupBomboBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton _signalTypeRadioButton;
        private System.Windows.Forms.RadioButton _signalGroupRadioButton;
        private System.Windows.Forms.ComboBox _signalTypeComboBox;
        private System.Windows.Forms.CheckBox _showOnlyRecordedSignalsCheckBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private UI.Forms.Controls.NumericTextBox _graphHeightTextBox;
        private System.Windows.Forms.Label label1;
        private UI.Forms.Controls.NumericTextBox _valueAxisHighTextBox;
        private System.Windows.Forms.Label label5;
        private UI.Forms.Controls.NumericTextBox _valueAxisLowTextBox;
        private System.Windows.Forms.Label label4;
        private UI.Forms.Controls.ColorButton _signalColorButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox _autoScaleCheckBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.CheckBox _showMinMaxValues;
        private System.Windows.Forms.FlowLayoutPanel _labelActionsFlowPanel;
        private System.Windows.Forms.Button _deleteLabelButton;
        private System.Windows.Forms.ListView _labelListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.CheckBox _enableLabelsCheckbox;
        private System.Windows.Forms.Button _editLabelButton;
        private System.Windows.Forms.Button _addLabelButton;
    }
}
