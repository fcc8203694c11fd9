namespace BraneRix.UI.Forms.Controls.ConnectionTypes
{
    partial class PinNumberConnectionControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PinNumberConnectionControl));
            this.label3 = new System.Windows.Forms.Label();
            this._pinNumberTextBox = new System.Windows.Forms.MaskedTextBox();
            this.SuspendLayout();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _pinNumberTextBox
            // 
            resources.ApplyResources(this._pinNumberTextBox, "_pinNumberTextBox");
            this._pinNumberTextBox.Name = "_pinNumberTextBox";
            this._pinNumberTextBox.TextChanged += new System.EventHandler(this._pinNumberTextBox_TextChanged);
            // 
            // PinNumberConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this._pinNumberTextBox);
            this.Name = "PinNumberConnectionControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MaskedTextBox _pinNumberTextBox;
    }
}
