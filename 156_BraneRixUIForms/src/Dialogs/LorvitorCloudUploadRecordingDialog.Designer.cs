namespace BraneRix.UI.Forms.Dialogs
{
    partial class LorvitorCloudUploadRecordingDialog
    {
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._uploadLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._exitButton = new System.Windows.Forms.Button();
            this._retryButton = new System.Windows.Forms.Button();
            this._progressPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._uploadLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._progressPanel, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(478, 189);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _uploadLabel
            // 
            this._uploadLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._uploadLabel.AutoSize = true;
            this._uploadLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._uploadLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._uploadLabel.Location = new System.Drawing.Point(3, 0);
            this._uploadLabel.Name = "_uploadLabel";
            this._uploadLabel.Size = new System.Drawing.Size(472, 42);
            this._uploadLabel.TabIndex = 0;
            this._uploadLabel.Text = "Upload Recording";
            this._uploadLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Controls.Add(this._exitButton, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this._retryButton, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 129);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(472, 36);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // _exitButton
            // 
            this._exitButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._exitButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._exitButton.Enabled = false;
            this._exitButton.Location = new System.Drawing.Point(364, 5);
            this._exitButton.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(98, 26);
            this._exitButton.TabIndex = 0;
            this._exitButton.Text = "Exit";
            this._exitButton.UseVisualStyleBackColor = true;
            this._exitButton.Click += new System.EventHandler(this._exitButton_Click);
            // 
            // _retryButton
            // 
            this._retryButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._retryButton.Location = new System.Drawing.Point(239, 3);
            this._retryButton.Name = "_retryButton";
            this._retryButton.Size = new System.Drawing.Size(112, 30);
            this._retryButton.TabIndex = 1;
            this._retryButton.Text = "Retry";
            this._retryButton.UseVisualStyleBackColor = true;
            this._retryButton.Visible = false;
            this._retryButton.Click += new System.EventHandler(this._retryButton_Click);
            // 
            // _progressPanel
            // 
            this._progressPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._progressPanel.Location = new System.Drawing.Point(10, 45);
            this._progressPanel.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this._progressPanel.Name = "_progressPanel";
            this._progressPanel.Size = new System.Drawing.Size(458, 78);
            this._progressPanel.TabIndex = 2;
            // 
            // LorvitorCloudUploadRecordingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 189);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LorvitorCloudUploadRecordingDialog";
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _uploadLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button _exitButton;
        private System.Windows.Forms.Panel _progressPanel;
        private System.Windows.Forms.Button _retryButton;
    }
}
