namespace BraneRix.SignalSheets.ToolViews
{
    partial class DigitalClockControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalClockControl));
            this._clockLabel = new System.Windows.Forms.Label();
            this._clockUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // _clockLabel
            // 
            resources.ApplyResources(this._clockLabel, "_clockLabel");
            this._clockLabel.Name = "_clockLabel";
            // 
            // _clockUpdateTimer
            // 
            this._clockUpdateTimer.Tick += new System.EventHandler(this._clockUpdateTimer_Tick);
            // 
            // DigitalClockControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._clockLabel);
            this.DoubleBuffered = true;
            resources.ApplyResources(this, "$this");
            this.Name = "DigitalClockControl";
            this.Load += new System.EventHandler(this.DigitalClockControl_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _clockLabel;
        private System.Windows.Forms.Timer _clockUpdateTimer;
    }
}
