/*
 * Renders the Marker Value graph as a subreport. On each format of the detail section it reloads
 * its settings from `Context.Properties` and builds a `MarkerValueControl` over the enclosing
 * analysis period. It adds the active scoring's results for each selected marker type and draws
 * the control into an image for the picture. The control asks for each marker's low and high
 * values through `GetMarkerValues`, which reads the marker's signal over the marker's period.
 * `Context` must be set before the report is formatted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.Statistics;
using BraneRix.UI.Forms.Controls;
using System.Windows.Forms;

namespace BraneRix.ReportingSheets
{
  using CommonStrings = BraneRix.CommonStrings.Strings;

  public partial class MarkerValueSubReport : DataDynamics.ActiveReports.ActiveReport, IReportPart
  {
    private IReportContext _context;
    /// <summary>
    /// These defaults hold until a stored value of the right type replaces them, and a replaced
    /// value stays for later passes if its key is missing.
    /// </summary>
    private int _graphHeight = 100;
    private double _axisHigh = 100;
    private double _axisLow = 0;
    private bool _showLegend = true;
    private readonly List<IEventType> _markerTypes = new List<IEventType>();

    public MarkerValueSubReport()
    {
      InitializeComponent();
      Utils.UpdateTranslations(detail.Controls);
    }
    public bool KeepWithNext
    {
      get { return false; }
    }

    private void OnFormatSection(object sender, EventArgs e)
    {
      // Settings are read again on every format pass; the marker type list is cleared and filled
      // again, so a repeated pass holds each type only once.
      LoadProperties();
      // The picture spans the report's print width of about 6.51 inches.
      _SignalOverviewImage.Width = PrintWidth;

      // If the workspace is not loaded, the picture is left as it was.
      if (Context.Workspace.IsLoaded)
      {
        // The enclosing period is used both for the control's time range and for every `Find`
        // below.
        Period period = new Periods(Context.AnalysisPeriods).Enclosing;
        MarkerValueControl markerViewControl = new MarkerValueControl(period, _axisHigh, _axisLow);
        markerViewControl.GetMarkerValues += markerViewControl_GetMarkerValues;
        markerViewControl.ShowLegend = _showLegend;
        markerViewControl.YAxisLabel = "Max/Min";
        markerViewControl.YAxisUnit = "%";

        foreach (IEventType markerType in _markerTypes)
        {
          IFindResult result = Context.Workspace.Recording.Scorings.Active.Find(period, markerType.Type);
          markerViewControl.AddMarker(markerType, new MarkerEntry(markerType.Properties.Label, result.ToMarkers(), markerType.Properties.CaptionColor));
        }
        Graphics graphics = markerViewControl.CreateGraphics();
        // Converts the pixel height to inches. For example, 100 at 96 dpi gives about 1.042
        // inches.
        _SignalOverviewImage.Height = _graphHeight/graphics.DpiY;
        // Converts back to pixels for the control. At 96 dpi, 6.510417 inches gives 625 pixels
        // wide and the height gives about 100; `Truncate` drops any fraction.
        markerViewControl.Size = Size.Truncate(new SizeF(_SignalOverviewImage.Width * graphics.DpiX, _SignalOverviewImage.Height * graphics.DpiY));

        IntPtr hdc = graphics.GetHdc();
        // An EMF-only metafile keeps the drawing as vector records, so Stretch mode can scale it
        // to the picture without pixel loss.
        // Mono: libgdiplus records nothing into a metafile (an empty 0x0 one that saves nothing); a bitmap of the graph's size takes the drawing
        Image mf = Type.GetType("Mono.Runtime") == null ? (Image)new Metafile(hdc, EmfType.EmfOnly) : new Bitmap(markerViewControl.Width, markerViewControl.Height);
        using (Graphics mfgraphics = Graphics.FromImage(mf))
        {
          markerViewControl.RenderTo(mfgraphics);
        }
        // The device context is released before its `Graphics` is disposed.
        graphics.ReleaseHdc(hdc);
        graphics.Dispose();
        _SignalOverviewImage.SizeMode = DataDynamics.ActiveReports.SizeModes.Stretch;
        _SignalOverviewImage.Image = mf;
      }
    }

    /// <summary>
    /// Uses the signal at the marker's location. If there is none, the event's low and high values
    /// are left unset.
    /// </summary>
    private void markerViewControl_GetMarkerValues(object sender, MarkerValueEventArgs e)
    {
      ISignal signal = _context.Workspace.Recording.Signals[e.Marker.Key.Location];
      if (signal != null)
      {
        double minv, maxv;
        signal.GetMinMax(e.Marker.Period.From, e.Marker.Period.To, out minv, out maxv);
        e.LowValue = minv;
        e.HighValue = maxv;
      }
    }

    /// <summary>
    /// These keys are typed as literals and must match the editor's `Schema` names.
    /// </summary>
    private void LoadProperties()
    {
      if (Context.Properties.ValueExists("GraphHeight", typeof(int)))
      {
        _graphHeight = (int) Context.Properties["GraphHeight"];
      }
      if (Context.Properties.ValueExists("AxisHigh", typeof(double)))
      {
        _axisHigh = (double) Context.Properties["AxisHigh"];
      }
      if (Context.Properties.ValueExists("AxisLow", typeof (double)))
      {
        _axisLow = (double) Context.Properties["AxisLow"];
      }
      if (Context.Properties.ValueExists("ShowLegend", typeof(bool)))
      {
        _showLegend = (bool)Context.Properties["ShowLegend"];
      }
      _markerTypes.Clear();
      // With no workspace, no marker types are loaded and the graph has no markers.
      if (Context.Workspace != null && Context.Properties.ValueExists("MarkerTypes", typeof(string)))
      {
        string markerTypeString = (string) Context.Properties["MarkerTypes"];
        string[] types = markerTypeString.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
        foreach (string type in types)
        {
          IEventType eventType = Context.Workspace.Application.Events.Types[MarkerType.Parse(type)];
          if (eventType != null)
          {
            _markerTypes.Add(eventType);
          }
        }
      }
    }

    #region IReportPart Members

    public IReportContext Context
    {
      get { return _context; }
      set { _context = value; }
    }

    #endregion
  }
}
