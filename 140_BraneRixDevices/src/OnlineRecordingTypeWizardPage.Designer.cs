namespace BraneRix.Devices
{
    partial class OnlineRecordingTypeWizardPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Label _errorProviderPlaceholder;
        private System.Windows.Forms.ToolTip _infoToolTip;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;

        private System.Windows.Forms.Panel _roomPanel;
        private System.Windows.Forms.ComboBox _roomCombobox;
        private System.Windows.Forms.Label _roomLabel;
        private System.Windows.Forms.Panel _recordingTypePanel;
        private System.Windows.Forms.ComboBox _recordingTypeComboBox;
        private System.Windows.Forms.PictureBox _recodingTypeInfoPictureBox;
        private System.Windows.Forms.Label _recordingTypeLabel;
        private System.Windows.Forms.Panel _devicesParentPanel;
        private System.Windows.Forms.Panel _devicesPanel;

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineRecordingTypeWizardPage));
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._errorProviderPlaceholder = new System.Windows.Forms.Label();
            this._infoToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._devicesPanel = new System.Windows.Forms.Panel();
            this._recordingTypePanel = new System.Windows.Forms.Panel();
            this._recordingTypeLabel = new System.Windows.Forms.Label();
            this._recodingTypeInfoPictureBox = new System.Windows.Forms.PictureBox();
            this._recordingTypeComboBox = new System.Windows.Forms.ComboBox();
            this._roomPanel = new System.Windows.Forms.Panel();
            this._roomLabel = new System.Windows.Forms.Label();
            this._roomCombobox = new System.Windows.Forms.ComboBox();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._devicesParentPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._recordingTypePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._recodingTypeInfoPictureBox)).BeginInit();
            this._roomPanel.SuspendLayout();
            this._tableLayoutPanel.SuspendLayout();
            this._devicesParentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _errorProviderPlaceholder
            // 
            resources.ApplyResources(this._errorProviderPlaceholder, "_errorProviderPlaceholder");
            this._errorProviderPlaceholder.Name = "_errorProviderPlaceholder";
            // 
            // _devicesPanel
            // 
            resources.ApplyResources(this._devicesPanel, "_devicesPanel");
            this._devicesPanel.Name = "_devicesPanel";
            // 
            // _recordingTypePanel
            // 
            resources.ApplyResources(this._recordingTypePanel, "_recordingTypePanel");
            this._recordingTypePanel.Controls.Add(this._recordingTypeComboBox);
            this._recordingTypePanel.Controls.Add(this._recodingTypeInfoPictureBox);
            this._recordingTypePanel.Controls.Add(this._recordingTypeLabel);
            this._recordingTypePanel.Name = "_recordingTypePanel";
            // 
            // _recordingTypeLabel
            // 
            resources.ApplyResources(this._recordingTypeLabel, "_recordingTypeLabel");
            this._recordingTypeLabel.Name = "_recordingTypeLabel";
            // 
            // _recodingTypeInfoPictureBox
            // 
            this._recodingTypeInfoPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this._recodingTypeInfoPictureBox, "_recodingTypeInfoPictureBox");
            this._recodingTypeInfoPictureBox.Name = "_recodingTypeInfoPictureBox";
            this._recodingTypeInfoPictureBox.TabStop = false;
            // 
            // _recordingTypeComboBox
            // 
            this._recordingTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._recordingTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._recordingTypeComboBox, "_recordingTypeComboBox");
            this._recordingTypeComboBox.Name = "_recordingTypeComboBox";
            this._recordingTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._recordingTypeComboBox_SelectedIndexChanged);
            // 
            // _roomPanel
            // 
            resources.ApplyResources(this._roomPanel, "_roomPanel");
            this._roomPanel.Controls.Add(this._roomCombobox);
            this._roomPanel.Controls.Add(this._roomLabel);
            this._roomPanel.Name = "_roomPanel";
            // 
            // _roomLabel
            // 
            resources.ApplyResources(this._roomLabel, "_roomLabel");
            this._roomLabel.Name = "_roomLabel";
            // 
            // _roomCombobox
            // 
            this._roomCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._roomCombobox.FormattingEnabled = true;
            resources.ApplyResources(this._roomCombobox, "_roomCombobox");
            this._roomCombobox.Name = "_roomCombobox";
            this._roomCombobox.SelectedIndexChanged += new System.EventHandler(this._roomCombobox_SelectedIndexChanged);
            // 
            // _tableLayoutPanel
            // 
            resources.ApplyResources(this._tableLayoutPanel, "_tableLayoutPanel");
            this._tableLayoutPanel.Controls.Add(this._roomPanel, 0, 0);
            this._tableLayoutPanel.Controls.Add(this._recordingTypePanel, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._devicesParentPanel, 0, 2);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            // 
            // _devicesParentPanel
            // 
            resources.ApplyResources(this._devicesParentPanel, "_devicesParentPanel");
            this._devicesParentPanel.Controls.Add(this._devicesPanel);
            this._devicesParentPanel.Name = "_devicesParentPanel";
            // 
            // OnlineRecordingTypeWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._tableLayoutPanel);
            this.Controls.Add(this._errorProviderPlaceholder);
            this.Name = "OnlineRecordingTypeWizardPage";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._recordingTypePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._recodingTypeInfoPictureBox)).EndInit();
            this._roomPanel.ResumeLayout(false);
            this._tableLayoutPanel.ResumeLayout(false);
            this._devicesParentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
