namespace BraneRix.UI.Forms.Controls.DeviceManager
{
    partial class DevicesForTypeControl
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
            this.tlpDevices = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // tlpDevices
            // 
            this.tlpDevices.AutoSize = true;
            this.tlpDevices.ColumnCount = 4;
            this.tlpDevices.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpDevices.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpDevices.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpDevices.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpDevices.Location = new System.Drawing.Point(0, 0);
            this.tlpDevices.Name = "tlpDevices";
            this.tlpDevices.RowCount = 1;
            this.tlpDevices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDevices.Size = new System.Drawing.Size(353, 100);
            this.tlpDevices.TabIndex = 0;
            // 
            // DevicesForTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tlpDevices);
            this.DoubleBuffered = true;
            this.Name = "DevicesForTypeControl";
            this.Size = new System.Drawing.Size(543, 145);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpDevices;
    }
}
