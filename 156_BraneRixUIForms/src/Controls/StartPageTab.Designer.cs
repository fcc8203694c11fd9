namespace BraneRix.UI.Forms.Controls
{
	partial class StartPageTab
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartPageTab));
            this._tabTitleLbl = new TabLabel();
            this.SuspendLayout();
            // 
            // _tabTitleLbl
            // 
            resources.ApplyResources(this._tabTitleLbl, "_tabTitleLbl");
            this._tabTitleLbl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(153)))), ((int)(((byte)(207)))));
            this._tabTitleLbl.ForeColor = System.Drawing.Color.Black;
            this._tabTitleLbl.Name = "_tabTitleLbl";
            // 
            // StartPageTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._tabTitleLbl);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "StartPageTab";
            this.ResumeLayout(false);
		}

		#endregion

		private TabLabel _tabTitleLbl;
    }
}
