/*
 * Builds a report section that draws a vertical stack of time graphs (signals, markers,
 * hypnograms, positions, dark periods) into one picture. When the detail section formats,
 * LoadProperties reads graph definitions from an XML string in the report context. CreateGraphs
 * turns each definition into a configured graph control through the matching Create method, and
 * all of them share the chosen period and the invalid-signal periods. OnFormatSection then renders
 * the controls one below another into a metafile, or into a bitmap on Mono, and hands that image
 * to the picture control. The Context must be set before the report runs, since every step reads
 * the workspace through it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using DataDynamics.ActiveReports;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;
using Constants = BraneRix.ComponentModel.Constants;
using BraneRix.CommonStrings;
using Lorvitor.DataManagementFW.EventTypes;
using BraneRix.ReportEngine;
using BraneRix.ReportingSheets.Subreports;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Win32;

using Lorvitor.ScoringEngine.Core;

namespace BraneRix.ReportingSheets
{
	public class SignalOverviewSubReport : ActiveReport, IReportPart
	{
		#region Declared

		/// <summary>
		/// Graph definitions parsed from the context XML; cleared and refilled on each format pass.
		/// </summary>
		private readonly System.Collections.Generic.List<GraphEntry> _graphEntries = new System.Collections.Generic.List<GraphEntry>();
		/// <summary>
		/// Controls built from _graphEntries, in the same order, skipping entries whose type has no
		/// Create method.
		/// </summary>
		private readonly System.Collections.Generic.List<TimeGraphBase> _timeGraphs = new System.Collections.Generic.List<TimeGraphBase>();

		private IReportContext _context;
		/// <summary>
		/// Time span shared by every graph: the active period, or the enclosing span of a non-empty
		/// analysis period.
		/// </summary>
		private Period _period;
		/// <summary>
		/// Invalid-signal periods within _period, handed to every created graph.
		/// </summary>
		private Periods _invalidPeriods;

		#endregion
		#region Constructor

		/// <summary>
		/// Translations are applied after InitializeComponent because the detail controls exist
		/// only once it has run.
		/// </summary>
		public SignalOverviewSubReport()
		{
			InitializeComponent();
			Utils.UpdateTranslations(detail.Controls);
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Always false, so this part never asks to be kept with the following report part.
		/// </summary>
		public bool KeepWithNext
		{
			get { return false; }
		}

		#endregion
		#region Methods

		/// <summary>
		/// Runs on the detail section's Format event, wired in InitializeComponent. If the
		/// workspace is not loaded or no graphs are defined, only the picture width changes. Any
		/// exception thrown during the pass is caught and ignored, which leaves the picture without
		/// a new image.
		/// </summary>
		private void OnFormatSection(object sender, EventArgs e)
		{
			try
			{
				_graphEntries.Clear();
				_timeGraphs.Clear();
				LoadProperties();
				// The picture spans the full print width, in inches; later this width is converted
				// to pixels for rendering.
				trandOverViewImage.Width = PrintWidth;

				if (Context.Workspace.IsLoaded && _graphEntries.Count > 0)
				{
					_period = _context.Workspace.Periods.Active;

					if (Context.Workspace.Periods.Analysis != null && !Context.Workspace.Periods.Analysis.IsEmpty)
					{
						_period = Context.Workspace.Periods.Analysis.Enclosing;
					}

					_invalidPeriods = Context.Workspace.Statistics.Active.InAnalysis[_period][FullTypes.Signal.Invalid].Periods.Content;

					CreateGraphs();

					if (_timeGraphs.Count > 0)
					{
						// Heights are in screen pixels. The sum starts at 20, the same amount
						// later added to the last graph, because that graph grows only after the
						// sum is taken. A 3-pixel gap is also counted per graph. With two
						// 100-pixel graphs the total is 20 + 200 + 3*2 - 1 = 225.
						float totalHeight = 20;
						float totalWidth;

						foreach (var control in _timeGraphs)
						{
							totalHeight += control.Size.Height;
						}

						totalHeight += 3 * _timeGraphs.Count - 1;
						// The last graph gets 20 extra pixels and is the only one to show its time
						// axis, so the stack shares one axis at the bottom.
						var lastGraph = _timeGraphs[_graphEntries.Count - 1];
						lastGraph.Size = new Size(lastGraph.Size.Width, lastGraph.Size.Height + 20);
						lastGraph.ShowXAxis = true;

						// A throwaway control supplies a screen Graphics, which gives the DPI for
						// converting between inches and pixels and the device context the metafile
						// is recorded against.
						var dc = new Control();
						{
							var graphics = dc.CreateGraphics();
							// Pixels to inches: at 96 DPI a 225-pixel stack gives a picture about
							// 2.34 inches high. Inches to pixels: a width of 6.510417 inches
							// becomes 625 pixels.
							trandOverViewImage.Height = totalHeight / graphics.DpiY;
							totalWidth = trandOverViewImage.Width * graphics.DpiX;

							var hdc = graphics.GetHdc();

							// Records into an enhanced metafile referenced to the screen device,
							// so the report gets vector drawing commands rather than a bitmap.
							// Mono: libgdiplus records nothing into a metafile (an empty 0x0 one that saves nothing); a bitmap of the graphs' stack's size takes the drawing
							var metafile = Type.GetType("Mono.Runtime") == null ? (Image)new Metafile(hdc, EmfType.EmfOnly) : new Bitmap((int)totalWidth, (int)Math.Ceiling(totalHeight));

							using (var metaGraphics = Graphics.FromImage(metafile))
							{
								try
								{
									metaGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
									metaGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

									int offset = 0;
									// Clipping to the computed stack size keeps drawing inside the
									// image area.
									metaGraphics.SetClip(RectangleF.FromLTRB(0, 0, totalWidth, totalHeight));
									foreach (var control in _timeGraphs)
									{
										// Every graph is drawn at the full pixel width, so all
										// graphs line up on the same time scale.
										control.Width = (int)totalWidth;
										// Each graph is drawn shifted down by the running offset,
										// and the shift is undone afterwards so the next offset
										// applies from the top. The offset grows by the graph's
										// height plus the same 3-pixel gap counted in totalHeight.
										metaGraphics.TranslateTransform(0, offset);
										control.RenderTo(metaGraphics);
										metaGraphics.TranslateTransform(0, -offset);

										offset += control.Height + 3;
									}
								}
								finally
								{
									metaGraphics.Dispose();
								}

								// The device context is released back before the screen Graphics
								// and its control are disposed.
								graphics.ReleaseHdc(hdc);
								graphics.Dispose();
								dc.Dispose();

								// Stretch scales the pixel-sized drawing into the picture's
								// inch-sized box.
								trandOverViewImage.SizeMode = SizeModes.Stretch;
								trandOverViewImage.Image = metafile;
							}
						}
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// Maps each entry type to its Create method. Every created control receives the shared
		/// invalid periods, so all graphs mark the same invalid spans.
		/// </summary>
		private void CreateGraphs()
		{
			TimeGraphBase control;
			foreach (var entry in _graphEntries)
			{
				control = null;

				switch (entry.Type)
				{
					case GraphEntry.GraphType.SignalGraph:
						control = CreateSignalViewControl(entry.Properties);
						break;

					case GraphEntry.GraphType.MarkerGraph:
						control = CreateMarkerViewControl(entry.Properties);
						break;

					case GraphEntry.GraphType.MarkerBarGraph:
						control = CreateMarkerBarViewControl(entry.Properties);
						break;

					case GraphEntry.GraphType.Hypnogram:
						control = CreateHypnograViewControl(entry.Properties);
						break;

					case GraphEntry.GraphType.LightDarkIndicator:
						control = CreateNightTimeIndicatorViewControl(entry.Properties);
						break;

					case GraphEntry.GraphType.MarkerValueGraph:
						control = CreateMarkerValueViewConrol(entry.Properties);
						break;

					case GraphEntry.GraphType.PositionGraph:
						control = CreatePositionViewControl(entry.Properties);
						break;
				}

				if (control != null)
				{
					control.InvalidPeriods = _invalidPeriods;
					_timeGraphs.Add(control);
				}
			}
		}

		/// <summary>
		/// Draws body position as steps on a hypnogram control. The five position groups are added
		/// in a fixed order, and only supine can be highlighted, through AccentSupinePosition.
		/// Height defaults to 100 pixels unless GraphHeight is given.
		/// </summary>
		private TimeGraphBase CreatePositionViewControl(PropertyBag propertyBag)
		{
			var height = 100;
			var supineDarkEntry = false;

			if (propertyBag.ValueExists("AccentSupinePosition", typeof(bool)))
			{
				supineDarkEntry = (bool)propertyBag["AccentSupinePosition"];
			}

			if (propertyBag.ValueExists("GraphHeight", typeof(int)))
			{
				height = (int)propertyBag["GraphHeight"];
			}

			var control = new HypnogramViewControl(_period);
			control.Size = new Size(control.Size.Width, height);

			// With highlighting on, supine gets a dark green type in place of its registered one.
			AddGroup(control, FullTypes.Position.Supine, supineDarkEntry);
			AddGroup(control, FullTypes.Position.Left, false);
			AddGroup(control, FullTypes.Position.Prone, false);
			AddGroup(control, FullTypes.Position.Right, false);
			AddGroup(control, FullTypes.Position.Unknown, false);

			control.SetMarkers(Context.Statistics[_period].Markers[Types.Position].Merged.Items);
			control.YAxisLabel = Strings.Position;
			control.ShowXAxis = false;

			return control;
		}

		/// <summary>
		/// Looks up the registered event type. When highlight is set, it substitutes a newly
		/// created position type with the same name and label but colored dark green.
		/// </summary>
		private void AddGroup(HypnogramViewControl control, MarkerType markerType, bool highlight)
		{
			var markerInfo = _context.Workspace.Application.Events.Types[markerType];

			if (highlight)
			{
				markerInfo = EventUtilities.CreatePositionType(markerType.Name, markerInfo.Properties.Label, Color.DarkGreen);
			}

			control.AddScoringGroup(markerInfo);
		}

		/// <summary>
		/// Builds a min/max graph for the marker types listed in MarkerTypes. The y axis runs from
		/// AxisLow to AxisHigh, by default 0 to 100. The values per marker come from
		/// control_GetMarkerValues.
		/// </summary>
		private TimeGraphBase CreateMarkerValueViewConrol(PropertyBag propertyBag)
		{
			var height = 100;
			var axisHigh = 100d;
			var axisLow = 0d;
			var showLegend = true;
			var markerTypes = string.Empty;

			if (propertyBag.ValueExists("AxisHigh", typeof(double)))
			{
				axisHigh = (double)propertyBag["AxisHigh"];
			}

			if (propertyBag.ValueExists("AxisLow", typeof(double)))
			{
				axisLow = (double)propertyBag["AxisLow"];
			}

			if (propertyBag.ValueExists("GraphHeight", typeof(int)))
			{
				height = (int)propertyBag["GraphHeight"];
			}

			if (propertyBag.ValueExists("ShowLegend", typeof(bool)))
			{
				showLegend = (bool)propertyBag["ShowLegend"];
			}

			if (propertyBag.ValueExists("MarkerTypes", typeof(string)))
			{
				markerTypes = (string)propertyBag["MarkerTypes"];
			}

			var control = new MarkerValueControl(_period, axisHigh, axisLow);
			control.GetMarkerValues += control_GetMarkerValues;

			control.Size = new Size(control.Size.Width, height);
			control.ShowXAxis = false;
			control.ShowLegend = showLegend;
			control.YAxisLabel = "Max/Min";
			control.YAxisUnit = string.Empty;

			if (!string.IsNullOrEmpty(markerTypes))
			{
				// Types are separated by semicolons and empty pieces are dropped, so "A;;B;"
				// yields two types. Names with no registered type are skipped.
				var types = markerTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var type in types)
				{
					var infoType = Context.Workspace.Application.Events.Types[MarkerType.Parse(type)];

					if (infoType != null)
					{
						var res = Context.Workspace.Recording.Scorings.Active.Find(_period, infoType.Type);
						control.AddMarker(infoType, new MarkerEntry(infoType.Properties.Label, res.ToMarkers(), infoType.Properties.CaptionColor));
					}
				}
			}

			return control;
		}

		/// <summary>
		/// Answers the control's request for a marker's value range with the min and max of the
		/// signal at the marker's location over the marker's own span. If no signal is found there,
		/// the event arguments are left unchanged.
		/// </summary>
		private void control_GetMarkerValues(object sender, MarkerValueEventArgs e)
		{
			var signal = _context.Workspace.Recording.Signals[e.Marker.Key.Location];

			if (signal != null)
			{
				double min, max;
				signal.GetMinMax(e.Marker.Period.From, e.Marker.Period.To, out min, out max);
				e.LowValue = min;
				e.HighValue = max;
			}
		}

		/// <summary>
		/// Builds a thin bar, 20 pixels by default, that marks dark periods. The night start and
		/// end come from application settings in compact ISO form, with defaults, and are split
		/// across _period into separate spans.
		/// </summary>
		private TimeGraphBase CreateNightTimeIndicatorViewControl(PropertyBag propertyBag)
		{
			var height = 20;

			if (propertyBag.ValueExists("GraphHeight", typeof(int)))
			{
				height = (int)propertyBag["GraphHeight"];
			}

			var control = new MarkerBarViewControl(_period);
			control.Size = new Size(control.Size.Width, height);
			control.ShowXAxis = false;

			var from = _context.Workspace.Application.Settings.GetStringValue("NightTimeFrom", Constants.Settings.DefaultNightTimeFrom).CompactISOAsDateTime();
			var to = _context.Workspace.Application.Settings.GetStringValue("NightTimeTo", Constants.Settings.DefaultNightTimeTo).CompactISOAsDateTime();
			var periods = DateUtils.SplitIntoPeriods(_period.From, _period.To, from, to, "Dark", false);


			var markers = new System.Collections.Generic.List<Marker>();
			foreach (var period in periods)
			{
				markers.Add(new Marker(period, MarkerType.Parse("A")));
			}

			// All dark spans go into one gray entry with no event type attached.
			control.AddMarkers((IEventType)null, new MarkerEntry("Dark", markers, Color.Gray));

			return control;
		}

		/// <summary>
		/// Builds a bar graph from MarkerTypes. A plain entry adds one bar for that marker type. An
		/// entry starting "class:" adds one joined bar covering every type in that class: for
		/// "class:Foo", Substring(6) removes the 6-character prefix and looks up "Foo". Unknown
		/// classes and types are skipped.
		/// </summary>
		private TimeGraphBase CreateMarkerBarViewControl(PropertyBag propertyBag)
		{
			var height = 100;
			var markerTypes = string.Empty;

			if (propertyBag.ValueExists("GraphHeight", typeof(int)))
			{
				height = (int)propertyBag["GraphHeight"];
			}

			if (propertyBag.ValueExists("MarkerTypes", typeof(string)))
			{
				markerTypes = (string)propertyBag["MarkerTypes"];
			}

			var control = new MarkerBarViewControl(_period);
			control.Size = new Size(control.Size.Width, height);
			control.ShowXAxis = false;

			if (!string.IsNullOrEmpty(markerTypes))
			{
				var types = markerTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var type in types)
				{
					if (type.StartsWith("class:"))
					{
						var markerClass = Context.Workspace.Application.Events.Classes[type.Substring(6)];
						var classTypes = new System.Collections.Generic.List<MarkerType>();

						if (markerClass != null)
						{
							var infoTypes = Context.Workspace.Application.Events.Types.Find(markerClass);

							foreach (var markInfo in infoTypes)
							{
								classTypes.Add(markInfo.Type);
							}

							// The class's types are combined into one expression, so a single
							// search returns markers of all of them.
							var expression = classTypes.ToArray().ToExpression();

							var result = Context.Workspace.Recording.Scorings.Active.Find(_period, expression);

							control.AddMarkers(infoTypes, new[] { MarkerEntry.Join(markerClass.Name, infoTypes, result.ToMarkers()) });
						}
					}
					else
					{
						var infoType = Context.Workspace.Application.Events.Types[MarkerType.Parse(type)];

						if (infoType != null)
						{
							var result = Context.Workspace.Recording.Scorings.Active.Find(_period, infoType.Type);

							control.AddMarkers(infoType, new MarkerEntry(infoType.Properties.Label, result.ToMarkers(), infoType.Properties.CaptionColor));
						}
					}
				}
			}

			return control;
		}

		/// <summary>
		/// Builds a hypnogram from the event group named in MarkerGroup, adding each type of the
		/// group as a level. If no group is given or it cannot be found, the control is returned
		/// with no levels, markers or axis label.
		/// </summary>
		private TimeGraphBase CreateHypnograViewControl(PropertyBag propertyBag)
		{
			IEventGroup group = null;
			var height = 100;

			if (propertyBag.ValueExists("GraphHeight", typeof(int)))
			{
				height = (int)propertyBag["GraphHeight"];
			}

			if (propertyBag.ValueExists("MarkerGroup", typeof(string)))
			{
				group = _context.Workspace.Application.Events.Groups[(string)propertyBag["MarkerGroup"]];
			}

			var control = new HypnogramViewControl(_period);
			control.Size = new Size(control.Size.Width, height);

			if (group != null)
			{
				foreach (var markerInfo in group.Types)
				{
					control.AddScoringGroup(markerInfo);
				}

				var infoTypes = group.Types.ToExpression();
				control.SetMarkers(Context.Statistics[_period].Markers[infoTypes].Merged.Items);
				control.YAxisLabel = group.Label;
			}

			control.ShowXAxis = false;

			return control;
		}

		/// <summary>
		/// Builds a duration graph. The AxisHigh property sets the maximum duration, 120 seconds by
		/// default, rather than a value axis. The listed types that can be resolved are merged over
		/// _period from the active scoring.
		/// </summary>
		private TimeGraphBase CreateMarkerViewControl(PropertyBag propertyBag)
		{
			var duration = 120.0;
			var showLegend = true;
			var height = 100;
			var markerTypes = string.Empty;

			if (propertyBag.ValueExists("AxisHigh", typeof(double)))
			{
				duration = (double)propertyBag["AxisHigh"];
			}

			if (propertyBag.ValueExists("GraphHeight", typeof(int)))
			{
				height = (int)propertyBag["GraphHeight"];
			}

			if (propertyBag.ValueExists("ShowLegend", typeof(bool)))
			{
				showLegend = (bool)propertyBag["ShowLegend"];
			}

			if (propertyBag.ValueExists("MarkerTypes", typeof(string)))
			{
				markerTypes = (string)propertyBag["MarkerTypes"];
			}

			var control = new MarkerViewControl(_period, duration);
			control.Size = new Size(control.Size.Width, height);
			control.ShowXAxis = false;
			control.ShowLegend = showLegend;
			control.YAxisLabel = Strings.Duration;
			control.YAxisUnit = Strings.Second;

			if (!string.IsNullOrEmpty(markerTypes))
			{
				var types = markerTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				var infos = types.Select(type => Context.Workspace.Application.Events.Types[MarkerType.Parse(type)]).Where(info => info != null).ToArray();

				control.AddMarkers(infos, MarkerEntry.ListMerged(infos, Context.Workspace.Recording.Scorings.Active, _period));
			}

			return control;
		}

		/// <summary>
		/// Builds a plot of one recorded signal. When UseSignalGroup is true (the default), the
		/// first matching signal of InputSignalGroup is used; otherwise the signal of type
		/// InputSignalType is used. The signal may remain null and is still passed to Initialize.
		/// </summary>
		private TimeGraphBase CreateSignalViewControl(PropertyBag propertyBag)
		{
			var useSignalGroup = true;
			var autoScale = true;
			ISignalGroup signalGroup = null;
			SignalType signalType = null;
			var height = 100;
			var signalColor = Color.Black;
			var axisHigh = 1.0;
			var axisLow = 0.0;

			if (propertyBag.ValueExists("UseSignalGroup", typeof(bool)))
			{
				useSignalGroup = (bool)propertyBag["UseSignalGroup"];
			}

			if (propertyBag.ValueExists("InputSignalGroup", typeof(string)))
			{
				var input = (string)propertyBag["InputSignalGroup"];
				if (!string.IsNullOrEmpty(input))
				{
					signalGroup = _context.Workspace.Application.SignalTypes.Groups.Find(input);
				}
			}

			if (propertyBag.ValueExists("InputSignalType", typeof(string)))
			{
				var type = (string)propertyBag["InputSignalType"];
				if (!string.IsNullOrEmpty(type))
				{
					signalType = SignalType.Parse(type);
				}
			}

			if (propertyBag.ValueExists("GraphHeight", typeof(int)))
			{
				height = (int)propertyBag["GraphHeight"];
			}

			if (propertyBag.ValueExists("SignalColor", typeof(string)))
			{
				// FromHtml accepts forms such as "#FF0000" or a color name.
				signalColor = ColorTranslator.FromHtml((string)propertyBag["SignalColor"]);
			}

			if (propertyBag.ValueExists("AutoScale", typeof(bool)))
			{
				autoScale = (bool)propertyBag["AutoScale"];
			}

			if (propertyBag.ValueExists("AxisHigh", typeof(double)))
			{
				axisHigh = (double)propertyBag["AxisHigh"];
			}

			if (propertyBag.ValueExists("AxisLow", typeof(double)))
			{
				axisLow = (double)propertyBag["AxisLow"];
			}

			ISignal signal = null;
			if (useSignalGroup)
			{
				if (signalGroup != null)
				{
					signal = _context.Workspace.Recording.Signals.FindInGroup(signalGroup);
				}
			}
			else
			{
				if (signalType != null)
				{
					signal = _context.Workspace.Recording.Signals[signalType];
				}
			}

			var view = new SignalViewControl();
			view.SignalColor = signalColor;
			view.Initialize(signal, _period);

			// With auto scaling, the axis uses the sampled min and max over _period. With auto
			// scaling and no signal, the axis keeps the control's own range. Otherwise AxisLow and
			// AxisHigh are used, by default 0 to 1.
			if (autoScale)
			{
				if (signal != null)
				{
					double min, max;
					signal.GetSampledMinMax(_period.From, _period.To, out min, out max);
					view.YAxis.SetLowHigh(min, max);
				}
			}
			else
			{
				view.YAxis.SetLowHigh(axisLow, axisHigh);
			}

			view.Size = new Size(view.Size.Width, height);
			view.ShowXAxis = false;

			return view;
		}

		/// <summary>
		/// Reads the TrendOverview XML from the context properties. Each child of the root that has
		/// both a Type and a Properties element becomes one entry; the child's own element name is
		/// not checked. An unknown Type name makes Enum.Parse throw, which ends the whole format
		/// pass.
		/// </summary>
		private void LoadProperties()
		{
			if (Context.Properties != null && Context.Properties.ValueExists(Schema.TrendOverview, typeof(string)))
			{
				var xml = (string)Context.Properties[Schema.TrendOverview];

				if (!string.IsNullOrEmpty(xml))
				{
					var doc = new XmlDocument();
					// With no resolver, loading never fetches external entities or DTDs.
					doc.XmlResolver = null;
					doc.LoadXml(xml);

					if (doc.DocumentElement != null)
					{
						foreach (XmlNode node in doc.DocumentElement.ChildNodes)
						{
							if (node[Schema.Type] != null && node[Schema.Properties] != null)
							{
								var type = (GraphEntry.GraphType)Enum.Parse(typeof(GraphEntry.GraphType), node[Schema.Type].InnerText);
								var entry = GraphEntry.CreateFromType(type);
								if (entry != null)
								{
									var bag = new PropertyBag();
									bag.ReadXml(node[Schema.Properties]);
									entry.Properties = bag;
									_graphEntries.Add(entry);
								}
							}
						}
					}
				}
			}
		}
		#endregion

		[DllImport("gdi32.dll")]
		private static extern bool OffsetViewportOrgEx(IntPtr hdc, int nXOffset,int nYOffset, out POINT lpPoint);

		[DllImport("gdi32.dll")]
		private static extern bool SetViewportOrgEx(IntPtr hdc, int nXOffset,int nYOffset, out POINT lpPoint);

        /// <summary>
        /// When called with a zero size and a null buffer, this GDI function returns the byte count
        /// the metafile needs.
        /// </summary>
        [DllImport("gdi32")]
		public static extern int GetEnhMetaFileBits(int hemf, int cbBuffer, Byte[] lpbBuffer);
		/// <summary>
		/// Copies the raw enhanced metafile bytes to the stream in two steps: first the required
		/// size is queried, then the buffer is filled. A non-positive result from the second call
		/// raises an exception.
		/// </summary>
		private static void saveMetafile(Stream stream, Metafile metafile)
		{
			int hEnhMetafile = metafile.GetHenhmetafile().ToInt32();

			int bufferSize = GetEnhMetaFileBits(hEnhMetafile, 0, null);

			Byte[] buffer = new Byte[bufferSize];

			if(GetEnhMetaFileBits(hEnhMetafile, bufferSize, buffer) <= 0)
				throw new ApplicationException("GetEnhMetaFileBits failed");

			stream.Write(buffer, 0, bufferSize);
		}

		#region IReportPart Members

		/// <summary>
		/// Gets or sets the context.
		/// </summary>
		/// <value>The context.</value>
		public IReportContext Context
		{
			get { return _context; }
			set { _context = value; }
		}

		#endregion

		/// <summary>
		/// Element and property names used in the TrendOverview XML and in the context property
		/// lookup.
		/// </summary>
		internal static class Schema
		{
			internal const string TrendOverview = "TrendOverview";
			internal const string Type = "Type";
			internal const string Properties = "Properties";
			internal const string Graph = "Graph";
		}

		#region Component Designer generated code

		private Detail detail;
		private Container components;
		private Picture _SignalOverviewImage;
		private Picture trandOverViewImage;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates one detail section that contains only the overview picture, and hooks its Format
		/// event to OnFormatSection. The page is A4 (8.27 by 11.69 inches) with a print width of
		/// about 6.51 inches.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SignalOverviewSubReport));
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.trandOverViewImage = new DataDynamics.ActiveReports.Picture();
            ((System.ComponentModel.ISupportInitialize)(this.trandOverViewImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.trandOverViewImage});
            this.detail.Height = 0.2395833F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnFormatSection);
            // 
            // trandOverViewImage
            // 
            this.trandOverViewImage.Border.BottomColor = System.Drawing.Color.Black;
            this.trandOverViewImage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.trandOverViewImage.Border.LeftColor = System.Drawing.Color.Black;
            this.trandOverViewImage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.trandOverViewImage.Border.RightColor = System.Drawing.Color.Black;
            this.trandOverViewImage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.trandOverViewImage.Border.TopColor = System.Drawing.Color.Black;
            this.trandOverViewImage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.trandOverViewImage.Height = 0.125F;
            this.trandOverViewImage.Image = null;
            this.trandOverViewImage.ImageData = null;
            this.trandOverViewImage.Left = 0F;
            this.trandOverViewImage.LineWeight = 0F;
            this.trandOverViewImage.Name = "trandOverViewImage";
            this.trandOverViewImage.Top = 0.0625F;
            this.trandOverViewImage.Width = 6.5F;
            // 
            // SignalOverviewSubReport
            // 
            this.MasterReport = false;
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
            ((System.ComponentModel.ISupportInitialize)(this.trandOverViewImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

		#endregion
	}
}
