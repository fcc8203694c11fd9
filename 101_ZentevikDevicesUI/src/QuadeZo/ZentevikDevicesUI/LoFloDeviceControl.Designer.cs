namespace QuadeZo.ZentevikDevicesUI
{
    public partial class LoFloDeviceControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.loFloDeviceSettingsControl = new global::QuadeZo.ZentevikDevicesUI.LoFloDeviceSettingsControl();
            this.SuspendLayout();
            // 
            // loFloDeviceSettingsControl
            // 
            this.loFloDeviceSettingsControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.loFloDeviceSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loFloDeviceSettingsControl.Location = new System.Drawing.Point(0, 0);
            this.loFloDeviceSettingsControl.Name = "loFloDeviceSettingsControl";
            this.loFloDeviceSettingsControl.Size = new System.Drawing.Size(313, 61);
            this.loFloDeviceSettingsControl.TabIndex = 0;
            // 
            // LoFloDeviceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.loFloDeviceSettingsControl);
            this.Name = "LoFloDeviceControl";
            this.Size = new System.Drawing.Size(313, 61);
            this.ResumeLayout(false);
        }

        #endregion

        private LoFloDeviceSettingsControl loFloDeviceSettingsControl;
    }
}
