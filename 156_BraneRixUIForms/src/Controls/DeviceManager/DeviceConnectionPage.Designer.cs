namespace BraneRix.UI.Forms.Controls.DeviceManager
{
    partial class DeviceConnectionPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _deviceLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label _deviceDescriptionLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel _connectionControlPanel;
        private System.Windows.Forms.Label _infoLabel;
        private System.Windows.Forms.TableLayoutPanel _infoTableLayoutPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceConnectionPage));
            this._deviceLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._deviceDescriptionLabel = new System.Windows.Forms.Label();
            this._connectionControlPanel = new System.Windows.Forms.Panel();
            this._infoLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._infoTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._deviceLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._infoTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _deviceLayoutPanel
            // 
            resources.ApplyResources(this._deviceLayoutPanel, "_deviceLayoutPanel");
            this._deviceLayoutPanel.Controls.Add(this._deviceDescriptionLabel, 0, 0);
            this._deviceLayoutPanel.Controls.Add(this._connectionControlPanel, 0, 1);
            this._deviceLayoutPanel.Name = "_deviceLayoutPanel";
            // 
            // _deviceDescriptionLabel
            // 
            resources.ApplyResources(this._deviceDescriptionLabel, "_deviceDescriptionLabel");
            this._deviceDescriptionLabel.Name = "_deviceDescriptionLabel";
            // 
            // _connectionControlPanel
            // 
            resources.ApplyResources(this._connectionControlPanel, "_connectionControlPanel");
            this._connectionControlPanel.Name = "_connectionControlPanel";
            // 
            // _infoLabel
            // 
            resources.ApplyResources(this._infoLabel, "_infoLabel");
            this._infoLabel.Name = "_infoLabel";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _infoTableLayoutPanel
            // 
            resources.ApplyResources(this._infoTableLayoutPanel, "_infoTableLayoutPanel");
            this._infoTableLayoutPanel.Controls.Add(this._infoLabel, 0, 0);
            this._infoTableLayoutPanel.Name = "_infoTableLayoutPanel";
            // 
            // DeviceConnectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._infoTableLayoutPanel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._deviceLayoutPanel);
            this.Name = "DeviceConnectionPage";
            this._deviceLayoutPanel.ResumeLayout(false);
            this._deviceLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._infoTableLayoutPanel.ResumeLayout(false);
            this._infoTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
