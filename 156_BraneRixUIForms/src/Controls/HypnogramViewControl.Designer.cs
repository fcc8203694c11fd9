namespace BraneRix.UI.Forms.Controls
{
    partial class HypnogramViewControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.BackColor = System.Drawing.Color.WhiteSmoke;
            // 
            // SignalViewControl
            // 
            this.Name = "SignalViewControl";
            this.Size = new System.Drawing.Size(331, 129);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
