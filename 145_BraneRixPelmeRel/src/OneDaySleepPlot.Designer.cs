namespace BraneRix.PelmeRel
{
    partial class OneDaySleepPlot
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
			if (disposing && components != null)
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
            this._contentPanel = new BraneRix.PelmeRel.DoubleBufferedPanel();
            this._resultsPanel = new BraneRix.PelmeRel.ParametersPanel();
            this._axisPanel = new BraneRix.PelmeRel.AxisPanel();
            this.SuspendLayout();
            // 
            // _contentPanel
            // 
            this._contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._contentPanel.Location = new System.Drawing.Point(155, 0);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Size = new System.Drawing.Size(284, 251);
            this._contentPanel.TabIndex = 39;
            this._contentPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnContentPanelPaint);
            this._contentPanel.MouseCaptureChanged += new System.EventHandler(this.OnContentCaptureChanged);
            this._contentPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnContentMouseDown);
            this._contentPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnContentMouseMove);
            this._contentPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnContentMouseUp);
            // 
            // _resultsPanel
            // 
            this._resultsPanel.AutoSize = true;
            this._resultsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._resultsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this._resultsPanel.Location = new System.Drawing.Point(439, 0);
            this._resultsPanel.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this._resultsPanel.MaximumSize = new System.Drawing.Size(220, 0);
            this._resultsPanel.MinimumSize = new System.Drawing.Size(220, 150);
            this._resultsPanel.Name = "_resultsPanel";
            this._resultsPanel.Padding = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this._resultsPanel.Size = new System.Drawing.Size(220, 251);
            this._resultsPanel.TabIndex = 41;
            this._resultsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnResultPanelPaint);
            // 
            // _axisPanel
            // 
            this._axisPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this._axisPanel.Location = new System.Drawing.Point(0, 0);
            this._axisPanel.Name = "_axisPanel";
            this._axisPanel.Size = new System.Drawing.Size(155, 251);
            this._axisPanel.TabIndex = 40;
            this._axisPanel.Views = null;
            this._axisPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.AxisPanelPaint);
            // 
            // OneDaySleepPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._contentPanel);
            this.Controls.Add(this._resultsPanel);
            this.Controls.Add(this._axisPanel);
            this.DoubleBuffered = true;
            this.Name = "OneDaySleepPlot";
            this.Size = new System.Drawing.Size(659, 251);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DoubleBufferedPanel _contentPanel;
        private AxisPanel _axisPanel;
        private ParametersPanel _resultsPanel;
    }
}
