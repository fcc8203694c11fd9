namespace BraneRix.UI.Forms.Controls
{
    partial class DeviceStatusCtrl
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
            this._deviceNameLbl = new System.Windows.Forms.Label();
            this._statusImage = new System.Windows.Forms.PictureBox();
            this._messageLbl = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._statusImage)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _deviceNameLbl
            // 
            this._deviceNameLbl.AutoSize = true;
            this._deviceNameLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._deviceNameLbl.Location = new System.Drawing.Point(25, 0);
            this._deviceNameLbl.Name = "_deviceNameLbl";
            this._deviceNameLbl.Size = new System.Drawing.Size(111, 20);
            this._deviceNameLbl.TabIndex = 0;
            this._deviceNameLbl.Text = "[Device Name]";
            // 
            // _statusImage
            // 
            this._statusImage.InitialImage = global::Lorvitor.CommonImages.Images.Spinner;
            this._statusImage.Location = new System.Drawing.Point(3, 3);
            this._statusImage.Name = "_statusImage";
            this._statusImage.Size = new System.Drawing.Size(16, 16);
            this._statusImage.TabIndex = 1;
            this._statusImage.TabStop = false;
            // 
            // _messageLbl
            // 
            this._messageLbl.AutoSize = true;
            this._messageLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._messageLbl.Location = new System.Drawing.Point(142, 3);
            this._messageLbl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._messageLbl.Name = "_messageLbl";
            this._messageLbl.Size = new System.Drawing.Size(111, 16);
            this._messageLbl.TabIndex = 2;
            this._messageLbl.Text = "[status message]";
            this._messageLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._statusImage);
            this.flowLayoutPanel1.Controls.Add(this._deviceNameLbl);
            this.flowLayoutPanel1.Controls.Add(this._messageLbl);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(360, 30);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // DeviceStatusCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "DeviceStatusCtrl";
            this.Size = new System.Drawing.Size(360, 30);
            ((System.ComponentModel.ISupportInitialize)(this._statusImage)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _deviceNameLbl;
        private System.Windows.Forms.PictureBox _statusImage;
        private System.Windows.Forms.Label _messageLbl;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
