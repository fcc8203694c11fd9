/*
 * Prints one block per bookmark marked for reports, showing its time and notes followed by its
 * screenshot turned onto its side. DataInitialize gives the report a table whose rows carry only
 * bookmark positions, and the label bound to that column receives each position. OnDetailFormat
 * turns that position back into a bookmark, overwrites the label and loads the picture. Each
 * detail section starts with a page break and is kept together.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.ReportingSheets
{
	public class BookmarksSubReport : DataDynamics.ActiveReports.ActiveReport, IReportPart
	{
	    private IReportContext _context;

        //ControlType:Code 
		private DataDynamics.ActiveReports.Detail detail;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

	    private DataDynamics.ActiveReports.Label _notesLabel;
	    private DataDynamics.ActiveReports.Picture picture1;
	    private DataDynamics.ActiveReports.PageBreak pageBreak1;

        public BookmarksSubReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            Utils.UpdateTranslations(detail.Controls);
        }

        private void OnDetailFormat(object sender, EventArgs e)
        {
            // Any failure, such as an unparsable label, a missing screenshot or an undecodable
            // image, is swallowed, and the section prints with whatever the label held.
            try
            {
                if (!string.IsNullOrEmpty(_notesLabel.Text))
                {
                    // At this point the label holds the bookmark's position from the data table
                    // rather than display text, until it is overwritten below.
                    int index = int.Parse(_notesLabel.Text);
                    if ((index >= 0) && (index < Context.Workspace.Bookmarks.Bookmarks.Count()))
                    {
                        IBookmark bookmark = Context.Workspace.Bookmarks.Bookmarks.ElementAt(index);
                        string notes = bookmark.Time.ToShortTimeString();
                        if (!string.IsNullOrEmpty(bookmark.Notes))
                        {
                            notes += " - " + bookmark.Notes;
                        }
                        _notesLabel.Text = notes;
                        Image bmp = Image.FromStream(new System.IO.MemoryStream(bookmark.Screenshot.GetImageBytes()));
                        Bitmap newBmp = new Bitmap(bmp);
                        newBmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        // Height scales with the rotated image's proportions and is capped at 9.
                        // For a rotated image 600 wide and 800 high at the 6.9375 width, 1.333 ×
                        // 6.9375 ≈ 9.25 becomes 9.
                        float aspect = ((float)newBmp.Height / (float)newBmp.Width);
                        picture1.Height = Math.Min(aspect * picture1.Width, 9);
                        picture1.Image = newBmp;
                    }
                }
            }
            catch { }
        }

        #region IReportPart Members

        public IReportContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public bool KeepWithNext
        {
            get { return false; }
        }

	    #endregion

        /// <summary>
        /// Positions count every bookmark, including ones left out of reports, so ElementAt in
        /// OnDetailFormat finds the right one. For bookmarks A (included), B (excluded) and C
        /// (included) the rows are 0 and 2. Without a workspace the table stays empty.
        /// </summary>
        private void BookmarksSubReport_DataInitialize(object sender, EventArgs e)
        {
            System.Data.DataTable ds = new System.Data.DataTable();
            ds.Columns.Add("Notes");

            if (Context.Workspace != null)
            {
                int index = 0;
                foreach (IBookmark bmk in Context.Workspace.Bookmarks.Bookmarks)
                {
                    if (bmk.InReports)
                    {
                        System.Data.DataRow row = ds.NewRow();
                        row["Notes"] = index.ToString();
                        ds.Rows.Add(row);
                    }
                    index++;
                }
            }

            this.DataSource = ds;
        }

	    #region ActiveReports Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region dataDynamicsDesignerSupport
		#region ActiveReports Designer generated code
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BraneRix.ReportingSheets.BookmarksSubReport));
            this._notesLabel = new DataDynamics.ActiveReports.Label();
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.picture1 = new DataDynamics.ActiveReports.Picture();
            this.pageBreak1 = new DataDynamics.ActiveReports.PageBreak();
            ((System.ComponentModel.ISupportInitialize)(this._notesLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picture1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // _notesLabel
            // 
            this._notesLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._notesLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._notesLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesLabel.Border.RightColor = System.Drawing.Color.Black;
            this._notesLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesLabel.Border.TopColor = System.Drawing.Color.Black;
            this._notesLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._notesLabel.DataField = "Notes";
            this._notesLabel.Height = 0.1875F;
            this._notesLabel.HyperLink = null;
            this._notesLabel.Left = 0F;
            this._notesLabel.Name = "_notesLabel";
            this._notesLabel.Style = "";
            this._notesLabel.Text = "-";
            this._notesLabel.Top = 0.0625F;
            this._notesLabel.Width = 6.9375F;
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._notesLabel,
            this.picture1,
            this.pageBreak1});
            this.detail.Height = 1.427083F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnDetailFormat);
            // 
            // picture1
            // 
            this.picture1.Border.BottomColor = System.Drawing.Color.Black;
            this.picture1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.picture1.Border.LeftColor = System.Drawing.Color.Black;
            this.picture1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.picture1.Border.RightColor = System.Drawing.Color.Black;
            this.picture1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.picture1.Border.TopColor = System.Drawing.Color.Black;
            this.picture1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.picture1.Height = 1F;
            this.picture1.Image = null;
            this.picture1.ImageData = null;
            this.picture1.Left = 0F;
            this.picture1.LineColor = System.Drawing.Color.DarkGray;
            this.picture1.LineStyle = DataDynamics.ActiveReports.LineStyle.Solid;
            this.picture1.LineWeight = 1F;
            this.picture1.Name = "picture1";
            this.picture1.PictureAlignment = DataDynamics.ActiveReports.PictureAlignment.TopLeft;
            this.picture1.SizeMode = DataDynamics.ActiveReports.SizeModes.Stretch;
            this.picture1.Top = 0.3125F;
            this.picture1.Width = 6.9375F;
            // 
            // pageBreak1
            // 
            this.pageBreak1.Border.BottomColor = System.Drawing.Color.Black;
            this.pageBreak1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.pageBreak1.Border.LeftColor = System.Drawing.Color.Black;
            this.pageBreak1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.pageBreak1.Border.RightColor = System.Drawing.Color.Black;
            this.pageBreak1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.pageBreak1.Border.TopColor = System.Drawing.Color.Black;
            this.pageBreak1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.pageBreak1.Height = 0.03125F;
            this.pageBreak1.Left = 0F;
            this.pageBreak1.Name = "pageBreak1";
            this.pageBreak1.Size = new System.Drawing.SizeF(6.979167F, 0.03125F);
            this.pageBreak1.Top = 0F;
            this.pageBreak1.Width = 6.979167F;
            // 
            // BookmarksSubReport
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11.69F;
            this.PageSettings.PaperWidth = 8.27F;
            this.PrintWidth = 6.979167F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; f" +
                        "ont-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style" +
                        ": italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            this.DataInitialize += new System.EventHandler(this.BookmarksSubReport_DataInitialize);
            ((System.ComponentModel.ISupportInitialize)(this._notesLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picture1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
		#endregion
		#endregion
    }
}
