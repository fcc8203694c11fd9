namespace BraneRix.SignalSheets.ToolViews
{
    public partial class PeriodSelectionControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _periodLabel;
        private System.Windows.Forms.ComboBox _periodDropDownList;

        private void InitializeComponent()
        {
            this._periodLabel = new System.Windows.Forms.Label();
            this._periodDropDownList = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _periodLabel
            // 
            this._periodLabel.AutoSize = true;
            this._periodLabel.Location = new System.Drawing.Point(4, 4);
            this._periodLabel.Margin = new System.Windows.Forms.Padding(0);
            this._periodLabel.Name = "_periodLabel";
            this._periodLabel.Size = new System.Drawing.Size(37, 13);
            this._periodLabel.TabIndex = 0;
            this._periodLabel.Text = "Period";
            // 
            // _periodDropDownList
            // 
            this._periodDropDownList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._periodDropDownList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._periodDropDownList.FormattingEnabled = true;
            this._periodDropDownList.Location = new System.Drawing.Point(7, 20);
            this._periodDropDownList.Name = "_periodDropDownList";
            this._periodDropDownList.Size = new System.Drawing.Size(158, 21);
            this._periodDropDownList.TabIndex = 1;
            // 
            // PeriodSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._periodDropDownList);
            this.Controls.Add(this._periodLabel);
            this.Name = "PeriodSelectionControl";
            this.Size = new System.Drawing.Size(171, 47);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
