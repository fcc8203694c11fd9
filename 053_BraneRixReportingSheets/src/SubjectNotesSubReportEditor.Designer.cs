namespace BraneRix.ReportingSheets
{
    partial class SubjectNotesSubReportEditor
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
            this._showIntepretationNotesCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _showIntepretationNotesCheckBox
            // 
            this._showIntepretationNotesCheckBox.AutoSize = true;
            this._showIntepretationNotesCheckBox.Location = new System.Drawing.Point(20, 22);
            this._showIntepretationNotesCheckBox.Name = "_showIntepretationNotesCheckBox";
            this._showIntepretationNotesCheckBox.Size = new System.Drawing.Size(143, 17);
            this._showIntepretationNotesCheckBox.TabIndex = 0;
            this._showIntepretationNotesCheckBox.Text = "Show intepretation notes";
            this._showIntepretationNotesCheckBox.UseVisualStyleBackColor = true;
            this._showIntepretationNotesCheckBox.CheckedChanged += new System.EventHandler(this._showIntepretationNotesCheckBox_CheckedChanged);
            // 
            // SubjectNotesSubReportEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._showIntepretationNotesCheckBox);
            this.Name = "SubjectNotesSubReportEditor";
            this.Size = new System.Drawing.Size(533, 64);
            this.Load += new System.EventHandler(this.PlaceHolderEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _showIntepretationNotesCheckBox;
    }
}
