namespace BraneRix.SignalSheets.ToolViews
{
    partial class SetPressureControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetPressureControl));
            this._setPressureLabel = new System.Windows.Forms.Label();
            this._setPressureValueBox = new BraneRix.SignalSheets.ToolViews.SetPressureControl.SetPressureOffsetPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._cmH2OLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _setPressureLabel
            // 
            resources.ApplyResources(this._setPressureLabel, "_setPressureLabel");
            this._setPressureLabel.ForeColor = System.Drawing.Color.Gray;
            this._setPressureLabel.Name = "_setPressureLabel";
            // 
            // _setPressureValueBox
            // 
            resources.ApplyResources(this._setPressureValueBox, "_setPressureValueBox");
            this._setPressureValueBox.Name = "_setPressureValueBox";
            this._setPressureValueBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PulseValueBoxPaint);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._setPressureValueBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._setPressureLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._cmH2OLabel, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _cmH2OLabel
            // 
            resources.ApplyResources(this._cmH2OLabel, "_cmH2OLabel");
            this._cmH2OLabel.Name = "_cmH2OLabel";
            // 
            // SetPressureControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "SetPressureControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label _setPressureLabel;
        private SetPressureOffsetPanel _setPressureValueBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _cmH2OLabel;
    }
}
