using BraneRix.CommonStrings;
namespace BraneRix.Devices.ResMedDevicesUI
{
    partial class ResMedEasyCareDeviceConfiguration
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.CheckBox _useCustomPreferencesCheckBox;
        private System.Windows.Forms.TextBox _customPreferencesTextBox;
        private System.Windows.Forms.Button _browseButton;        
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
            this._useCustomPreferencesCheckBox = new System.Windows.Forms.CheckBox();
            this._customPreferencesTextBox = new System.Windows.Forms.TextBox();
            this._browseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _useCustomPreferencesCheckBox
            // 
            this._useCustomPreferencesCheckBox.AutoSize = true;
            this._useCustomPreferencesCheckBox.Location = new System.Drawing.Point(16, 18);
            this._useCustomPreferencesCheckBox.Name = "_useCustomPreferencesCheckBox";
            this._useCustomPreferencesCheckBox.Size = new System.Drawing.Size(184, 17);
            this._useCustomPreferencesCheckBox.TabIndex = 0;
            this._useCustomPreferencesCheckBox.Text = "Use custom preferences location:";
            this._useCustomPreferencesCheckBox.UseVisualStyleBackColor = true;
            this._useCustomPreferencesCheckBox.CheckedChanged += new System.EventHandler(this._useCustomPreferencesCheckBox_CheckedChanged);
            // 
            // _customPreferencesTextBox
            // 
            this._customPreferencesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._customPreferencesTextBox.Enabled = false;
            this._customPreferencesTextBox.Location = new System.Drawing.Point(33, 41);
            this._customPreferencesTextBox.Name = "_customPreferencesTextBox";
            this._customPreferencesTextBox.Size = new System.Drawing.Size(387, 20);
            this._customPreferencesTextBox.TabIndex = 1;
            this._customPreferencesTextBox.TextChanged += new System.EventHandler(this._customPreferencesTextBox_TextChanged);
            // 
            // _browseButton
            // 
            this._browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browseButton.Enabled = false;
            this._browseButton.Location = new System.Drawing.Point(426, 39);
            this._browseButton.Name = "_browseButton";
            this._browseButton.Size = new System.Drawing.Size(36, 23);
            this._browseButton.TabIndex = 2;
            this._browseButton.Text = "...";
            this._browseButton.UseVisualStyleBackColor = true;
            this._browseButton.Click += new System.EventHandler(this._browseButton_Click);
            // 
            // ResMedEasyCareDeviceConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._browseButton);
            this.Controls.Add(this._customPreferencesTextBox);
            this.Controls.Add(this._useCustomPreferencesCheckBox);
            this.Name = "ResMedEasyCareDeviceConfiguration";
            this.Size = new System.Drawing.Size(483, 295);
            this.Load += new System.EventHandler(this.ConfigurationWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
