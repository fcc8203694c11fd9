namespace BraneRix.Devices.AlsaVia.Common
{
    partial class DeviceEntryControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceEntryControl));
            this._devicePictureBox = new System.Windows.Forms.PictureBox();
            this._deviceNameLabel = new System.Windows.Forms.Label();
            this._deviceDescriptionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _devicePictureBox
            // 
            resources.ApplyResources(this._devicePictureBox, "_devicePictureBox");
            this._devicePictureBox.Name = "_devicePictureBox";
            this._devicePictureBox.TabStop = false;
            // 
            // _deviceNameLabel
            // 
            resources.ApplyResources(this._deviceNameLabel, "_deviceNameLabel");
            this._deviceNameLabel.Name = "_deviceNameLabel";
            // 
            // _deviceDescriptionLabel
            // 
            resources.ApplyResources(this._deviceDescriptionLabel, "_deviceDescriptionLabel");
            this._deviceDescriptionLabel.Name = "_deviceDescriptionLabel";
            // 
            // DeviceEntryControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._deviceDescriptionLabel);
            this.Controls.Add(this._deviceNameLabel);
            this.Controls.Add(this._devicePictureBox);
            this.Name = "DeviceEntryControl";
            ((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox _devicePictureBox;
        private System.Windows.Forms.Label _deviceNameLabel;
        private System.Windows.Forms.Label _deviceDescriptionLabel;
    }
}
