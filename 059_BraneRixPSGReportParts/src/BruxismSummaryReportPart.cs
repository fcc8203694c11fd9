/*
 * Renders one detail band of four bruxism rates per hour for a report. The constructor builds the
 * controls and swaps in localized captions. Each time the detail band is formatted, the values are
 * computed from the in-bed statistics supplied through StatsInPeriod and Context. The host must
 * assign both properties before the report runs. Until the workspace is loaded, every value box
 * keeps its designer placeholder dash.
 */
using System;
using System.Resources;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.CommonStrings;

namespace BraneRix.PSGReportParts
{
	public class BruxismSummaryReportPart : DataDynamics.ActiveReports.ActiveReport, IReportPart, BraneRix.ReportEngine.IReportPeriodsProvider
	{
		private IReportContext _context;
		private Detail detail;
		private System.ComponentModel.IContainer components;
		private Field field1;
		private Field field2;
		private Label _episodesIndexLabel;
		private Label _burstsIndexLabel;
		private Label _bruxismIndexLabel;
		private Label _arousalBruxismIndexLabel;
		private TextBox _BEI;
		private Label _ph1;
		private TextBox _BBI;
		private Label _ph2;
		private TextBox _ABI;
		private Label _ph3;
		private TextBox _ArBI;
		private Label _ph4;

		public BruxismSummaryReportPart()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeComponent();

            // Runs after InitializeComponent because the controls exist only once it has created
            // them; all four unit labels share one localized per-hour string.
            _ph1.Text   = 
            _ph2.Text   =
            _ph3.Text   =
            _ph4.Text   = Strings.Unit_PerHour;

            _bruxismIndexLabel.Text = Strings.Report_BruxismABI;
            _burstsIndexLabel.Text = Strings.Report_BruxismBurstsIndex;
            _arousalBruxismIndexLabel.Text = Strings.Report_BruxismArousalIndex;
            _episodesIndexLabel.Text = Strings.Report_BruxismEpisodesIndex;
		}

		public bool KeepWithNext
		{
			get { return false; }
		}

		/// <summary>
		/// Wired to the detail section's Format event in InitializeComponent, so the values are
		/// recomputed each time the band is laid out.
		/// </summary>
		private void detail_Format(object sender, System.EventArgs e)
		{
			if (Context.Workspace != null && Context.Workspace.IsLoaded ) 
			{
				IStatistics stats = StatsInPeriod.InBed;

				_BEI.Text = BraneRix.ComponentModel.ReportFormat.Index(stats.Markers[Types.Bruxism].Periods.CountPerHour, false);
				_BBI.Text = BraneRix.ComponentModel.ReportFormat.Index(stats.AsReference()[Types.Bruxism].Markers[FullTypes.BruxismBurst.Burst].Periods.CountPerHour, false);

				IMarkerStatistics tempMStats;

				// Apnea periods are widened by ten seconds, and only bruxism markers ending inside
				// the widened periods are counted for this index.
				tempMStats = stats.AsReference()[Types.Apnea].ExpandMarkerPeriodsBy(TimeSpan.FromSeconds(10)).Markers[Types.Bruxism].EndingInReference;
				_ABI.Text = BraneRix.ComponentModel.ReportFormat.Index(tempMStats.Periods.CountPerHour, false);
				// Applies the same rule as the apnea index, this time to arousal periods.
				tempMStats = stats.AsReference()[Types.Arousal].ExpandMarkerPeriodsBy(TimeSpan.FromSeconds(10)).Markers[Types.Bruxism].EndingInReference;
				_ArBI.Text = BraneRix.ComponentModel.ReportFormat.Index(tempMStats.Periods.CountPerHour, false);

			}
		}


        #region IReportPeriodsProvider Members

        public BraneRix.Statistics.StatsInPeriod StatsInPeriod
        {
            get; set;
        }
        public IReportContext Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }
        #endregion

		private void BruxismSummaryReportPart_ReportStart(object sender, System.EventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region ActiveReport Designer generated code

		private void InitializeComponent()
		{
			new ResourceManager(typeof(BruxismSummaryReportPart));
			this.detail = new Detail();
			this._episodesIndexLabel = new Label();
			this._burstsIndexLabel = new Label();
			this._bruxismIndexLabel = new Label();
			this._arousalBruxismIndexLabel = new Label();
			this._BEI = new TextBox();
			this._ph1 = new Label();
			this._BBI = new TextBox();
			this._ph2 = new Label();
			this._ABI = new TextBox();
			this._ph3 = new Label();
			this._ArBI = new TextBox();
			this._ph4 = new Label();
			this.field1 = new Field();
			this.field2 = new Field();
			((System.ComponentModel.ISupportInitialize)(this._episodesIndexLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._burstsIndexLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._bruxismIndexLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalBruxismIndexLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._BEI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ph1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._BBI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ph2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ABI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ph3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ArBI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ph4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new ARControl[] {
						this._episodesIndexLabel,
						this._burstsIndexLabel,
						this._bruxismIndexLabel,
						this._arousalBruxismIndexLabel,
						this._BEI,
						this._ph1,
						this._BBI,
						this._ph2,
						this._ABI,
						this._ph3,
						this._ArBI,
						this._ph4});
			this.detail.Height = 0.59375F;
			this.detail.KeepTogether = true;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.detail_Format);
			// 
			// _episodesIndexLabel
			// 
			this._episodesIndexLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._episodesIndexLabel.Border.BottomStyle = BorderLineStyle.None;
			this._episodesIndexLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._episodesIndexLabel.Border.LeftStyle = BorderLineStyle.None;
			this._episodesIndexLabel.Border.RightColor = System.Drawing.Color.Black;
			this._episodesIndexLabel.Border.RightStyle = BorderLineStyle.None;
			this._episodesIndexLabel.Border.TopColor = System.Drawing.Color.Black;
			this._episodesIndexLabel.Border.TopStyle = BorderLineStyle.None;
			this._episodesIndexLabel.Height = 0.1875F;
			this._episodesIndexLabel.HyperLink = null;
			this._episodesIndexLabel.Left = 0F;
			this._episodesIndexLabel.Name = "_episodesIndexLabel";
			this._episodesIndexLabel.Style = "text-align: right; ";
			this._episodesIndexLabel.Text = "Bruxism Episodes Index:";
			this._episodesIndexLabel.Top = 0.0625F;
			this._episodesIndexLabel.Width = 2.25F;
			// 
			// _burstsIndexLabel
			// 
			this._burstsIndexLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._burstsIndexLabel.Border.BottomStyle = BorderLineStyle.None;
			this._burstsIndexLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._burstsIndexLabel.Border.LeftStyle = BorderLineStyle.None;
			this._burstsIndexLabel.Border.RightColor = System.Drawing.Color.Black;
			this._burstsIndexLabel.Border.RightStyle = BorderLineStyle.None;
			this._burstsIndexLabel.Border.TopColor = System.Drawing.Color.Black;
			this._burstsIndexLabel.Border.TopStyle = BorderLineStyle.None;
			this._burstsIndexLabel.Height = 0.1875F;
			this._burstsIndexLabel.HyperLink = null;
			this._burstsIndexLabel.Left = 0F;
			this._burstsIndexLabel.Name = "_burstsIndexLabel";
			this._burstsIndexLabel.Style = "text-align: right; ";
			this._burstsIndexLabel.Text = "Bruxism Bursts Index:";
			this._burstsIndexLabel.Top = 0.3125F;
			this._burstsIndexLabel.Width = 2.25F;
			// 
			// _bruxismIndexLabel
			// 
			this._bruxismIndexLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._bruxismIndexLabel.Border.BottomStyle = BorderLineStyle.None;
			this._bruxismIndexLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._bruxismIndexLabel.Border.LeftStyle = BorderLineStyle.None;
			this._bruxismIndexLabel.Border.RightColor = System.Drawing.Color.Black;
			this._bruxismIndexLabel.Border.RightStyle = BorderLineStyle.None;
			this._bruxismIndexLabel.Border.TopColor = System.Drawing.Color.Black;
			this._bruxismIndexLabel.Border.TopStyle = BorderLineStyle.None;
			this._bruxismIndexLabel.Height = 0.1875F;
			this._bruxismIndexLabel.HyperLink = null;
			this._bruxismIndexLabel.Left = 3.25F;
			this._bruxismIndexLabel.Name = "_bruxismIndexLabel";
			this._bruxismIndexLabel.Style = "text-align: right; ";
			this._bruxismIndexLabel.Text = "Apnea Bruxism Index (ABI):";
			this._bruxismIndexLabel.Top = 0.0625F;
			this._bruxismIndexLabel.Width = 2.25F;
			// 
			// _arousalBruxismIndexLabel
			// 
			this._arousalBruxismIndexLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._arousalBruxismIndexLabel.Border.BottomStyle = BorderLineStyle.None;
			this._arousalBruxismIndexLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._arousalBruxismIndexLabel.Border.LeftStyle = BorderLineStyle.None;
			this._arousalBruxismIndexLabel.Border.RightColor = System.Drawing.Color.Black;
			this._arousalBruxismIndexLabel.Border.RightStyle = BorderLineStyle.None;
			this._arousalBruxismIndexLabel.Border.TopColor = System.Drawing.Color.Black;
			this._arousalBruxismIndexLabel.Border.TopStyle = BorderLineStyle.None;
			this._arousalBruxismIndexLabel.Height = 0.1875F;
			this._arousalBruxismIndexLabel.HyperLink = null;
			this._arousalBruxismIndexLabel.Left = 3.25F;
			this._arousalBruxismIndexLabel.Name = "_arousalBruxismIndexLabel";
			this._arousalBruxismIndexLabel.Style = "text-align: right; ";
			this._arousalBruxismIndexLabel.Text = "Arousal Bruxism Index:";
			this._arousalBruxismIndexLabel.Top = 0.3125F;
			this._arousalBruxismIndexLabel.Width = 2.25F;
			// 
			// _BEI
			// 
			this._BEI.Border.BottomColor = System.Drawing.Color.Black;
			this._BEI.Border.BottomStyle = BorderLineStyle.None;
			this._BEI.Border.LeftColor = System.Drawing.Color.Black;
			this._BEI.Border.LeftStyle = BorderLineStyle.None;
			this._BEI.Border.RightColor = System.Drawing.Color.Black;
			this._BEI.Border.RightStyle = BorderLineStyle.None;
			this._BEI.Border.TopColor = System.Drawing.Color.Black;
			this._BEI.Border.TopStyle = BorderLineStyle.None;
			this._BEI.Height = 0.1875F;
			this._BEI.Left = 2.25F;
			this._BEI.Name = "_BEI";
			this._BEI.Style = "ddo-char-set: 0; text-align: right; font-weight: bold; font-size: 9.75pt; ";
			this._BEI.Text = "-";
			this._BEI.Top = 0.0625F;
			this._BEI.Width = 0.5625F;
			// 
			// _ph1
			// 
			this._ph1.Border.BottomColor = System.Drawing.Color.Black;
			this._ph1.Border.BottomStyle = BorderLineStyle.None;
			this._ph1.Border.LeftColor = System.Drawing.Color.Black;
			this._ph1.Border.LeftStyle = BorderLineStyle.None;
			this._ph1.Border.RightColor = System.Drawing.Color.Black;
			this._ph1.Border.RightStyle = BorderLineStyle.None;
			this._ph1.Border.TopColor = System.Drawing.Color.Black;
			this._ph1.Border.TopStyle = BorderLineStyle.None;
			this._ph1.Height = 0.1875F;
			this._ph1.HyperLink = null;
			this._ph1.Left = 2.875F;
			this._ph1.Name = "_ph1";
			this._ph1.Style = "";
			this._ph1.Text = "/h";
			this._ph1.Top = 0.0625F;
			this._ph1.Width = 0.25F;
			// 
			// _BBI
			// 
			this._BBI.Border.BottomColor = System.Drawing.Color.Black;
			this._BBI.Border.BottomStyle = BorderLineStyle.None;
			this._BBI.Border.LeftColor = System.Drawing.Color.Black;
			this._BBI.Border.LeftStyle = BorderLineStyle.None;
			this._BBI.Border.RightColor = System.Drawing.Color.Black;
			this._BBI.Border.RightStyle = BorderLineStyle.None;
			this._BBI.Border.TopColor = System.Drawing.Color.Black;
			this._BBI.Border.TopStyle = BorderLineStyle.None;
			this._BBI.Height = 0.1875F;
			this._BBI.Left = 2.25F;
			this._BBI.Name = "_BBI";
			this._BBI.Style = "text-align: right; ";
			this._BBI.Text = "-";
			this._BBI.Top = 0.3125F;
			this._BBI.Width = 0.5625F;
			// 
			// _ph2
			// 
			this._ph2.Border.BottomColor = System.Drawing.Color.Black;
			this._ph2.Border.BottomStyle = BorderLineStyle.None;
			this._ph2.Border.LeftColor = System.Drawing.Color.Black;
			this._ph2.Border.LeftStyle = BorderLineStyle.None;
			this._ph2.Border.RightColor = System.Drawing.Color.Black;
			this._ph2.Border.RightStyle = BorderLineStyle.None;
			this._ph2.Border.TopColor = System.Drawing.Color.Black;
			this._ph2.Border.TopStyle = BorderLineStyle.None;
			this._ph2.Height = 0.1875F;
			this._ph2.HyperLink = null;
			this._ph2.Left = 2.875F;
			this._ph2.Name = "_ph2";
			this._ph2.Style = "";
			this._ph2.Text = "/h";
			this._ph2.Top = 0.3125F;
			this._ph2.Width = 0.25F;
			// 
			// _ABI
			// 
			this._ABI.Border.BottomColor = System.Drawing.Color.Black;
			this._ABI.Border.BottomStyle = BorderLineStyle.None;
			this._ABI.Border.LeftColor = System.Drawing.Color.Black;
			this._ABI.Border.LeftStyle = BorderLineStyle.None;
			this._ABI.Border.RightColor = System.Drawing.Color.Black;
			this._ABI.Border.RightStyle = BorderLineStyle.None;
			this._ABI.Border.TopColor = System.Drawing.Color.Black;
			this._ABI.Border.TopStyle = BorderLineStyle.None;
			this._ABI.Height = 0.1875F;
			this._ABI.Left = 5.5F;
			this._ABI.Name = "_ABI";
			this._ABI.Style = "ddo-char-set: 0; text-align: right; font-weight: bold; font-size: 9.75pt; ";
			this._ABI.Text = "-";
			this._ABI.Top = 0.0625F;
			this._ABI.Width = 0.5625F;
			// 
			// _ph3
			// 
			this._ph3.Border.BottomColor = System.Drawing.Color.Black;
			this._ph3.Border.BottomStyle = BorderLineStyle.None;
			this._ph3.Border.LeftColor = System.Drawing.Color.Black;
			this._ph3.Border.LeftStyle = BorderLineStyle.None;
			this._ph3.Border.RightColor = System.Drawing.Color.Black;
			this._ph3.Border.RightStyle = BorderLineStyle.None;
			this._ph3.Border.TopColor = System.Drawing.Color.Black;
			this._ph3.Border.TopStyle = BorderLineStyle.None;
			this._ph3.Height = 0.1875F;
			this._ph3.HyperLink = null;
			this._ph3.Left = 6.125F;
			this._ph3.Name = "_ph3";
			this._ph3.Style = "";
			this._ph3.Text = "/h";
			this._ph3.Top = 0.0625F;
			this._ph3.Width = 0.25F;
			// 
			// _ArBI
			// 
			this._ArBI.Border.BottomColor = System.Drawing.Color.Black;
			this._ArBI.Border.BottomStyle = BorderLineStyle.None;
			this._ArBI.Border.LeftColor = System.Drawing.Color.Black;
			this._ArBI.Border.LeftStyle = BorderLineStyle.None;
			this._ArBI.Border.RightColor = System.Drawing.Color.Black;
			this._ArBI.Border.RightStyle = BorderLineStyle.None;
			this._ArBI.Border.TopColor = System.Drawing.Color.Black;
			this._ArBI.Border.TopStyle = BorderLineStyle.None;
			this._ArBI.Height = 0.1875F;
			this._ArBI.Left = 5.5F;
			this._ArBI.Name = "_ArBI";
			this._ArBI.Style = "text-align: right; ";
			this._ArBI.Text = "-";
			this._ArBI.Top = 0.3125F;
			this._ArBI.Width = 0.5625F;
			// 
			// _ph4
			// 
			this._ph4.Border.BottomColor = System.Drawing.Color.Black;
			this._ph4.Border.BottomStyle = BorderLineStyle.None;
			this._ph4.Border.LeftColor = System.Drawing.Color.Black;
			this._ph4.Border.LeftStyle = BorderLineStyle.None;
			this._ph4.Border.RightColor = System.Drawing.Color.Black;
			this._ph4.Border.RightStyle = BorderLineStyle.None;
			this._ph4.Border.TopColor = System.Drawing.Color.Black;
			this._ph4.Border.TopStyle = BorderLineStyle.None;
			this._ph4.Height = 0.1875F;
			this._ph4.HyperLink = null;
			this._ph4.Left = 6.125F;
			this._ph4.Name = "_ph4";
			this._ph4.Style = "";
			this._ph4.Text = "/h";
			this._ph4.Top = 0.3125F;
			this._ph4.Width = 0.25F;
			// 
			// field1
			// 
			this.field1.DefaultValue = null;
			this.field1.FieldType = FieldTypeEnum.None;
			this.field1.Formula = null;
			this.field1.Name = "field1";
			this.field1.Tag = null;
			// 
			// field2
			// 
			this.field2.DefaultValue = null;
			this.field2.FieldType = FieldTypeEnum.None;
			this.field2.Formula = null;
			this.field2.Name = "field2";
			this.field2.Tag = null;
			// 
			// BruxismSummaryReportPart
			// 
			this.MasterReport = false;
			this.CalculatedFields.Add(this.field1);
			this.CalculatedFields.Add(this.field2);
			this.PageSettings.PaperHeight = 10.5F;
			this.PageSettings.PaperWidth = 7.25F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			this.ReportStart += new System.EventHandler(this.BruxismSummaryReportPart_ReportStart);
			((System.ComponentModel.ISupportInitialize)(this._episodesIndexLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._burstsIndexLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._bruxismIndexLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._arousalBruxismIndexLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._BEI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ph1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._BBI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ph2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ABI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ph3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ArBI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ph4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		#endregion
	}
}
