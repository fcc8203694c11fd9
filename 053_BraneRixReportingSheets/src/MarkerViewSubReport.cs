/*
 * Draws a marker chart into a report picture each time the detail section formats. The handler
 * first reads the saved settings from the context's property bag. It then builds a
 * MarkerViewControl over the recording period with the chosen event types and their merged entries
 * from the active scorings. The control is sized from the picture and drawn into an image that the
 * picture stretches to fit. Context must be set before the report runs, because every step reads
 * it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ScoringEngine.Core;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.Statistics;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.ReportingSheets
{
	public class MarkerViewSubReport : ActiveReport, IReportPart
	{
		private IReportContext _context;
        private Detail detail;
		/// <summary>
		/// Filled by LoadProperties on every Format call, which clears it first so a second format
		/// of the same instance does not add each saved type again.
		/// </summary>
		readonly List<IEventType> _markerTypes = new List<IEventType>();
		private Picture _SignalOverviewImage;
		/// <summary>
		/// Graph height in device pixels. LoadProperties replaces this default of 100 only when a
		/// saved int exists.
		/// </summary>
		int _graphHeight = 100;
		/// <summary>
		/// Top of the value axis. It stays at 1.0 unless a saved double exists, while the editor
		/// starts its field at 120.
		/// </summary>
		double _axisHigh = 1.0;
		private System.ComponentModel.Container components = null;
		private bool _showLegend = true;

		public MarkerViewSubReport()
		{
			InitializeComponent();
			Utils.UpdateTranslations(detail.Controls);
		}

		public bool KeepWithNext	{
			get {
				return false; 
			}
		}

        private void OnFormatSection(object sender, System.EventArgs e)
		{
			LoadProperties();			
			
			_SignalOverviewImage.Width = PrintWidth;

			// When no workspace is loaded, the picture gets its width but keeps whatever image it
			// already had.
			if (Context.Workspace.IsLoaded) {

				Period recordingPeriod = new Periods(Context.AnalysisPeriods).Enclosing;

				MarkerViewControl mvc = new MarkerViewControl(recordingPeriod, _axisHigh);
                mvc.ShowLegend = _showLegend;
				mvc.YAxisLabel = Strings.Duration;
				mvc.YAxisUnit = Strings.Second;
				mvc.AddMarkers(_markerTypes.ToArray(), MarkerEntry.ListMerged(_markerTypes.ToArray(), Context.Workspace.Recording.Scorings.Active, recordingPeriod));

				System.Drawing.Graphics graphics = mvc.CreateGraphics();

				// The picture is measured in inches, so the pixel height is divided by the
				// vertical DPI: 100 px at 96 dpi gives about 1.04 in.
				_SignalOverviewImage.Height = _graphHeight / graphics.DpiY;
				// Converts the picture back to pixels for the control: 6.510417 in × 96 = 625 px
				// wide, and the height returns to 100 px.
				mvc.Size = System.Drawing.Size.Truncate(new System.Drawing.SizeF(_SignalOverviewImage.Width * graphics.DpiX, _SignalOverviewImage.Height * graphics.DpiY));

				IntPtr hdc = graphics.GetHdc();
				// The metafile takes its reference resolution from the control's device context,
				// so that handle must stay open until drawing has finished.
				// Mono: libgdiplus records nothing into a metafile (an empty 0x0 one that saves nothing); a bitmap of the graph's size takes the drawing
				System.Drawing.Image metafile = Type.GetType("Mono.Runtime") == null ? (System.Drawing.Image)new System.Drawing.Imaging.Metafile(hdc, System.Drawing.Imaging.EmfType.EmfOnly) : new System.Drawing.Bitmap(mvc.Width, mvc.Height);
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(metafile))
				{
					mvc.RenderTo(g);
				}
				// The handle is released only after the using block has disposed the drawing
				// surface.
				graphics.ReleaseHdc(hdc);
				graphics.Dispose();
				
				// Stretch makes the image fill the picture frame whatever its own resolution.
				_SignalOverviewImage.SizeMode = SizeModes.Stretch;
				_SignalOverviewImage.Image = metafile;
			}
		}

		/// <summary>
		/// Each setting is taken only when it is stored with exactly the expected type; otherwise
		/// the current field value is kept.
		/// </summary>
		private void LoadProperties() {

			if (Context.Properties.ValueExists(MarkerViewSubReportEditor.Schema.GraphHeight, typeof(int))) {
                _graphHeight = (int)Context.Properties[MarkerViewSubReportEditor.Schema.GraphHeight];
			}
			
			if (Context.Properties.ValueExists(MarkerViewSubReportEditor.Schema.AxisHigh, typeof(double))) {
                _axisHigh = (double)Context.Properties[MarkerViewSubReportEditor.Schema.AxisHigh];
			}

			if (Context.Properties.ValueExists(MarkerViewSubReportEditor.Schema.ShowLegend, typeof(bool))) {
                _showLegend = (bool)Context.Properties[MarkerViewSubReportEditor.Schema.ShowLegend];
			}

			_markerTypes.Clear();

			if (Context.Workspace != null && Context.Properties.ValueExists(MarkerViewSubReportEditor.Schema.MarkerTypes, typeof(string))) {

                string markerTypesString = (string)Context.Properties[MarkerViewSubReportEditor.Schema.MarkerTypes];

                // Empty entries are dropped, so the editor's trailing separator in "A;B;" still
                // yields two parts.
                string[] parts = markerTypesString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string part in parts) {
                    IEventType matchingInfo = Context.Workspace.Application.Events.Types[MarkerType.Parse(part)];
					// Saved types that no longer exist in the workspace are skipped silently.
					if (matchingInfo != null) {
						_markerTypes.Add(matchingInfo);
					}
				}
			}

		}

		#region IReportPart Members

		/// <summary>
		/// The host sets this before formatting; OnFormatSection and LoadProperties both
		/// dereference it.
		/// </summary>
		public IReportContext Context {
			get { 
				return _context; 
			}
			set {
                _context = value;
			}
		}

		#endregion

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
		#region ActiveReports Designer generated code
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MarkerViewSubReport));
            this.detail = new DataDynamics.ActiveReports.Detail();
            this._SignalOverviewImage = new DataDynamics.ActiveReports.Picture();
            ((System.ComponentModel.ISupportInitialize)(this._SignalOverviewImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._SignalOverviewImage});
            this.detail.Height = 0.2291667F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnFormatSection);
            // 
            // _SignalOverviewImage
            // 
            this._SignalOverviewImage.Border.BottomColor = System.Drawing.Color.Black;
            this._SignalOverviewImage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._SignalOverviewImage.Border.LeftColor = System.Drawing.Color.Black;
            this._SignalOverviewImage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._SignalOverviewImage.Border.RightColor = System.Drawing.Color.Black;
            this._SignalOverviewImage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._SignalOverviewImage.Border.TopColor = System.Drawing.Color.Black;
            this._SignalOverviewImage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._SignalOverviewImage.Height = 0.125F;
            this._SignalOverviewImage.Image = null;
            this._SignalOverviewImage.ImageData = null;
            this._SignalOverviewImage.Left = 0F;
            this._SignalOverviewImage.LineColor = System.Drawing.Color.Gainsboro;
            this._SignalOverviewImage.LineWeight = 0F;
            this._SignalOverviewImage.Name = "_SignalOverviewImage";
            this._SignalOverviewImage.Top = 0.0625F;
            this._SignalOverviewImage.Width = 6.5F;
            // 
            // MarkerViewSubReport
            // 
            this.MasterReport = false;
            this.PageSettings.Margins.Bottom = 0.2F;
            this.PageSettings.Margins.Left = 0.2F;
            this.PageSettings.Margins.Right = 0.2F;
            this.PageSettings.Margins.Top = 0.2F;
            this.PageSettings.MirrorMargins = true;
            this.PageSettings.PaperHeight = 11.69F;
            this.PageSettings.PaperWidth = 8.27F;
            this.PrintWidth = 6.510417F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; fo" +
                        "nt-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: ital" +
                        "ic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this._SignalOverviewImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
	}
}
