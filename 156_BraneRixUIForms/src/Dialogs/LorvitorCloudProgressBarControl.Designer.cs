namespace BraneRix.UI.Forms.Dialogs
{
    partial class LorvitorCloudProgressBarControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // LorvitorCloudProgressBarControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "LorvitorCloudProgressBarControl";
            Size = new System.Drawing.Size(249, 31);
            ResumeLayout(false);
        }
    }
}
