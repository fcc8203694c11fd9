using BraneRix.UI.Forms;

namespace BraneRix.UI.Forms.Settings
{
    partial class ManageDataLocationsDialog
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
            this.SuspendLayout();
            // 
            // ManageDataLocationsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 487);
            this.Name = "ManageDataLocationsDialog";
            this.Text = "ManageDataLocationsDialog";
            this.Load += new System.EventHandler(this.ManageDataLocationsDialog_Load);
            this.ResumeLayout(false);

        }
    }
}
