namespace BraneRix.LogViewer
{
    partial class LogEntryDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogEntryDialog));
            this._okButton = new System.Windows.Forms.Button();
            this._timeLabel = new System.Windows.Forms.Label();
            this._messageLabel = new System.Windows.Forms.Label();
            this._timeTextbox = new System.Windows.Forms.TextBox();
            this._categoryTextbox = new System.Windows.Forms.TextBox();
            this._userTextbox = new System.Windows.Forms.TextBox();
            this._categoryLabel = new System.Windows.Forms.Label();
            this._levelTextbox = new System.Windows.Forms.TextBox();
            this._levelLabel = new System.Windows.Forms.Label();
            this._messageTextbox = new System.Windows.Forms.TextBox();
            this._userLabel = new System.Windows.Forms.Label();
            this._dataTextbox = new System.Windows.Forms.TextBox();
            this._dataLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            this._okButton.CausesValidation = false;
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _timeLabel
            // 
            resources.ApplyResources(this._timeLabel, "_timeLabel");
            this._timeLabel.Name = "_timeLabel";
            // 
            // _messageLabel
            // 
            resources.ApplyResources(this._messageLabel, "_messageLabel");
            this._messageLabel.Name = "_messageLabel";
            // 
            // _timeTextbox
            // 
            resources.ApplyResources(this._timeTextbox, "_timeTextbox");
            this._timeTextbox.BackColor = System.Drawing.Color.White;
            this._timeTextbox.Name = "_timeTextbox";
            // 
            // _categoryTextbox
            // 
            resources.ApplyResources(this._categoryTextbox, "_categoryTextbox");
            this._categoryTextbox.BackColor = System.Drawing.Color.White;
            this._categoryTextbox.Name = "_categoryTextbox";
            // 
            // _userTextbox
            // 
            resources.ApplyResources(this._userTextbox, "_userTextbox");
            this._userTextbox.BackColor = System.Drawing.Color.White;
            this._userTextbox.Name = "_userTextbox";
            // 
            // _categoryLabel
            // 
            resources.ApplyResources(this._categoryLabel, "_categoryLabel");
            this._categoryLabel.Name = "_categoryLabel";
            // 
            // _levelTextbox
            // 
            resources.ApplyResources(this._levelTextbox, "_levelTextbox");
            this._levelTextbox.BackColor = System.Drawing.Color.White;
            this._levelTextbox.Name = "_levelTextbox";
            // 
            // _levelLabel
            // 
            resources.ApplyResources(this._levelLabel, "_levelLabel");
            this._levelLabel.Name = "_levelLabel";
            // 
            // _messageTextbox
            // 
            resources.ApplyResources(this._messageTextbox, "_messageTextbox");
            this._messageTextbox.BackColor = System.Drawing.Color.White;
            this._messageTextbox.Name = "_messageTextbox";
            // 
            // _userLabel
            // 
            resources.ApplyResources(this._userLabel, "_userLabel");
            this._userLabel.Name = "_userLabel";
            // 
            // _dataTextbox
            // 
            resources.ApplyResources(this._dataTextbox, "_dataTextbox");
            this._dataTextbox.BackColor = System.Drawing.Color.White;
            this._dataTextbox.Name = "_dataTextbox";
            // 
            // _dataLabel
            // 
            resources.ApplyResources(this._dataLabel, "_dataLabel");
            this._dataLabel.Name = "_dataLabel";
            // 
            // LogEntryDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._okButton;
            this.Controls.Add(this._dataTextbox);
            this.Controls.Add(this._dataLabel);
            this.Controls.Add(this._messageTextbox);
            this.Controls.Add(this._userLabel);
            this.Controls.Add(this._levelTextbox);
            this.Controls.Add(this._levelLabel);
            this.Controls.Add(this._userTextbox);
            this.Controls.Add(this._categoryLabel);
            this.Controls.Add(this._categoryTextbox);
            this.Controls.Add(this._timeTextbox);
            this.Controls.Add(this._messageLabel);
            this.Controls.Add(this._timeLabel);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogEntryDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LogEntryDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Label _timeLabel;
        private System.Windows.Forms.Label _messageLabel;
        private System.Windows.Forms.TextBox _timeTextbox;
        private System.Windows.Forms.TextBox _categoryTextbox;
        private System.Windows.Forms.TextBox _userTextbox;
        private System.Windows.Forms.Label _categoryLabel;
        private System.Windows.Forms.TextBox _levelTextbox;
        private System.Windows.Forms.Label _levelLabel;
        private System.Windows.Forms.TextBox _messageTextbox;
        private System.Windows.Forms.Label _userLabel;
        private System.Windows.Forms.TextBox _dataTextbox;
        private System.Windows.Forms.Label _dataLabel;
    }
}
