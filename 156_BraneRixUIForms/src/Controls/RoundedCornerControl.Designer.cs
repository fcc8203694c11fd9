namespace BraneRix.UI.Forms.Controls
{
    partial class RoundedCornerControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RoundedCornerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RoundedCornerControl";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RoundedCornerControl_Paint);
            this.Resize += new System.EventHandler(this.RoundedCornerControl_Resize);
            this.ResumeLayout(false);
        }
    }
}
