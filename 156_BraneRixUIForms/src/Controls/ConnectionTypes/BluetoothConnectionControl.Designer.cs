namespace BraneRix.UI.Forms.Controls.ConnectionTypes
{
    partial class BluetoothConnectionControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BluetoothConnectionControl));
            this._bdaTextBox = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _bdaTextBox
            // 
            resources.ApplyResources(this._bdaTextBox, "_bdaTextBox");
            this._bdaTextBox.Name = "_bdaTextBox";
            this._bdaTextBox.TextChanged += new System.EventHandler(this._bdaTextBox_TextChanged);
            this._bdaTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._bdaTextBox_KeyDown);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // BluetoothConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this._bdaTextBox);
            this.Name = "BluetoothConnectionControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MaskedTextBox _bdaTextBox;
        private System.Windows.Forms.Label label3;
    }
}
