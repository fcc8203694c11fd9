namespace BraneRix.PelmeRel {
    using Lorvitor.ComponentModel.UI;
    using Lorvitor.ComponentModel.Cloud;
    
    public partial class LoadingProgressBarPanel : System.Windows.Forms.UserControl, IProgressPanel {
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Label _infoLabel;
        
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._infoLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _infoLabel
            // 
            this._infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._infoLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._infoLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._infoLabel.Location = new System.Drawing.Point(49, 0);
            this._infoLabel.Name = "_infoLabel";
            this._infoLabel.Size = new System.Drawing.Size(493, 286);
            this._infoLabel.TabIndex = 2;
            this._infoLabel.Text = "Waiting for authentication and preparing download...";
            this._infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoadingProgressBarPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(_infoLabel);
            this.Name = "LoadingProgressBarPanel";
            this.Size = new System.Drawing.Size(591, 309);
            this.ResumeLayout(false);
        }

        #endregion

        void IProgressPanel.BringToFront() {
            BringToFront();
        }

    }
    
}
