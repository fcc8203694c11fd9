namespace BraneRix.SignalSheets.ToolViews
{
    public partial class SinglePeriodViewControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _parameterTableLayoutPanel;
        private System.Windows.Forms.Label _durationLabel;
        private System.Windows.Forms.Label _parameterLabel;
        private System.Windows.Forms.Label _periodLabel;
        private System.Windows.Forms.Panel _capsulePanel;
        private ParameterViewCapsule _valueCapsule;

        private void InitializeComponent()
        {
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._parameterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._parameterLabel = new System.Windows.Forms.Label();
            this._capsulePanel = new System.Windows.Forms.Panel();
            this._valueCapsule = new ParameterViewCapsule();
            this._durationLabel = new System.Windows.Forms.Label();
            this._periodLabel = new System.Windows.Forms.Label();
            this._tableLayoutPanel.SuspendLayout();
            this._parameterTableLayoutPanel.SuspendLayout();
            this._capsulePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this._tableLayoutPanel.ColumnCount = 1;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Controls.Add(this._parameterTableLayoutPanel, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._durationLabel, 0, 2);
            this._tableLayoutPanel.Controls.Add(this._periodLabel, 0, 0);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 3;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(145, 99);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // _parameterTableLayoutPanel
            // 
            this._parameterTableLayoutPanel.ColumnCount = 2;
            this._parameterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this._parameterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._parameterTableLayoutPanel.Controls.Add(this._parameterLabel, 0, 0);
            this._parameterTableLayoutPanel.Controls.Add(this._capsulePanel, 1, 0);
            this._parameterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._parameterTableLayoutPanel.Location = new System.Drawing.Point(3, 27);
            this._parameterTableLayoutPanel.Name = "_parameterTableLayoutPanel";
            this._parameterTableLayoutPanel.RowCount = 1;
            this._parameterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._parameterTableLayoutPanel.Size = new System.Drawing.Size(139, 43);
            this._parameterTableLayoutPanel.TabIndex = 0;
            // 
            // _parameterLabel
            // 
            this._parameterLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._parameterLabel.AutoSize = true;
            this._parameterLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._parameterLabel.Location = new System.Drawing.Point(32, 0);
            this._parameterLabel.Name = "_parameterLabel";
            this._parameterLabel.Size = new System.Drawing.Size(25, 43);
            this._parameterLabel.TabIndex = 1;
            this._parameterLabel.Text = "AHI";
            this._parameterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _capsulePanel
            // 
            this._capsulePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._capsulePanel.Controls.Add(this._valueCapsule);
            this._capsulePanel.Location = new System.Drawing.Point(60, 0);
            this._capsulePanel.Margin = new System.Windows.Forms.Padding(0);
            this._capsulePanel.Name = "_capsulePanel";
            this._capsulePanel.Padding = new System.Windows.Forms.Padding(2);
            this._capsulePanel.Size = new System.Drawing.Size(79, 43);
            this._capsulePanel.TabIndex = 2;
            // 
            // _valueCapsule
            // 
            this._valueCapsule.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._valueCapsule.BottomCapHeight = 4;
            this._valueCapsule.CapColor = System.Drawing.Color.Firebrick;
            this._valueCapsule.CausesValidation = false;
            this._valueCapsule.ControlHeight = 32;
            this._valueCapsule.CornerRadius = 4;
            this._valueCapsule.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this._valueCapsule.Location = new System.Drawing.Point(5, 7);
            this._valueCapsule.Name = "_valueCapsule";
            this._valueCapsule.Size = new System.Drawing.Size(69, 32);
            this._valueCapsule.TabIndex = 0;
            this._valueCapsule.Text = "0.0";
            this._valueCapsule.TextColor = System.Drawing.Color.Firebrick;
            this._valueCapsule.TopCapHeight = 4;
            // 
            // _durationLabel
            // 
            this._durationLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._durationLabel.AutoSize = true;
            this._durationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._durationLabel.Location = new System.Drawing.Point(3, 73);
            this._durationLabel.Name = "_durationLabel";
            this._durationLabel.Size = new System.Drawing.Size(139, 26);
            this._durationLabel.TabIndex = 1;
            this._durationLabel.Text = "Duration: 1h 30m";
            this._durationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _periodLabel
            // 
            this._periodLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._periodLabel.AutoSize = true;
            this._periodLabel.Location = new System.Drawing.Point(3, 0);
            this._periodLabel.Name = "_periodLabel";
            this._periodLabel.Size = new System.Drawing.Size(139, 24);
            this._periodLabel.TabIndex = 2;
            this._periodLabel.Text = "Period: Analysis";
            this._periodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SinglePeriodViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "SinglePeriodViewControl";
            this.Size = new System.Drawing.Size(145, 99);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this._parameterTableLayoutPanel.ResumeLayout(false);
            this._parameterTableLayoutPanel.PerformLayout();
            this._capsulePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
