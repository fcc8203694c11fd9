namespace BraneRix.UI.BatchProcessing
{
    partial class SelectRecordingsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._selectRecordingsControl = new BraneRix.UI.Forms.Controls.SelectRecordingControl();
            this.SuspendLayout();
            // 
            // _selectRecordingsControl
            // 
            this._selectRecordingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._selectRecordingsControl.DoubleClickLoadsRecording = true;
            this._selectRecordingsControl.Location = new System.Drawing.Point(0, 0);
            this._selectRecordingsControl.Name = "_selectRecordingsControl";
            this._selectRecordingsControl.Size = new System.Drawing.Size(782, 500);
            this._selectRecordingsControl.TabIndex = 0;
            // 
            // SelectRecordingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._selectRecordingsControl);
            this.Name = "SelectRecordingsControl";
            this.Size = new System.Drawing.Size(782, 500);
            this.ResumeLayout(false);
        }

        private BraneRix.UI.Forms.Controls.SelectRecordingControl _selectRecordingsControl;
    }
}
