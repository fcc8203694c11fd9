/*
 * Draws a bar view of the chosen marker types into the report's picture control each time the
 * detail section is formatted. OnFormatSection first calls LoadProperties, which reads the graph
 * height and a semicolon-separated id list from Context.Properties under the keys in
 * MarkerBarViewSubReportEditor.Schema. It then looks up each type's markers in the active scoring
 * over the period enclosing all analysis periods. The markers are rendered through a
 * MarkerBarViewControl into an image sized from the printable width and the graph height. Context
 * must be assigned before the section formats, since both methods dereference it.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Collections.Generic;
using BraneRix.UI.Forms.Controls;
using System.Drawing;
using System.Drawing.Imaging;
using Lorvitor.ScoringEngine.Core;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
	/// <summary>
	/// Report part drawing the selected marker types as a bar view.
	/// </summary>


	public class MarkerBarViewSubReport : ActiveReport, IReportPart {
		private IReportContext _context;
		private DataDynamics.ActiveReports.Detail detail;
		private System.ComponentModel.Container components;
		private DataDynamics.ActiveReports.Picture _SignalOverviewImage;
		private readonly List<IEventType> _markerTypes = new List<IEventType>();
		/// <summary>
		/// Graph height in device pixels, converted to inches by dividing by DpiY. It keeps its
		/// last value when the properties hold no int, so the default of 100 applies only until a
		/// stored height has been read.
		/// </summary>
		private int _graphHeight = 100;

		public MarkerBarViewSubReport() {
			InitializeComponent();
			// Fill in translated captions
			Utils.UpdateTranslations(detail.Controls);
		}

		public bool KeepWithNext {
			get {
				return false;
			}
		}

		/// <summary>
		/// Handles the detail section's Format event, wired in InitializeComponent. Properties and
		/// picture width are set before the workspace check, so without a loaded workspace the
		/// picture keeps its width and previous image.
		/// </summary>
		private void OnFormatSection(object sender, EventArgs e) {
			LoadProperties();
			_SignalOverviewImage.Width = PrintWidth;
			if (Context.Workspace == null || !Context.Workspace.IsLoaded)
				return;

			// A single period spanning all analysis periods, so one bar view covers the whole
			// analysed range.
			Period period = new Periods(Context.AnalysisPeriods).Enclosing;
 
			MarkerBarViewControl barView = new MarkerBarViewControl(period);
			foreach (IEventType markerType in _markerTypes) {
				// Searches the active scoring within the enclosing period for this type. Each
				// result becomes one labelled, coloured row in the control.
				IFindResult markers = FinderExtensions.Find(Context.Workspace.Recording.Scorings.Active, period, markerType.Type);
				barView.AddMarkers(markerType, new MarkerEntry(markerType.Properties.Label, markers.ToMarkers(), markerType.Properties.CaptionColor));
			}

			// Fill in the graph into the image
			Graphics g = barView.CreateGraphics();
			// At 96 DPI, a height of 100 pixels gives 100 / 96 ≈ 1.04 inches.
			_SignalOverviewImage.Height = (float)_graphHeight / g.DpiY;
			// Converts inches back to pixels. For example, 6.510417 in × 96 = 625 px wide and
			// 1.0417 in × 96 ≈ 100 px high. Truncate drops any fraction.
			barView.Size = Size.Truncate(new SizeF(_SignalOverviewImage.Width * g.DpiX, _SignalOverviewImage.Height * g.DpiY));
			// The device context is the reference surface for the metafile and is released only
			// after rendering has finished.
			IntPtr hdc = g.GetHdc();
			// Mono: libgdiplus records nothing into a metafile (an empty 0x0 one that saves nothing); a bitmap of the graph's size takes the drawing
			Image metafile = Type.GetType("Mono.Runtime") == null ? (Image)new Metafile(hdc, EmfType.EmfOnly) : new Bitmap(barView.Width, barView.Height);
			using (Graphics metaGraphics = Graphics.FromImage(metafile))
				barView.RenderTo(metaGraphics);

			g.ReleaseHdc(hdc);
			g.Dispose();

			// Stretch makes the image fill the picture's bounds, whatever the image's own pixel or
			// metafile size.
			_SignalOverviewImage.SizeMode = SizeModes.Stretch;
			_SignalOverviewImage.Image = metafile;
		}

		/// <summary>
		/// Rebuilds _markerTypes from the properties on every call. Clearing first keeps repeated
		/// formats from adding duplicates.
		/// </summary>
		private void LoadProperties() {
			_markerTypes.Clear();
			// Load graph height
			if (Context.Properties.ValueExists(MarkerBarViewSubReportEditor.Schema.GraphHeight, typeof(int)))
				_graphHeight = (int)Context.Properties[MarkerBarViewSubReportEditor.Schema.GraphHeight];

			// With no workspace there is nothing to resolve ids against, so the marker list stays
			// empty.
			if (Context.Workspace == null)
				return;

			// Load markerTypes
			if (!Context.Properties.ValueExists(MarkerBarViewSubReportEditor.Schema.MarkerTypes, typeof(string)))
				return;

			string ids = (string)Context.Properties[MarkerBarViewSubReportEditor.Schema.MarkerTypes];
			// The editor ends every id with ';'. RemoveEmptyEntries drops the empty piece after
			// the last one, and an empty string yields no ids.
			string[] idList = ids.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string id in idList) {
				IEventType info = Context.Workspace.Application.Events.Types[MarkerType.Parse(id)];
				// Ids whose lookup yields null are skipped, so stale ids leave no row.
				if (info != null) {
					_markerTypes.Add(info);
				}
			}
		}

		public IReportContext Context {
			get {
				return _context;
			}
			set {
				_context = value;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region ActiveReport Designer generated code

		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MarkerBarViewSubReport));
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
			// MarkerBarViewSubReport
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
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this._SignalOverviewImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		#endregion
	}
}
