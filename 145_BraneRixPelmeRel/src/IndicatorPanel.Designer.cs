namespace BraneRix.PelmeRel
{
    partial class IndicatorPanel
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
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._signalQualityButton = new BraneRix.UI.Forms.Controls.LorvitorButton();
            this._singleBodySourceButton = new BraneRix.UI.Forms.Controls.LorvitorButton();
            this._updateTimer = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this._signalQualityButton);
            this.flowLayoutPanel1.Controls.Add(this._singleBodySourceButton);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(160, 84);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // _signalQualityButton
            // 
            this._signalQualityButton.BorderColor = System.Drawing.Color.Silver;
            this._signalQualityButton.BorderWidth = 1F;
            this._signalQualityButton.ClickBackColor = System.Drawing.Color.Empty;
            this._signalQualityButton.ClickBorderColor = System.Drawing.Color.Empty;
            this._signalQualityButton.ClickForeColor = System.Drawing.Color.Empty;
            this._signalQualityButton.CornerRadius = 4;
            this._signalQualityButton.HoverBackColor = System.Drawing.Color.Empty;
            this._signalQualityButton.HoverBorderColor = System.Drawing.Color.Empty;
            this._signalQualityButton.HoverForeColor = System.Drawing.Color.Empty;
            this._signalQualityButton.ImageHeight = 0;
            this._signalQualityButton.ImageTextPadding = 7;
            this._signalQualityButton.ImageWidth = 0;
            this._signalQualityButton.Location = new System.Drawing.Point(0, 0);
            this._signalQualityButton.Margin = new System.Windows.Forms.Padding(0);
            this._signalQualityButton.Name = "_signalQualityButton";
            this._signalQualityButton.Padding = new System.Windows.Forms.Padding(6);
            this._signalQualityButton.Size = new System.Drawing.Size(160, 34);
            this._signalQualityButton.TabIndex = 0;
            this._signalQualityButton.Text = "Single Body";
            this._signalQualityButton.UseVisualStyleBackColor = true;
            // 
            // _singleBodySourceButton
            // 
            this._singleBodySourceButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._singleBodySourceButton.BorderColor = System.Drawing.Color.Silver;
            this._singleBodySourceButton.BorderWidth = 1F;
            this._singleBodySourceButton.ClickBackColor = System.Drawing.Color.Empty;
            this._singleBodySourceButton.ClickBorderColor = System.Drawing.Color.Empty;
            this._singleBodySourceButton.ClickForeColor = System.Drawing.Color.Empty;
            this._singleBodySourceButton.CornerRadius = 4;
            this._singleBodySourceButton.HoverBackColor = System.Drawing.Color.Empty;
            this._singleBodySourceButton.HoverBorderColor = System.Drawing.Color.Empty;
            this._singleBodySourceButton.HoverForeColor = System.Drawing.Color.Empty;
            this._singleBodySourceButton.ImageHeight = 0;
            this._singleBodySourceButton.ImageTextPadding = 7;
            this._singleBodySourceButton.ImageWidth = 0;
            this._singleBodySourceButton.Location = new System.Drawing.Point(0, 50);
            this._singleBodySourceButton.Margin = new System.Windows.Forms.Padding(0, 16, 0, 0);
            this._singleBodySourceButton.Name = "_singleBodySourceButton";
            this._singleBodySourceButton.Padding = new System.Windows.Forms.Padding(6);
            this._singleBodySourceButton.Size = new System.Drawing.Size(160, 34);
            this._singleBodySourceButton.TabIndex = 0;
            this._singleBodySourceButton.Text = "Signal Body Source";
            this._singleBodySourceButton.UseVisualStyleBackColor = true;
            // 
            // _updateTimer
            // 
            this._updateTimer.Tick += new System.EventHandler(this.OnUpdateTimerTick);
            // 
            // IndicatorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "IndicatorPanel";
            this.Size = new System.Drawing.Size(163, 87);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private BraneRix.UI.Forms.Controls.LorvitorButton _signalQualityButton;
        private BraneRix.UI.Forms.Controls.LorvitorButton _singleBodySourceButton;
        private System.Windows.Forms.Timer _updateTimer;
    }
}
