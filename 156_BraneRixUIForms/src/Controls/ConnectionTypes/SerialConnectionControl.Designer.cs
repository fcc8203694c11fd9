namespace BraneRix.UI.Forms.Controls.ConnectionTypes
{
    partial class SerialConnectionControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerialConnectionControl));
            this.label1 = new System.Windows.Forms.Label();
            this._serialPortCmb = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _serialPortCmb
            // 
            this._serialPortCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._serialPortCmb.FormattingEnabled = true;
            this._serialPortCmb.Items.AddRange(new object[] {
            resources.GetString("_serialPortCmb.Items"),
            resources.GetString("_serialPortCmb.Items1")});
            resources.ApplyResources(this._serialPortCmb, "_serialPortCmb");
            this._serialPortCmb.Name = "_serialPortCmb";
            this._serialPortCmb.SelectedIndexChanged += new System.EventHandler(this.OnDataChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // SerialConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this._serialPortCmb);
            this.Controls.Add(this.label1);
            this.Name = "SerialConnectionControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _serialPortCmb;
        private System.Windows.Forms.Label label2;
    }
}
