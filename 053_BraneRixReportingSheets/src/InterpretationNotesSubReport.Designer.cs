namespace BraneRix.ReportingSheets
{
	/// <summary>
	/// Summary description for InterpretationNotesSubReport.
	/// </summary>
	partial class InterpretationNotesSubReport
	{
		private DataDynamics.ActiveReports.Detail detail;
		private System.ComponentModel.Container components = null;
        private DataDynamics.ActiveReports.RichTextBox _notesField; 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InterpretationNotesSubReport));
            this._notesField = new DataDynamics.ActiveReports.RichTextBox();
            this.detail = new DataDynamics.ActiveReports.Detail();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this._notesField.AutoReplaceFields = true;
            this._notesField.Border.BottomColor = System.Drawing.Color.Black;
            this._notesField.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesField.Border.LeftColor = System.Drawing.Color.Black;
            this._notesField.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesField.Border.RightColor = System.Drawing.Color.Black;
            this._notesField.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesField.Border.TopColor = System.Drawing.Color.Black;
            this._notesField.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesField.Font = new System.Drawing.Font("Arial", 10F);
            this._notesField.Height = 0.125F;
            this._notesField.Left = 0.125F;
            this._notesField.Name = "_notesField";
            this._notesField.RTF = resources.GetString("_notesField.RTF");
            this._notesField.Top = 0.0625F;
            this._notesField.Width = 6.3125F;
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
                        this._notesField});
            this.detail.Height = 0.2291667F;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnDetailFormat);
            // 
            // InterpretationNotesSubReport
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11.69F;
            this.PageSettings.PaperWidth = 8.27F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal" +
                        "; font-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
