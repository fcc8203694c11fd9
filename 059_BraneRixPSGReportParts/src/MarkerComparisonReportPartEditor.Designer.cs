namespace BraneRix.PSGReportParts
{
    partial class MarkerComparisonReportPartEditor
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
            this._showDetailsCheckBox = new System.Windows.Forms.CheckBox();
            this._showWarningCheckBox = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._wanringLabel = new System.Windows.Forms.Label();
            this._warningThresholdTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._percentageLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _showDetailsCheckBox
            // 
            this._showDetailsCheckBox.AutoSize = true;
            this._showDetailsCheckBox.Location = new System.Drawing.Point(14, 85);
            this._showDetailsCheckBox.Name = "_showDetailsCheckBox";
            this._showDetailsCheckBox.Size = new System.Drawing.Size(176, 17);
            this._showDetailsCheckBox.TabIndex = 0;
            this._showDetailsCheckBox.Text = "Show more detailed comparison";
            this._showDetailsCheckBox.UseVisualStyleBackColor = true;
            this._showDetailsCheckBox.CheckedChanged += new System.EventHandler(this._showWarningCheckBox_CheckedChanged);
            // 
            // _showWarningCheckBox
            // 
            this._showWarningCheckBox.AutoSize = true;
            this._showWarningCheckBox.Location = new System.Drawing.Point(14, 13);
            this._showWarningCheckBox.Name = "_showWarningCheckBox";
            this._showWarningCheckBox.Size = new System.Drawing.Size(262, 17);
            this._showWarningCheckBox.TabIndex = 1;
            this._showWarningCheckBox.Text = "Show warning when percentage difference is high";
            this._showWarningCheckBox.UseVisualStyleBackColor = true;
            this._showWarningCheckBox.CheckedChanged += new System.EventHandler(this._showWarningCheckBox_CheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._wanringLabel);
            this.flowLayoutPanel1.Controls.Add(this._warningThresholdTextBox);
            this.flowLayoutPanel1.Controls.Add(this._percentageLabel);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(32, 36);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(498, 27);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // _wanringLabel
            // 
            this._wanringLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._wanringLabel.AutoSize = true;
            this._wanringLabel.Location = new System.Drawing.Point(3, 6);
            this._wanringLabel.Name = "_wanringLabel";
            this._wanringLabel.Size = new System.Drawing.Size(96, 13);
            this._wanringLabel.TabIndex = 0;
            this._wanringLabel.Text = "Warning threshold:";
            // 
            // _warningThresholdTextBox
            // 
            this._warningThresholdTextBox.Location = new System.Drawing.Point(105, 3);
            this._warningThresholdTextBox.Name = "_warningThresholdTextBox";
            this._warningThresholdTextBox.Size = new System.Drawing.Size(41, 20);
            this._warningThresholdTextBox.TabIndex = 1;
            this._warningThresholdTextBox.TextChanged += new System.EventHandler(this._warningThresholdTextBox_TextChanged);
            // 
            // _percentageLabel
            // 
            this._percentageLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._percentageLabel.AutoSize = true;
            this._percentageLabel.Location = new System.Drawing.Point(149, 6);
            this._percentageLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this._percentageLabel.Name = "_percentageLabel";
            this._percentageLabel.Size = new System.Drawing.Size(15, 13);
            this._percentageLabel.TabIndex = 0;
            this._percentageLabel.Text = "%";
            // 
            // MarkerComparisonReportPartEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._showWarningCheckBox);
            this.Controls.Add(this._showDetailsCheckBox);
            this.Name = "MarkerComparisonReportPartEditor";
            this.Size = new System.Drawing.Size(533, 112);
            this.Load += new System.EventHandler(this.PlaceHolderEditor_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _showDetailsCheckBox;
        private System.Windows.Forms.CheckBox _showWarningCheckBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label _wanringLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _warningThresholdTextBox;
        private System.Windows.Forms.Label _percentageLabel;
    }
}
