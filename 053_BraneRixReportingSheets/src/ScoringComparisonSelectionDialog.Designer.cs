namespace BraneRix.ReportingSheets
{
    partial class ScoringComparisonSelectionDialog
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
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._subjectScoringLabel = new System.Windows.Forms.Label();
            this._subjectScoringComboBox = new System.Windows.Forms.ComboBox();
            this._referenceScoringComboBox = new System.Windows.Forms.ComboBox();
            this._referenceScoringLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 154);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(308, 27);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // _cancelButton
            // 
            this._cancelButton.AutoSize = true;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(233, 3);
            this._cancelButton.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 0;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            this._okButton.AutoSize = true;
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Enabled = false;
            this._okButton.Location = new System.Drawing.Point(152, 3);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 1;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _subjectScoringLabel
            // 
            this._subjectScoringLabel.AutoSize = true;
            this._subjectScoringLabel.Location = new System.Drawing.Point(13, 13);
            this._subjectScoringLabel.Name = "_subjectScoringLabel";
            this._subjectScoringLabel.Size = new System.Drawing.Size(118, 13);
            this._subjectScoringLabel.TabIndex = 1;
            this._subjectScoringLabel.Text = "Select Subject Scoring:";
            // 
            // _subjectScoringComboBox
            // 
            this._subjectScoringComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._subjectScoringComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._subjectScoringComboBox.FormattingEnabled = true;
            this._subjectScoringComboBox.Location = new System.Drawing.Point(12, 29);
            this._subjectScoringComboBox.Name = "_subjectScoringComboBox";
            this._subjectScoringComboBox.Size = new System.Drawing.Size(307, 21);
            this._subjectScoringComboBox.TabIndex = 2;
            this._subjectScoringComboBox.SelectedIndexChanged += new System.EventHandler(this._subjectScoringComboBox_SelectedIndexChanged);
            // 
            // _referenceScoringComboBox
            // 
            this._referenceScoringComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._referenceScoringComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._referenceScoringComboBox.FormattingEnabled = true;
            this._referenceScoringComboBox.Location = new System.Drawing.Point(12, 83);
            this._referenceScoringComboBox.Name = "_referenceScoringComboBox";
            this._referenceScoringComboBox.Size = new System.Drawing.Size(307, 21);
            this._referenceScoringComboBox.TabIndex = 4;
            this._referenceScoringComboBox.SelectedIndexChanged += new System.EventHandler(this._subjectScoringComboBox_SelectedIndexChanged);
            // 
            // _referenceScoringLabel
            // 
            this._referenceScoringLabel.AutoSize = true;
            this._referenceScoringLabel.Location = new System.Drawing.Point(13, 67);
            this._referenceScoringLabel.Name = "_referenceScoringLabel";
            this._referenceScoringLabel.Size = new System.Drawing.Size(132, 13);
            this._referenceScoringLabel.TabIndex = 3;
            this._referenceScoringLabel.Text = "Select Reference Scoring:";
            // 
            // ScoringComparisonSelectionDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(332, 193);
            this.Controls.Add(this._referenceScoringComboBox);
            this.Controls.Add(this._referenceScoringLabel);
            this.Controls.Add(this._subjectScoringComboBox);
            this.Controls.Add(this._subjectScoringLabel);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScoringComparisonSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Scorings to Compare";
            this.Load += new System.EventHandler(this.ScoringComparisonSelectionDialog_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Label _subjectScoringLabel;
        private System.Windows.Forms.ComboBox _subjectScoringComboBox;
        private System.Windows.Forms.ComboBox _referenceScoringComboBox;
        private System.Windows.Forms.Label _referenceScoringLabel;
    }
}
