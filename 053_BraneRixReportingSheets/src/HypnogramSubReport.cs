/*
 * Renders a hypnogram graph as a picture inside a report part. Each time the detail section
 * formats, LoadParameters reads the GraphHeight and MarkerGroup values from the report context. A
 * HypnogramViewControl is then built over the period that encloses all analysis periods. When a
 * marker group is known, the group's event types become scoring groups and its overlapping markers
 * are drawn with the group label. The control is drawn off-screen into an image, sized to the
 * printable width and the configured pixel height, and that image is assigned to the picture
 * control. Context must be set before the report runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.ReportingSheets
{
	public class HypnogramSubReport : ActiveReport, IReportPart
	{
		#region Members

		private IReportContext _context;
		private IEventGroup _markerGroup;
		/// <summary>
		/// Graph height in device pixels; the default of 100 is replaced by a GraphHeight property
		/// when one exists.
		/// </summary>
		private int _graphHeight = 100;

		#endregion

		#region Controls

		private Detail detail;
		private Container components = null;
		private Picture _SignalOverviewImage;

		#endregion

		#region Constructors + Destructors

		public HypnogramSubReport()
		{
			InitializeComponent();

			Utils.UpdateTranslations(detail.Controls);
		}

		/// <summary>
		/// A MarkerGroup property read later in LoadParameters replaces the group given here.
		/// </summary>
		public HypnogramSubReport (IEventGroup markerGroup)
		{
			InitializeComponent();
			_markerGroup = markerGroup;
			
		}
		#endregion

		#region Properties

		/// <summary>
		/// Required so that a page break is forced after this report part.
		/// </summary>
		public bool KeepWithNext
		{
			get { return false; }
		}

		#endregion

		#region Report Events

		private void OnFormatSection(object sender, System.EventArgs e)
		{
			// This runs before the graph is built, so the stored properties win over any
			// constructor argument.
			LoadParameters();
			// Stretches the picture across the full printable width of the report.
			_SignalOverviewImage.Width = base.PrintWidth;

			// Produce overview graph
			Period p = new Periods(Context.AnalysisPeriods).Enclosing;
			HypnogramViewControl graph = new HypnogramViewControl(p);

			// Without a group, the graph is drawn with no scoring groups, markers or axis label.
			if (_markerGroup != null)
			{
				//
				// Add scoring groups to graph
				//
				foreach (IEventType type in _markerGroup.Types)
					graph.AddScoringGroup(type);

				// Add overview markers
				Expression expression = _markerGroup.Types.ToExpression();
				// Statistics are limited to period p and to the expression built from the group's
				// types, so only those markers are plotted.
				IMarkerStatistics overlapResult = Context.Workspace.Statistics.Active.InAnalysis[p].Markers[expression].Merged.OverlappingReference;
				IFindResult items = overlapResult.Items;

				graph.SetMarkers(items);
				graph.YAxisLabel = _markerGroup.Label;
			}

			// Render
			Graphics g = graph.CreateGraphics();
			// Converts pixels to report inches. For example, 100 px at DpiY 96 gives about 1.04
			// in, which the next statement turns back into a truncated size of about 100 px.
			_SignalOverviewImage.Height = (1.0f * _graphHeight) / g.DpiY;
			graph.Size = Size.Truncate(
				new SizeF(
					_SignalOverviewImage.Width * g.DpiX, 
					_SignalOverviewImage.Height * g.DpiY));

			// The device context serves as the reference device for the metafile and must be
			// released before g is disposed.
			IntPtr hdc = g.GetHdc();
			// Mono: libgdiplus records nothing into a metafile (an empty 0x0 one that saves nothing); a bitmap of the graph's size takes the drawing
			Image file = Type.GetType("Mono.Runtime") == null ? (Image)new Metafile(hdc, EmfType.EmfOnly) : new Bitmap(graph.Width, graph.Height);
			using (Graphics graph_g = Graphics.FromImage(file))
			{
				graph.RenderTo(graph_g);
			}
			
			g.ReleaseHdc(hdc);
			g.Dispose();

			// Zoom fits the rendered image into the picture bounds while keeping its aspect ratio.
			_SignalOverviewImage.SizeMode = SizeModes.Zoom;
			_SignalOverviewImage.Image = file;

			// Explicitly dispose all resources, because component finalizers get called out of order
			graph.Dispose();
		}

		#endregion

		#region Methods

		private void LoadParameters()
		{
			// Graph height
			if (Context.Properties.ValueExists("GraphHeight", typeof(int)))
			{
				// The cast is safe only because ValueExists confirmed an int value.
				_graphHeight = (int)(Context.Properties["GraphHeight"]);
			}

			// Marker Group
			if (Context.Properties.ValueExists("MarkerGroup", typeof(string)))
			{
				_markerGroup = Context.Workspace.Application.Events.Groups[(string)(Context.Properties["MarkerGroup"])];
			}
		}

		private IEventGroup SelectDefaultGroup()
		{
			// Priority 1: Find event groups containing scoring markers

			foreach (MarkerKey key in Context.Workspace.Recording.Scorings.Active.MarkerKeys)
			{
				IEventType type = Context.Workspace.Application.Events.Types[key.Type];

				if (type.IsScoring)
				{
					IEventGroup[] found = Context.Workspace.Application.Events.Groups.Find(type.Type);

					if (found.Length > 0)
						return found[0];
				}
			}

			// Priority 2: First event group that has scoring events
			if (Context.Workspace.Application.Events.Groups.Count > 0)
			{
				foreach (IEventGroup group in Context.Workspace.Application.Events.Groups)
				{
					if (group.HasScoringEvents)
						return group;
				}
			}
			// Priority 3: None
			return null;
		}

		#endregion

		#region IReportPart Members

		/// <summary>
		/// Both the Format handler and LoadParameters dereference this, so it must be assigned
		/// before the report is formatted.
		/// </summary>
		public IReportContext Context
		{
			get { return _context; }
			set { _context = value; }
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			new System.Resources.ResourceManager(typeof(HypnogramSubReport));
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
			this.detail.Height = 0.2395833F;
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
			// HypnogramSubReport
			// 
			this.MasterReport = false;
			this.PageSettings.Margins.Bottom = 0.2F;
			this.PageSettings.Margins.Left = 0.2F;
			this.PageSettings.Margins.Right = 0.2F;
			this.PageSettings.Margins.Top = 0.2F;
			this.PageSettings.MirrorMargins = true;
			this.PageSettings.PaperHeight = 11.69F;
			this.PageSettings.PaperWidth = 8.27F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font" +
									"-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; " +
									"", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this._SignalOverviewImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}



		#endregion
	}
}
