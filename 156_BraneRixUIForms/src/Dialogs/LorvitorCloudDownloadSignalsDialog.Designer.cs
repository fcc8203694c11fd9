namespace BraneRix.UI.Forms.Dialogs
{
    partial class LorvitorCloudDownloadSignalsDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel _progressBarPanel;
        private System.Windows.Forms.Button _closeButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _progressBarPanel = new System.Windows.Forms.Panel();
            _closeButton = new System.Windows.Forms.Button();
            MainPanel.SuspendLayout();
            SuspendLayout();
            // 
            // TitleLabel
            // 
            TitleLabel.Size = new System.Drawing.Size(178, 20);
            TitleLabel.Text = "Downloading Recording";
            // 
            // MainPanel
            // 
            MainPanel.Controls.Add(_progressBarPanel);
            MainPanel.Size = new System.Drawing.Size(456, 60);
            // 
            // _progressBarPanel
            // 
            _progressBarPanel.Location = new System.Drawing.Point(9, 6);
            _progressBarPanel.Name = "_progressBarPanel";
            _progressBarPanel.Size = new System.Drawing.Size(438, 49);
            _progressBarPanel.TabIndex = 0;
            // 
            // _closeButton
            // 
            _closeButton.BackColor = System.Drawing.Color.FromArgb(65, 155, 205);
            _closeButton.Enabled = false;
            _closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _closeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _closeButton.ForeColor = System.Drawing.Color.White;
            _closeButton.Location = new System.Drawing.Point(419, 4);
            _closeButton.Name = "_closeButton";
            _closeButton.Size = new System.Drawing.Size(31, 20);
            _closeButton.TabIndex = 3;
            _closeButton.Text = "X";
            _closeButton.UseVisualStyleBackColor = false;
            _closeButton.Visible = false;
            _closeButton.Click += _closeButton_Click;
            // 
            // LorvitorCloudDownloadSignalsDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(456, 88);
            Controls.Add(_closeButton);
            ForeColor = System.Drawing.SystemColors.Control;
            Name = "LorvitorCloudDownloadSignalsDialog";
            Text = "LorvitorCloudDownloadSignalsDialog";
            Controls.SetChildIndex(MainPanel, 0);
            Controls.SetChildIndex(_closeButton, 0);
            MainPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
