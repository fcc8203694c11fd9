namespace BraneRix.TXReportingSheets
{
    partial class LineChartEditorForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LineChartEditorForm));
            this._signalGroupBomboBox = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._drawBorder = new System.Windows.Forms.CheckBox();
            this._showTimeGrid = new System.Windows.Forms.CheckBox();
            this._showTimeAxis = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._signalColorButton = new BraneRix.UI.Forms.Controls.ColorButton();
            this.label3 = new System.Windows.Forms.Label();
            this._showValueTitle = new System.Windows.Forms.CheckBox();
            this._showValueGrid = new System.Windows.Forms.CheckBox();
            this._showValueAxis = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._autoScaleCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this._selectPeriodCombo = new BraneRix.UI.Forms.Controls.SelectPeriodCombo();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._valueAxisHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._valueAxisLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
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
            this.groupBox1.Controls.Add(this._signalGroupBomboBox);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._drawBorder);
            this.groupBox2.Controls.Add(this._showTimeGrid);
            this.groupBox2.Controls.Add(this._showTimeAxis);
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _drawBorder
            // 
            resources.ApplyResources(this._drawBorder, "_drawBorder");
            this._drawBorder.Name = "_drawBorder";
            this._drawBorder.UseVisualStyleBackColor = true;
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
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._signalColorButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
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
            // _showValueTitle
            // 
            resources.ApplyResources(this._showValueTitle, "_showValueTitle");
            this._showValueTitle.Name = "_showValueTitle";
            this._showValueTitle.UseVisualStyleBackColor = true;
            // 
            // _showValueGrid
            // 
            resources.ApplyResources(this._showValueGrid, "_showValueGrid");
            this._showValueGrid.Name = "_showValueGrid";
            this._showValueGrid.UseVisualStyleBackColor = true;
            // 
            // _showValueAxis
            // 
            resources.ApplyResources(this._showValueAxis, "_showValueAxis");
            this._showValueAxis.Name = "_showValueAxis";
            this._showValueAxis.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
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
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this._selectPeriodCombo);
            this.groupBox3.Controls.Add(this._autoScaleCheckBox);
            this.groupBox3.Controls.Add(this.tableLayoutPanel2);
            this.groupBox3.Controls.Add(this._showValueGrid);
            this.groupBox3.Controls.Add(this._showValueTitle);
            this.groupBox3.Controls.Add(this._showValueAxis);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _selectPeriodCombo
            // 
            this._selectPeriodCombo.BackColor = System.Drawing.SystemColors.Control;
            this._selectPeriodCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._selectPeriodCombo.FormattingEnabled = true;
            resources.ApplyResources(this._selectPeriodCombo, "_selectPeriodCombo");
            this._selectPeriodCombo.Name = "_selectPeriodCombo";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this._valueAxisHighTextBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._valueAxisLowTextBox, 1, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _valueAxisHighTextBox
            // 
            resources.ApplyResources(this._valueAxisHighTextBox, "_valueAxisHighTextBox");
            this._valueAxisHighTextBox.Name = "_valueAxisHighTextBox";
            this._valueAxisHighTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this._valueAxisHighTextBox.TextChanged += new System.EventHandler(this._valueAxisHighTextBox_TextChanged);
            this._valueAxisHighTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._valueAxisHighTextBox_Validating);
            // 
            // _valueAxisLowTextBox
            // 
            resources.ApplyResources(this._valueAxisLowTextBox, "_valueAxisLowTextBox");
            this._valueAxisLowTextBox.Name = "_valueAxisLowTextBox";
            this._valueAxisLowTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
            this._valueAxisLowTextBox.TextChanged += new System.EventHandler(this._valueAxisLowTextBox_TextChanged);
            this._valueAxisLowTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._valueAxisLowTextBox_Validating);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._cancelButton);
            this.flowLayoutPanel2.Controls.Add(this._okButton);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // LineChartEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LineChartEditorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox _signalGroupBomboBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private UI.Forms.Controls.NumericTextBox _valueAxisHighTextBox;
        private System.Windows.Forms.Label label5;
        private UI.Forms.Controls.NumericTextBox _valueAxisLowTextBox;
        private System.Windows.Forms.Label label4;
        private UI.Forms.Controls.ColorButton _signalColorButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox _autoScaleCheckBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.CheckBox _showValueAxis;
        private System.Windows.Forms.CheckBox _showTimeGrid;
        private System.Windows.Forms.CheckBox _showTimeAxis;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.CheckBox _showValueTitle;
        private System.Windows.Forms.CheckBox _drawBorder;
        private System.Windows.Forms.CheckBox _showValueGrid;
        private System.Windows.Forms.Label label1;
        private UI.Forms.Controls.SelectPeriodCombo _selectPeriodCombo;
    }
}
