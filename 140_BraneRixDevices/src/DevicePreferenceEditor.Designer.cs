namespace BraneRix.Devices
{
    partial class DevicePreferenceEditor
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DevicePreferenceEditor
            // 
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DevicePreferenceEditor";
            this.Size = new System.Drawing.Size(529, 428);
            this.Load += new System.EventHandler(this.AddDevicePage_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
