namespace BraneRix.UI.Forms.Controls.ConnectionTypes
{
    partial class EEGMontageConnectionControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EEGMontageConnectionControl));
            this._recordingMontageLabel = new System.Windows.Forms.Label();
            this._montageComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _recordingMontageLabel
            // 
            resources.ApplyResources(this._recordingMontageLabel, "_recordingMontageLabel");
            this._recordingMontageLabel.Name = "_recordingMontageLabel";
            // 
            // _montageComboBox
            // 
            this._montageComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._montageComboBox, "_montageComboBox");
            this._montageComboBox.Name = "_montageComboBox";
            this._montageComboBox.SelectedIndexChanged += new System.EventHandler(this._montageComboBox_SelectedIndexChanged);
            // 
            // EEGMontageConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._montageComboBox);
            this.Controls.Add(this._recordingMontageLabel);
            this.Name = "EEGMontageConnectionControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _recordingMontageLabel;
        private System.Windows.Forms.ComboBox _montageComboBox;
    }
}
