/*
 * Turns an XML description of stacked trend graphs into a single image for a given period.
 * RenderGraph parses the description into graph entries (a type plus a property bag), builds one
 * time-graph control per entry from workspace data, then draws the controls top to bottom into a
 * metafile or, under Mono, a bitmap. The entry list is instance state that LoadProperties fills
 * and CreateGraphs gives controls, so the two must run in that order before drawing. Each Create
 * method reads optional properties, falls back to its own defaults and hides the X axis; at render
 * time only the bottom graph gets one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;
using System.Drawing.Imaging;
using BraneRix.UI.Core;
using BraneRix.CommonStrings;
using Constants = BraneRix.ComponentModel.Constants;

namespace BraneRix.UI.Forms.Controls
{
    public class TrendViewGenerator
    {
        #region Constructor (1)

        /// <summary>
        /// Creates a trend view generator
        /// </summary>
        /// <param name="workspace">Workspace</param>
        public TrendViewGenerator(IWorkspace workspace)
        {
            // The workspace supplies everything the graphs show: application settings, event types
            // and signal groups, the recording's scorings and signals, and statistics.
            _workspace = workspace;
        }

        #endregion Constructor

        #region Static (1)

        /// <summary>
        /// Names of the description's elements and property keys, matching the string literals that
        /// LoadProperties and the Create methods read, plus string forms of default values.
        /// </summary>
        internal static class Schema
        {
            internal const string TrendOverview = "TrendOverview";
            internal const string Type = "Type";
            internal const string Properties = "Properties";

            internal const string Graph = "Graph";
            internal const string MarkerTypes = "MarkerTypes";
            internal const string GraphHeight = "GraphHeight";
            internal const string AxisHigh = "AxisHigh";
            internal const string AxisLow = "AxisLow";
            internal const string ShowLegend = "ShowLegend";

            internal const string GraphHeightValue = "100";
            internal const string AxisHighValue = "100";
            internal const string AxisLowValue = "0";

            internal const string MarkerGroup = "MarkerGroup";
            internal const string UseSignalGroup = "UseSignalGroup";
            internal const string InputSignalGroup = "InputSignalGroup";
            internal const string InputSignalType = "InputSignalType";
            internal const string SignalColor = "SignalColor";
            internal const string AutoScale = "AutoScale";
        }

        #endregion Static

        #region Properties (1)

        /// <summary>
        /// Gets the graph entries
        /// </summary>
        private List<GraphEntry> _graphEntries = new List<GraphEntry>();

        #endregion Properties

        #region Methods (6)

        // Public Methods (2) 

        /// <summary>
        /// Renders a graph to an Image using the specified width
        /// </summary>
        /// <param name="description">Graph description</param>
        /// <param name="width">Graph width</param>
        /// <param name="period">Period to display</param>
        /// <param name="invalidPeriods">Invalid periods</param>
        /// <returns></returns>
        public Image RenderGraph(string description, float width, Period period, Periods invalidPeriods)
        {
            // Parses the description into _graphEntries; if that yields no entries there is
            // nothing to draw and null is returned.
            LoadProperties(description);
            if (this._graphEntries.Count == 0)
            {
                return null;
            }
            CreateGraphs(period);

            // Total image height is 20 pixels of extra room, plus every graph's height, plus the
            // gap term; with two graphs of 100 pixels: 20 + 200 + 3 * 2 - 1 = 225.
            float heigth = 20; //title
            foreach (GraphEntry entry in this._graphEntries)
            {
                heigth += entry.Control.Height;
            }
            heigth += 3 * _graphEntries.Count - 1;

            // Only the bottom graph grows by 20 pixels and shows its X axis, so one time axis
            // appears under the whole stack; this runs after the height sum, which already holds
            // 20 spare pixels.
            Size size = _graphEntries[_graphEntries.Count - 1].Control.Size;

            _graphEntries[_graphEntries.Count - 1].Control.Size = new Size(size.Width, size.Height + 20);
            _graphEntries[_graphEntries.Count - 1].Control.ShowXAxis = true;

            // A throwaway control supplies a screen Graphics whose device context is the reference
            // for the metafile; that HDC stays held until drawing ends and must be released before
            // the Graphics is disposed.
            Control ctl = new Control();

            Graphics graphics = ctl.CreateGraphics();
            IntPtr grHdc = graphics.GetHdc();
            // Mono: libgdiplus records nothing into a metafile and saves none; a bitmap of the graphs' size takes the drawing
            Image img = Type.GetType("Mono.Runtime") == null ? (Image)new Metafile(grHdc, EmfType.EmfOnly) : new Bitmap((int)width, (int)Math.Ceiling(heigth));

            using (Graphics g2 = Graphics.FromImage(img))
            {
                g2.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g2.CompositingQuality = CompositingQuality.HighQuality;
                g2.Clear(Color.White);
                int top = 0;
                // Clipping to the computed width and height bounds all drawing to the area the
                // height sum allowed for.
                g2.SetClip(RectangleF.FromLTRB(0, 0, width, heigth));
                
                //Draw background
                g2.FillRectangle(Brushes.White, RectangleF.FromLTRB(0, 0, width, heigth));

                // Each graph is stretched to the image width and drawn at its running offset; the
                // translation is undone after RenderTo so the next offset starts from the origin,
                // and top advances by the graph's height plus a 3-pixel gap.
                foreach (GraphEntry entry in this._graphEntries)
                {
                    TimeGraphBase graph = entry.Control;

                    graph.Width = (int)width;
                    
                    g2.TranslateTransform(0, top);
                    graph.RenderTo(g2);
                    g2.TranslateTransform(0, -(top));
                    top += graph.Height + 3;                    
                }
            }

            // The device context is released before the Graphics that supplied it is disposed,
            // then the throwaway control; the returned image belongs to the caller.
            graphics.ReleaseHdc(grHdc);
            graphics.Dispose();
            ctl.Dispose();
            return (Image)img;
        }

        // Private Methods (4) 

        /// <summary>
        /// Creates graphs from entry and associate period
        /// </summary>
        /// <param name="period">Period</param>
        private void CreateGraphs(Period period)
        {
            // Every GraphType member has a case here; each call replaces the entry's control with
            // a new one built for this period.
            foreach (GraphEntry entry in this._graphEntries)
            {
                switch (entry.Type)
                {
                    case GraphType.SignalGraph:
                        entry.Control = CreateSignalViewControl(entry.Properties, period);
                        break;
                    case GraphType.MarkerGraph:
                        entry.Control = CreateMarkerViewControl(entry.Properties, period);
                        break;
                    case GraphType.MarkerBarGraph:
                        entry.Control = CreateMarkerBarViewControl(entry.Properties, period);
                        break;
                    case GraphType.Hypnogram:
                        entry.Control = CreateHypnograViewControl(entry.Properties, period);
                        break;
                    case GraphType.LightDarkIndicator:
                        entry.Control = CreateNightTimeIndicatorViewControl(entry.Properties, period);
                        break;
                    case GraphType.MarkerValueGraph:
                        entry.Control = CreateMarkerValueViewConrol(entry.Properties, period);
                        break;
                }
            }
        }
        /// <summary>
        /// Loads description from XML
        /// </summary>
        /// <param name="description">The xml description</param>        
        private void LoadProperties(string description)
        {
            // A null or empty description returns before the list is cleared, so entries from a
            // previous call remain and are rendered again.
            if (!String.IsNullOrEmpty(description))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched during parsing;
                // malformed text makes LoadXml throw an XmlException.
                doc.XmlResolver = null;
                doc.LoadXml(description);
                this._graphEntries.Clear();

                if (doc.DocumentElement != null)
                {
                    // Each child of the root element is one graph; a child missing its Type or
                    // Properties element is skipped, and Type text that names no GraphType member
                    // makes Enum.Parse throw.
                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        if (node["Type"] != null && node["Properties"] != null)
                        {
                            GraphType type = (GraphType)Enum.Parse(typeof(GraphType), node["Type"].InnerText);
                            PropertyBag properties = new PropertyBag();
                            properties.ReadXml(node["Properties"]);
                            this._graphEntries.Add(new GraphEntry(type, properties));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a gray bar graph of dark hours: the night start and end come from application
        /// settings as compact ISO strings, with defaults from Constants, and SplitIntoPeriods
        /// turns them and the requested period into night periods, each becoming one marker in a
        /// single entry labelled Dark. Only GraphHeight is read, defaulting to 20 pixels.
        /// </summary>
        private TimeGraphBase CreateNightTimeIndicatorViewControl(PropertyBag propertyBag, Period period)
        {
            int graphHeigth = 20;
            if (propertyBag.ValueExists("GraphHeight", typeof(int)))
            {
                graphHeigth = (int)propertyBag["GraphHeight"];
            }
            MarkerBarViewControl mbvc = new MarkerBarViewControl(period);
            mbvc.Size = new Size(mbvc.Size.Width, graphHeigth);
            mbvc.ShowXAxis = false;

            //Calculate "night" periods from NightTimeFrom / NightTimeTo and add them to the graph
            DateTime from = _workspace.Application.Settings.GetStringValue("NightTimeFrom", Constants.Settings.DefaultNightTimeFrom).CompactISOAsDateTime();
            DateTime to = _workspace.Application.Settings.GetStringValue("NightTimeTo", Constants.Settings.DefaultNightTimeTo).CompactISOAsDateTime();
            RecordingPeriod[] nights = DateUtils.SplitIntoPeriods(period.From, period.To, from, to, "Dark", false);

            List<Marker> markers = new List<Marker>();
            foreach(RecordingPeriod p in nights)
            {
                markers.Add(new Marker(p, MarkerType.Parse("A")));
            }
            mbvc.AddMarkers(null, new MarkerEntry("Dark", markers, Color.Gray));

            return mbvc;
        }
        /// <summary>
        /// Creates a marker graph
        /// </summary>
        /// <param name="propertyBag">Properties</param>
        /// <param name="period">Period</param>
        /// <returns></returns>
        private TimeGraphBase CreateMarkerBarViewControl(PropertyBag propertyBag, Period period)
        {
            // Defaults are 100 pixels high and no marker types, which leaves the bar graph empty.
            int graphHeigth = 100;
            string markerTypes = string.Empty;

            if (propertyBag.ValueExists("GraphHeight", typeof(int)))
            {
                graphHeigth = (int)propertyBag["GraphHeight"];
            }            
            if (propertyBag.ValueExists("MarkerTypes", typeof(string)))
            {
                markerTypes = (string)propertyBag["MarkerTypes"];
            }            

            MarkerBarViewControl mbvc = new MarkerBarViewControl(period);
            mbvc.Size = new Size(mbvc.Size.Width, graphHeigth);
            mbvc.ShowXAxis = false;

            // Marker types are resolved against the application's events, and the active scoring's
            // markers in the period are split into entries with ListSeperate, unlike the marker
            // and marker-value graphs, which use ListMerged.
            if (!String.IsNullOrEmpty(markerTypes))
            {
                IEventType[] types = MarkerEntry.ParseMarkerTypes(markerTypes, _workspace.Application.Events);
                MarkerEntry[] entries = MarkerEntry.ListSeperate(types, _workspace.Recording.Scorings.Active, period);
                mbvc.AddMarkers(types, entries);
            }
            return mbvc;
        }
        /// <summary>
        /// Builds a hypnogram from the event group named by MarkerGroup; without that key the
        /// control gets no scoring groups, no markers and no Y-axis label.
        /// </summary>
        private TimeGraphBase CreateHypnograViewControl(PropertyBag propertyBag, Period period)
        {
            IEventGroup markerGroup = null;
            int graphHeigth = 100;
           
            if (propertyBag.ValueExists("GraphHeight", typeof(int)))
            {
                graphHeigth = (int)propertyBag["GraphHeight"];
            }
            if (propertyBag.ValueExists("MarkerGroup", typeof(string)))
            {
                markerGroup = _workspace.Application.Events.Groups[(string)propertyBag["MarkerGroup"]];
            }

            HypnogramViewControl hypnogram = new HypnogramViewControl(period);
            hypnogram.Size = new Size(hypnogram.Size.Width, graphHeigth);

            if (markerGroup != null)
            {
                // Each event type in the group becomes a scoring group; the markers then come from
                // the active statistics for this period, selected by an expression built from the
                // group's types and taken merged.
                foreach (IEventType type in markerGroup.Types)
                {
                    hypnogram.AddScoringGroup(type);
                }
                Expression expr = markerGroup.Types.ToExpression();
                hypnogram.SetMarkers(_workspace.Statistics.Active.InAnalysis[period].Markers[expr].Merged.Items);
                hypnogram.YAxisLabel = markerGroup.Label;
            }
            
            hypnogram.ShowXAxis = false;
            return hypnogram;
        }
        /// <summary>
        /// Creates a marker graph
        /// </summary>
        /// <param name="propertyBag">Properties</param>
        /// <param name="period">Period</param>
        /// <returns></returns>
        private TimeGraphBase CreateMarkerViewControl(PropertyBag propertyBag, Period period)
        {
            // Defaults are an axis top of 120, a shown legend, 100 pixels of height and no marker
            // types; the Y axis is labelled as a duration in seconds.
            double axisHigh = 120;
            bool showLegend = true;
            int graphHeigth = 100;
            string markerTypes = string.Empty;

            if (propertyBag.ValueExists("AxisHigh", typeof(double)))
            {
                axisHigh = (double)propertyBag["AxisHigh"];
            }
            if (propertyBag.ValueExists("GraphHeight", typeof(int)))
            {
                graphHeigth = (int)propertyBag["GraphHeight"];
            }
            if (propertyBag.ValueExists("ShowLegend", typeof(bool)))
            {
                showLegend = (bool)propertyBag["ShowLegend"];
            }
            if (propertyBag.ValueExists("MarkerTypes", typeof(string)))
            {
                markerTypes = (string)propertyBag["MarkerTypes"];
            }
            
            MarkerViewControl mvc = new MarkerViewControl(period, axisHigh);
            mvc.Size = new Size(mvc.Size.Width, graphHeigth);
            mvc.ShowXAxis = false;
            mvc.ShowLegend = showLegend;
            mvc.YAxisLabel = Strings.Duration;
            mvc.YAxisUnit = Strings.Second;

            // Marker types are resolved against the application's events, and the active scoring's
            // markers in the period are merged into entries by ListMerged.
            if (!String.IsNullOrEmpty(markerTypes))
            {
                IEventType[] types = MarkerEntry.ParseMarkerTypes(markerTypes, _workspace.Application.Events);
                mvc.AddMarkers(types, MarkerEntry.ListMerged(types,
                  _workspace.Recording.Scorings.Active,
                  period));
            }
            return mvc;
        }
        /// <summary>
        /// Creates a signal graph
        /// </summary>
        /// <param name="propertyBag">Properties</param>
        /// <param name="period">Period</param>
        /// <returns></returns>
        private TimeGraphBase CreateSignalViewControl(PropertyBag propertyBag, Period period)
        {
            // Defaults are to pick the signal by group, auto-scale, draw in black at 100 pixels
            // high, with a manual axis from 0 to 1.
            bool useGroup = true;
            bool autoScale = true;
            ISignalGroup inputSignalGroup = null;
            SignalType inputSignalType = null;
            int graphHeigth = 100;
            Color signalColor = Color.Black;
            double axisHigh = 1;
            double axisLow = 0;

            if (propertyBag.ValueExists("UseSignalGroup", typeof(bool)))
            {
                useGroup = (bool)propertyBag["UseSignalGroup"];
            }
            // An empty group or type name counts as absent, leaving its selector null.
            if (propertyBag.ValueExists("InputSignalGroup", typeof(string)))
            {
                string signalGroup = (string)propertyBag["InputSignalGroup"];
                if (!string.IsNullOrEmpty(signalGroup))
                {
                    inputSignalGroup = _workspace.Application.SignalTypes.Groups.Find(signalGroup);
                }
            }
            if (propertyBag.ValueExists("InputSignalType", typeof(string)))
            {
                string type = (string)propertyBag["InputSignalType"];
                if (!string.IsNullOrEmpty(type))
                {
                    inputSignalType = SignalType.Parse(type);
                }
            }
            if (propertyBag.ValueExists("GraphHeight", typeof(int)))
            {
                graphHeigth = (int)propertyBag["GraphHeight"];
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
          
            // UseSignalGroup decides which selector counts, the group when true and the signal
            // type when false, and the other is ignored; if the chosen selector is absent, signal
            // stays null and the control is initialized without a signal.
            if (useGroup)
            {
                if (inputSignalGroup != null)
                {
                    signal = _workspace.Recording.Signals.FindInGroup(inputSignalGroup);
                }
            }
            else
            {
                if (inputSignalType != null)
                {
                    signal = _workspace.Recording.Signals[inputSignalType];
                }
            }
            
            SignalViewControl svc = new SignalViewControl();
            svc.SignalColor = signalColor;
            svc.Initialize(signal, period);            
            // Auto-scaling fits the Y axis to the signal's sampled minimum and maximum within the
            // period, and with no signal the axis keeps what Initialize set; AxisLow and AxisHigh
            // apply only when AutoScale is false.
            if (autoScale)
            {
                if (signal != null)
                {
                    double signalLow, signalHigh;
                    signal.GetSampledMinMax(period.From, period.To, out signalLow, out signalHigh);
                    svc.YAxis.SetLowHigh(signalLow, signalHigh);
                }
            }
            else
            {
                svc.YAxis.SetLowHigh(axisLow, axisHigh);
            }
            svc.Size = new Size(svc.Size.Width, graphHeigth);
            svc.ShowXAxis = false;

            return svc;
        }
        /// <summary>
        /// Creates a marker value graph
        /// </summary>
        /// <param name="propertyBag">Properties</param>
        /// <param name="period">Period</param>
        /// <returns></returns>
        private TimeGraphBase CreateMarkerValueViewConrol(PropertyBag propertyBag, Period period)
        {
            // Defaults are an axis from 0 to 100, a shown legend, 100 pixels of height and no
            // marker types.
            double axisHigh = 100;
            double axisLow = 0;
            bool showLegend = true;
            int graphHeigth = 100;
            string markerTypes = string.Empty;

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
                graphHeigth = (int)propertyBag["GraphHeight"];
            }
            if (propertyBag.ValueExists("ShowLegend", typeof(bool)))
            {
                showLegend = (bool)propertyBag["ShowLegend"];
            }
            if (propertyBag.ValueExists("MarkerTypes", typeof(string)))
            {
                markerTypes = (string)propertyBag["MarkerTypes"];
            }

            MarkerValueControl mvc = new MarkerValueControl(period, axisHigh, axisLow);
            // The control raises GetMarkerValues to ask for each marker's low and high values,
            // which control_GetMarkerValues answers from the recording's signals.
            mvc.GetMarkerValues += new EventHandler<MarkerValueEventArgs>(control_GetMarkerValues);
            mvc.Size = new Size(mvc.Size.Width, graphHeigth);
            mvc.ShowXAxis = false;
            mvc.ShowLegend = showLegend;
            mvc.YAxisLabel = "Max/Min";
            mvc.YAxisUnit = string.Empty;

            if (!String.IsNullOrEmpty(markerTypes))
            {
                IEventType[] types = MarkerEntry.ParseMarkerTypes(markerTypes, _workspace.Application.Events);
                mvc.AddMarkers(types, MarkerEntry.ListMerged(types,
                  _workspace.Recording.Scorings.Active,
                  period));
            }
            return mvc;
        }
        private void control_GetMarkerValues(object sender, MarkerValueEventArgs e)
        {
            // The marker key's location selects the signal, and its minimum and maximum over the
            // marker's own period become the low and high values; with no matching signal the
            // event arguments stay as the control set them.
            ISignal sig = _workspace.Recording.Signals[e.Marker.Key.Location];
            if (sig != null)
            {
                double low, high;
                sig.GetMinMax(e.Marker.Period.From, e.Marker.Period.To, out low, out high);
                e.LowValue = low;
                e.HighValue = high;
            }
        }
        #endregion Methods

        #region Fields (1)

        /// <summary>
        /// Holds the workspace
        /// </summary>
        private IWorkspace _workspace;

        #endregion

        #region Nested classes

        /// <summary>
        /// Pairs a parsed graph type with its property bag; Control stays empty until CreateGraphs
        /// fills it and is replaced on every render.
        /// </summary>
        private class GraphEntry
        {
            public PropertyBag Properties { get; private set; }
            public GraphType Type { get; private set; }
            public TimeGraphBase Control { get; set; }

            /// <summary>
            /// Creates a graph entry
            /// </summary>
            /// <param name="type">Graph type</param>
            /// <param name="properties">Properties</param>
            public GraphEntry(GraphType type, PropertyBag properties)
            {
                this.Properties = properties;
                this.Type = type;
            }
        }

        #endregion Nested classes

        /// <summary>
        /// Graph types
        /// </summary>
        public enum GraphType
        {
            /// <summary>
            /// Members are matched by name against each Type element's text, so renaming one breaks
            /// stored descriptions.
            /// </summary>
            SignalGraph,
            MarkerGraph,
            MarkerBarGraph,
            Hypnogram,
            LightDarkIndicator,
            MarkerValueGraph
        }
    }
}
