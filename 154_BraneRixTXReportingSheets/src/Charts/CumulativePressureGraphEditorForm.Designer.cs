namespace BraneRix.TXReportingSheets.Charts
{
	partial class CumulativePressureGraphEditorForm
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
			this._periodLabel = new System.Windows.Forms.Label();
			this._showThresholdCheckBox = new System.Windows.Forms.CheckBox();
			this._thresholdGroupBox = new System.Windows.Forms.GroupBox();
			this._valueTextBox = new System.Windows.Forms.TextBox();
			this._thresholdValueLabel = new System.Windows.Forms.Label();
			this._showGridCheckBox = new System.Windows.Forms.CheckBox();
			this._drawBorderCheckBox = new System.Windows.Forms.CheckBox();
			this._thresholdValueErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._buttonFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._cancelButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this._periodDropdownList = new BraneRix.UI.Forms.Controls.SelectPeriodCombo();
			this._showLegendCheckBox = new System.Windows.Forms.CheckBox();
			this._thresholdGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._thresholdValueErrorProvider)).BeginInit();
			this._buttonFlowLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _periodLabel
			// 
			this._periodLabel.AutoSize = true;
			this._periodLabel.Location = new System.Drawing.Point(12, 9);
			this._periodLabel.Name = "_periodLabel";
			this._periodLabel.Size = new System.Drawing.Size(40, 13);
			this._periodLabel.TabIndex = 0;
			this._periodLabel.Text = "Period:";
			// 
			// _showThresholdCheckBox
			// 
			this._showThresholdCheckBox.AutoSize = true;
			this._showThresholdCheckBox.Location = new System.Drawing.Point(6, 19);
			this._showThresholdCheckBox.Name = "_showThresholdCheckBox";
			this._showThresholdCheckBox.Size = new System.Drawing.Size(103, 17);
			this._showThresholdCheckBox.TabIndex = 2;
			this._showThresholdCheckBox.Text = "Show Threshold";
			this._showThresholdCheckBox.UseVisualStyleBackColor = true;
			this._showThresholdCheckBox.CheckedChanged += new System.EventHandler(this._showThresholdCheckBox_CheckedChanged);
			// 
			// _thresholdGroupBox
			// 
			this._thresholdGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._thresholdGroupBox.Controls.Add(this._valueTextBox);
			this._thresholdGroupBox.Controls.Add(this._thresholdValueLabel);
			this._thresholdGroupBox.Controls.Add(this._showThresholdCheckBox);
			this._thresholdGroupBox.Location = new System.Drawing.Point(15, 57);
			this._thresholdGroupBox.Name = "_thresholdGroupBox";
			this._thresholdGroupBox.Size = new System.Drawing.Size(223, 88);
			this._thresholdGroupBox.TabIndex = 3;
			this._thresholdGroupBox.TabStop = false;
			this._thresholdGroupBox.Text = "Threshold";
			// 
			// _valueTextBox
			// 
			this._valueTextBox.Location = new System.Drawing.Point(9, 59);
			this._valueTextBox.Name = "_valueTextBox";
			this._valueTextBox.Size = new System.Drawing.Size(44, 20);
			this._valueTextBox.TabIndex = 4;
			this._valueTextBox.TextChanged += new System.EventHandler(this._valueTextBox_TextChanged);
			// 
			// _thresholdValueLabel
			// 
			this._thresholdValueLabel.AutoSize = true;
			this._thresholdValueLabel.Location = new System.Drawing.Point(6, 43);
			this._thresholdValueLabel.Name = "_thresholdValueLabel";
			this._thresholdValueLabel.Size = new System.Drawing.Size(54, 13);
			this._thresholdValueLabel.TabIndex = 3;
			this._thresholdValueLabel.Text = "Value [%]:";
			// 
			// _showGridCheckBox
			// 
			this._showGridCheckBox.AutoSize = true;
			this._showGridCheckBox.Location = new System.Drawing.Point(15, 152);
			this._showGridCheckBox.Name = "_showGridCheckBox";
			this._showGridCheckBox.Size = new System.Drawing.Size(75, 17);
			this._showGridCheckBox.TabIndex = 4;
			this._showGridCheckBox.Text = "Show Grid";
			this._showGridCheckBox.UseVisualStyleBackColor = true;
			// 
			// _drawBorderCheckBox
			// 
			this._drawBorderCheckBox.AutoSize = true;
			this._drawBorderCheckBox.Location = new System.Drawing.Point(15, 175);
			this._drawBorderCheckBox.Name = "_drawBorderCheckBox";
			this._drawBorderCheckBox.Size = new System.Drawing.Size(85, 17);
			this._drawBorderCheckBox.TabIndex = 5;
			this._drawBorderCheckBox.Text = "Draw Border";
			this._drawBorderCheckBox.UseVisualStyleBackColor = true;
			// 
			// _thresholdValueErrorProvider
			// 
			this._thresholdValueErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			this._thresholdValueErrorProvider.ContainerControl = this;
			// 
			// _buttonFlowLayoutPanel
			// 
			this._buttonFlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._buttonFlowLayoutPanel.Controls.Add(this._cancelButton);
			this._buttonFlowLayoutPanel.Controls.Add(this._okButton);
			this._buttonFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._buttonFlowLayoutPanel.Location = new System.Drawing.Point(12, 225);
			this._buttonFlowLayoutPanel.Name = "_buttonFlowLayoutPanel";
			this._buttonFlowLayoutPanel.Size = new System.Drawing.Size(226, 31);
			this._buttonFlowLayoutPanel.TabIndex = 6;
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(148, 3);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 0;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
			// 
			// _okButton
			// 
			this._okButton.Location = new System.Drawing.Point(67, 3);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 1;
			this._okButton.Text = "OK";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// _periodDropdownList
			// 
			this._periodDropdownList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._periodDropdownList.FormattingEnabled = true;
			this._periodDropdownList.Location = new System.Drawing.Point(15, 25);
			this._periodDropdownList.Name = "_periodDropdownList";
			this._periodDropdownList.Size = new System.Drawing.Size(220, 21);
			this._periodDropdownList.TabIndex = 7;
			// 
			// _showLegendCheckBox
			// 
			this._showLegendCheckBox.AutoSize = true;
			this._showLegendCheckBox.Location = new System.Drawing.Point(15, 198);
			this._showLegendCheckBox.Name = "_showLegendCheckBox";
			this._showLegendCheckBox.Size = new System.Drawing.Size(92, 17);
			this._showLegendCheckBox.TabIndex = 8;
			this._showLegendCheckBox.Text = "Show Legend";
			this._showLegendCheckBox.UseVisualStyleBackColor = true;
			// 
			// CumulativePressureGraphEditorForm
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(250, 268);
			this.ControlBox = false;
			this.Controls.Add(this._showLegendCheckBox);
			this.Controls.Add(this._periodDropdownList);
			this.Controls.Add(this._buttonFlowLayoutPanel);
			this.Controls.Add(this._drawBorderCheckBox);
			this.Controls.Add(this._showGridCheckBox);
			this.Controls.Add(this._thresholdGroupBox);
			this.Controls.Add(this._periodLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CumulativePressureGraphEditorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Cumulative Pressure Graph Editor";
			this._thresholdGroupBox.ResumeLayout(false);
			this._thresholdGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._thresholdValueErrorProvider)).EndInit();
			this._buttonFlowLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label _periodLabel;
		private System.Windows.Forms.CheckBox _showThresholdCheckBox;
		private System.Windows.Forms.GroupBox _thresholdGroupBox;
		private System.Windows.Forms.TextBox _valueTextBox;
		private System.Windows.Forms.Label _thresholdValueLabel;
		private System.Windows.Forms.CheckBox _showGridCheckBox;
		private System.Windows.Forms.CheckBox _drawBorderCheckBox;
		private System.Windows.Forms.ErrorProvider _thresholdValueErrorProvider;
		private System.Windows.Forms.FlowLayoutPanel _buttonFlowLayoutPanel;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Button _okButton;
		private BraneRix.UI.Forms.Controls.SelectPeriodCombo _periodDropdownList;
		private System.Windows.Forms.CheckBox _showLegendCheckBox;
	}
}
