/*
 * Draws a time-aligned strip of scoring markers, one row per run of keys sharing an event type
 * name, with labels in a strip to the left and hatching over time outside the workspace's analysis
 * periods. A BackgroundWorker gathers the markers for keys chosen from the active scoring, and its
 * result is merged into _entries on the UI thread. Live MarkerAdded and MarkerDeleted events only
 * queue markers under locks; a 500 ms Windows Forms timer drains those queues into _entries. Each
 * entry is a flat list of OLE Automation dates holding consecutive from/to pairs, which drawing,
 * removal and merging read two at a time. Changing the group or query source repopulates; a
 * repopulate requested while the worker is busy cancels it, and the completion handler starts a
 * fresh run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.SignalSheets.Controls
{
  public class EventRadar : SheetView
  {
    readonly BackgroundWorker _backgroundWorker;
    /// <summary>
    /// Keys are kept sorted, and drawing and EntriesCount treat consecutive keys with the same type
    /// name as one row, so this ordering decides the rows. Each list holds from0, to0, from1, to1
    /// and so on as OADate values.
    /// </summary>
    private SortedDictionary<MarkerKey, List<double>> _entries = new SortedDictionary<MarkerKey, List<double>>();
    ISignalSheet _signalSheet;
    IEventGroup _markerGroup;
    /// <summary>
    /// Count of leading keys skipped by both DrawValueAxis and DrawMarkers, so labels and marker
    /// rows start from the same key.
    /// </summary>
    readonly int _rowTopPosition;
    /// <summary>
    /// Pixel height of each marker rectangle, centred vertically in its row.
    /// </summary>
    readonly int MarkerHeight = 4;    
    /// <summary>
    /// Used with Math.Max, so a row is never shorter than 14 pixels even when many rows share the
    /// height.
    /// </summary>
    readonly int MaxRowHeight = 14; 

    /// <summary>
    /// Set when PopulateMarkers cancels a busy worker; the completion handler then discards that
    /// result, clears the flag and repopulates.
    /// </summary>
    bool _cancelled = false;
    System.Windows.Forms.Timer _updateTimer;
    /// <summary>
    /// Filled by event handlers and drained by the timer tick; each list is its own lock, so adds
    /// and deletes do not block each other.
    /// </summary>
    private List<Marker> _pendingAddedMarkers = new List<Marker>();
    private List<Marker> _pendingRemovedMarkers = new List<Marker>();

    /// <summary>
    /// Handlers are wired before SetMarkerGroup(null) starts the first collection. _signalSheet
    /// must be non-null here, since the settings lookup dereferences it. A saved group restored
    /// through ViewProperties calls SetMarkerGroup again, which cancels the first run if it is
    /// still busy.
    /// </summary>
    public EventRadar(ISignalSheet signalSheet)
    {
      this._backgroundWorker = new BackgroundWorker();
      this._backgroundWorker.WorkerSupportsCancellation = true;
      this._backgroundWorker.DoWork += new DoWorkEventHandler(this.OnCollectMarkersAsync);
      this._backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnMarkerCollectionWorkComplete);
      this.SetSignalSheet(signalSheet);
      this.SetMarkerGroup((IEventGroup) null);
      string stringValue = this._signalSheet.Workspace.Application.Settings.GetStringValue("BraneRix.MarkerOverview", string.Empty);
      if (!string.IsNullOrEmpty(stringValue))
      {
        PropertyBag propertyBag = new PropertyBag();
        propertyBag.ReadXml(stringValue);
        this.ViewProperties = propertyBag;
      }
      this._updateTimer = new System.Windows.Forms.Timer();
      this._updateTimer.Enabled = true;
      this._updateTimer.Interval = 500;
      this._updateTimer.Tick += new EventHandler(this.OnUpdateTimerTick);
    }

    /// <summary>
    /// Moves the add, delete and query-source subscriptions from the old sheet's active scoring to
    /// the new one. The same reference returns early so handlers are not attached twice, and null
    /// only detaches. Markers are not repopulated here.
    /// </summary>
    public void SetSignalSheet(ISignalSheet sheet)
    {
      if (object.ReferenceEquals(sheet, this._signalSheet))
        return;
      if (this._signalSheet != null)
      {
        this._signalSheet.Workspace.Recording.Scorings.Active.MarkerAdded -= new EventHandler<MarkerEventArgs>(this.OnMarkerAdded);
        this._signalSheet.Workspace.Recording.Scorings.Active.MarkerDeleted -= new EventHandler<MarkerEventArgs>(this.OnMarkerDeleted);
        this._signalSheet.Workspace.Recording.Scorings.Active.QuerySourceChanged -= new EventHandler<MarkerQuerySourceChangeEventArgs>(this.OnNewMarkerPerspective);
      }
      this._signalSheet = sheet;
      if (this._signalSheet == null)
        return;
      this._signalSheet.Workspace.Recording.Scorings.Active.MarkerAdded += new EventHandler<MarkerEventArgs>(this.OnMarkerAdded);
      this._signalSheet.Workspace.Recording.Scorings.Active.MarkerDeleted += new EventHandler<MarkerEventArgs>(this.OnMarkerDeleted);
      this._signalSheet.Workspace.Recording.Scorings.Active.QuerySourceChanged += new EventHandler<MarkerQuerySourceChangeEventArgs>(this.OnNewMarkerPerspective);
    }

    /// <summary>
    /// The timer is stopped and disposed first so no tick runs after disposal; the handlers are
    /// then detached from the current sheet's active scoring, which must be non-null.
    /// </summary>
    protected void Dispose(bool disposing)
    {
      if (!disposing)
        return;

      if (_updateTimer != null)
      {
        _updateTimer.Enabled = false;
        _updateTimer.Dispose();
        _updateTimer = null;
      }

      this._signalSheet.Workspace.Recording.Scorings.Active.MarkerAdded -= new EventHandler<MarkerEventArgs>(this.OnMarkerAdded);
      this._signalSheet.Workspace.Recording.Scorings.Active.MarkerDeleted -= new EventHandler<MarkerEventArgs>(this.OnMarkerDeleted);
      this._signalSheet.Workspace.Recording.Scorings.Active.QuerySourceChanged -= new EventHandler<MarkerQuerySourceChangeEventArgs>(this.OnNewMarkerPerspective);
    }

    /// <summary>
    /// Moves the add and delete subscriptions from the previous query source to the current one,
    /// then rebuilds the entries from scratch.
    /// </summary>
    private void OnNewMarkerPerspective(object sender, MarkerQuerySourceChangeEventArgs e)
    {
      if (e.Previous != null)
      {
        e.Previous.MarkerAdded -= new EventHandler<MarkerEventArgs>(this.OnMarkerAdded);
        e.Previous.MarkerDeleted -= new EventHandler<MarkerEventArgs>(this.OnMarkerDeleted);
      }
      if (e.Current != null)
      {
        e.Current.MarkerAdded += new EventHandler<MarkerEventArgs>(this.OnMarkerAdded);
        e.Current.MarkerDeleted += new EventHandler<MarkerEventArgs>(this.OnMarkerDeleted);
      }
      // PopulateMarkers clears only when the worker is idle; when busy it just cancels, so this
      // clear keeps stale rows from being drawn meanwhile.
      this._entries.Clear();
      this.PopulateMarkers();
    }

    private void OnMarkerAdded(object sender, MarkerEventArgs e)
    {
      // Only enqueues; _entries is changed later on the timer tick, not in the handler.
      lock (this._pendingAddedMarkers)
      {
        this._pendingAddedMarkers.Add(e.Marker);
      }
    }

    private void OnMarkerDeleted(object sender, MarkerEventArgs e)
    {
      lock (this._pendingRemovedMarkers)
      {
        this._pendingRemovedMarkers.Add(e.Marker);
      }
    }

    /// <summary>
    /// The queue is copied and emptied under the lock, so handlers are not held while _entries is
    /// scanned. For each marker, the first index where list[i] is its From and list[i+1] its To is
    /// removed twice, since the first removal shifts the To down. Example: [1.0, 1.5, 2.0, 2.5]
    /// minus 2.0–2.5 matches at i = 2 and leaves [1.0, 1.5]. A key whose list becomes empty stays
    /// in _entries and keeps its row.
    /// </summary>
    private void UpdateRemovedMarkers()
    {
      Marker[] pending;
      lock (this._pendingRemovedMarkers)
      {
        pending = this._pendingRemovedMarkers.ToArray();
        this._pendingRemovedMarkers.Clear();
      }

      // Invalidate is called only when something was dequeued.
      if (pending.Length > 0)
      {
        foreach (Marker marker in pending)
        {
          List<double> list;
          this._entries.TryGetValue(marker.Key, out list);
          if (list != null)
          {            
            for (int i = 0; i < list.Count; ++i)
            {
              if (list[i] == marker.Period.From.ToOADate() && (i + 1) < list.Count && list[i + 1] == marker.Period.To.ToOADate())
              {
                list.RemoveAt(i);
                list.RemoveAt(i);
                break;
              }
            }            
          }
        }
        this.Invalidate();
      }
    }

    /// <summary>
    /// With a group set, only member types get an event type, so non-members are dropped; with no
    /// group, every marker's type is looked up.
    /// </summary>
    private void UpdateAddedMarkers()
    {
      Marker[] pending;
      lock (this._pendingAddedMarkers)
      {
        pending = this._pendingAddedMarkers.ToArray();
        this._pendingAddedMarkers.Clear();
      }

      if (pending.Length > 0)
      {
        foreach (Marker marker in pending)
        {
          IEventType eventType = null;
          if (this._markerGroup != null)
          {
            if (this._markerGroup.Contains(marker.Key.Type))
            {
              eventType = this._signalSheet.Workspace.Application.Events.Types[marker.Key.Type];
            }
          }
          else
          {
            eventType = this._signalSheet.Workspace.Application.Events.Types[marker.Key.Type];
          }
          if (_markerGroup == null || eventType != null)
          {
            // Added markers are filtered by ShowInOverviewList only when no group is set, as in
            // PopulateMarkers, which filters a group only by membership and IsScoring.
            if ((_markerGroup != null || eventType.Properties.ShowInOverviewList) && !eventType.IsScoring)
            {
              // The first marker of a key creates its list; pairs are appended at the end, so a
              // list is in arrival order rather than time order, which drawing does not rely on.
              if (!_entries.ContainsKey(marker.Key))
              {
                _entries.Add(marker.Key, new List<double>());
              }

              _entries[marker.Key].AddRange(new double[] { marker.Period.From.ToOADate(), marker.Period.To.ToOADate() });
            }
          }
        }

        this.Invalidate();
      }
    }

    /// <summary>
    /// A null group means no group, and then ShowInOverviewList decides which types are shown.
    /// </summary>
    public void SetMarkerGroup(IEventGroup group)
    {
      this._markerGroup = group;
      this.PopulateMarkers();
    }

    protected void Invalidate()
    {
    }

    public override void Draw(Graphics canvas, RectangleF bounds)
    {
      this.RenderTo(canvas, Rectangle.Truncate(bounds));
    }

    /// <summary>
    /// Order matters: white background, hatching, labels and border are drawn first, then the clip
    /// is set so marker rectangles past the view are cut at its edges.
    /// </summary>
    private void RenderTo(Graphics canvas, Rectangle viewBounds)
    {
      ITimeAxis timeAxis = this._signalSheet.TimeAxis;
      canvas.FillRectangle(Brushes.White, viewBounds);
      // The pixel of timeAxis.Low is subtracted so Low lands at the view's left edge. Example: Low
      // at 300 and a period starting at 350 gives fromX = 50, drawn at viewBounds.Left + 50.
      float pixel = timeAxis.DateToPixel(timeAxis.Low);
      Period[] analysisPeriods = this._signalSheet.Workspace.GetAnalysisPeriods();
      if (analysisPeriods.Length > 0)
      {
        Periods analysisPeriodSet = new Periods();
        foreach (Period period in analysisPeriods)
          analysisPeriodSet.Add(period);
        // Inverting the analysis periods over Min..Max gives the unanalysed spans that are
        // hatched; nothing is hatched when there are no analysis periods.
        Periods unanalysedPeriods = analysisPeriodSet.Inverted(new Period(timeAxis.Min, timeAxis.Max));
        foreach (Period period in unanalysedPeriods.ToArray())
        {
          float fromX = timeAxis.DateToPixel(period.From) - pixel;
          float toX = timeAxis.DateToPixel(period.To) - pixel;
          RectangleF rect = new RectangleF(
                                           fromX + (float)viewBounds.Left, 
                                           (float)(viewBounds.Top + 1), 
                                           toX - fromX, 
                                           (float)(viewBounds.Height - 2)
            );
          using (Brush brush = new HatchBrush(HatchStyle.LightDownwardDiagonal,
                                                     Color.FromArgb(60, Color.WhiteSmoke),
                                                     Color.FromArgb(20, Color.OrangeRed)))
          {
            canvas.FillRectangle(brush, rect);
            // Inflating by one pixel puts the outline just outside the hatched fill.
            rect.Inflate(1f, 1f);
            canvas.DrawRectangle(Pens.LightGray, Rectangle.Truncate(rect));
          }
        }
      }

      // The label strip runs from x = 0 to the view's left edge, over the same vertical span as
      // the view.
      Rectangle bounds = new Rectangle(0, viewBounds.Y, viewBounds.X, viewBounds.Height);
      this.DrawValueAxis(canvas, bounds);

      // draw view border
      canvas.DrawRectangle(Pens.LightGray, viewBounds);

      canvas.SetClip(viewBounds);
      this.DrawMarkers(canvas, viewBounds);
    }

    /// <summary>
    /// Collects the class labels of consecutive keys sharing a type name and, when the name
    /// changes, writes them comma-joined and right-aligned in the current row before moving down
    /// one row. Row height is Height / EntriesCount, at least 14: 140 pixels over 4 rows gives 35,
    /// over 20 rows gives 7, which becomes 14. Labelling stops once a row would reach past the
    /// bottom.
    /// </summary>
    private void DrawValueAxis(Graphics canvas, Rectangle bounds)
    {
      if (this._entries.Keys.Count > 0)
      {
        int height = (int) ((float) bounds.Height / (float) this.EntriesCount);
        height = Math.Max(MaxRowHeight, height);
        RectangleF rectangleF = (RectangleF) bounds;
        StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
        stringFormat.LineAlignment = StringAlignment.Center;
        stringFormat.Alignment = StringAlignment.Far;
        stringFormat.Trimming = StringTrimming.Character;
        stringFormat.FormatFlags |= StringFormatFlags.NoWrap;

        List<string> groups = new List<string>();

        using (Font font = new Font("Tahoma", 7.5f))
        {

          rectangleF.Y = (float)bounds.Y;
          rectangleF.Height = (float)height;
          int i = 0;
          string prevKey = null;
          foreach (MarkerKey key in this._entries.Keys)
          {
            if (i < _rowTopPosition)
            {
              ++i;
              continue;
            }

            // The groups.Count check stops the first key from writing an empty label.
            if (prevKey != key.Type.Name
                && groups.Count > 0
                )
            {
              Rectangle rect = Rectangle.Truncate(rectangleF);
              rect.Width -= 3;

              if (rectangleF.Bottom >= bounds.Bottom + 3)
                break;

              string groupName = string.Empty;
              foreach (string g in groups)
              {
                groupName += g + ",";
              }
              canvas.DrawString(groupName.TrimEnd(','), font, Brushes.Black, rect, stringFormat);

              rectangleF.Y += (float) height;
              groups.Clear();
            }
            // Duplicate labels are skipped, so a row names each class once.
            string n = this._signalSheet.Workspace.Application.Events.Classes.Find(key.Type).Label;

            if (!groups.Contains(n))
            {
              groups.Add(n);
            }

            prevKey = key.Type.Name;
          }

          if (groups.Count > 0)
          {
            Rectangle rect = Rectangle.Truncate(rectangleF);
            rect.Width -= 3;
            if (!(rectangleF.Bottom >= bounds.Bottom + 5))
            {
              string groupName = string.Empty;
              foreach (string g in groups)
              {
                groupName += g + ",";
              }
              canvas.DrawString(groupName.TrimEnd(','), font, Brushes.Black, rect, stringFormat);
            }
          }
        }

        stringFormat.Dispose();
      }
    }

    /// <summary>
    /// Rows advance when the type name changes, compared case-insensitively as in EntriesCount. The
    /// advance happens before the Visible check, so a hidden type still takes up its row. Each list
    /// is read two values at a time, with DateTime.MaxValue meaning no start is pending.
    /// </summary>
    private void DrawMarkers(Graphics canvas, Rectangle bounds)
    {
      ITimeAxis timeAxis = this._signalSheet.TimeAxis;
      float pixel = timeAxis.DateToPixel(timeAxis.Low);
      int y = bounds.Y;
      int i = 0;

      if (this._entries.Keys.Count > 0)
      {
        int height = (int)((float)bounds.Height / (float)this.EntriesCount);
        height = Math.Max(MaxRowHeight, height);
        string prevKey = null;
        foreach (MarkerKey key in this._entries.Keys)
        {
          if (i < _rowTopPosition)
          {
            ++i;
            continue;
          }

          IEventType type = this._signalSheet.Workspace.Application.Events.Types[key.Type];
          if (prevKey != null && string.Compare(prevKey, key.Type.Name, true) != 0)
          {
            y += height;
          }
          prevKey = key.Type.Name;
          if (type.Properties.Visible)
          {
            using (Pen pen = new Pen(type.Properties.CaptionColor))
            {
              DateTime pairStart = DateTime.MaxValue;
              if (this._entries.ContainsKey(key))
              {

                foreach (double d in this._entries[key])
                {
                  if (pairStart == DateTime.MaxValue)
                  {
                    pairStart = DateTime.FromOADate(d);
                  }
                  else
                  {
                    DateTime pairEnd = DateTime.FromOADate(d);
                    float x1 = timeAxis.DateToPixel(pairStart);
                    float x2 = timeAxis.DateToPixel(pairEnd);
                    float lineWidth = 1.0f;
                    // Short or zero-length periods are widened to one pixel so they stay visible:
                    // x1 = 100.2 and x2 = 100.4 give x2 = 101.2.
                    if (x2 - x1 < lineWidth)
                    {
                      x2 = x1 + lineWidth;
                    }
                    RectangleF rectangleF =  new RectangleF(x1 + bounds.X, (float)y, x2 - x1, (float)height);
                    rectangleF.X -= pixel;
                    // Centres the marker in its row: a row at y = 28 with height 14 gives 28 + 7 −
                    // 2 = 33.
                    rectangleF.Y += rectangleF.Height / 2f - MarkerHeight / 2f;
                    rectangleF.Height = MarkerHeight;
                    canvas.DrawRectangle(pen, Rectangle.Truncate(rectangleF));

                    pairStart = DateTime.MaxValue;
                  }
                }
                continue;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// When the worker is busy this only cancels, and the restart comes from the completion
    /// handler. Otherwise the keys are chosen on the UI thread and the worker fills a new
    /// dictionary, so it never touches _entries.
    /// </summary>
    private void PopulateMarkers()
    {
      if (_backgroundWorker.IsBusy)
      {
        this._cancelled = true;
        this._backgroundWorker.CancelAsync();
      }
      else
      {
        _entries.Clear();

        WorkItem workItem = new WorkItem()
        {
          Items = new SortedDictionary<MarkerKey, List<double>>(),
          Markers = this._signalSheet.Workspace.Recording.Scorings.Active
        };

        List<MarkerKey> markerKeyList = new List<MarkerKey>();

        foreach (MarkerKey key in this._signalSheet.Workspace.Recording.Scorings.Active.MarkerKeys)
        {
          IEventType lib = this._signalSheet.Workspace.Application.Events.Types[key.Type];
          if (this._markerGroup != null)
          {                        
            // With a group, membership decides; without one, ShowInOverviewList does. Scoring
            // types are excluded in both cases.
            if (this._markerGroup.Contains(lib.Type) && !lib.IsScoring)
              markerKeyList.Add(key);
          }
          else if (lib.Properties.ShowInOverviewList && !lib.IsScoring)
              markerKeyList.Add(key);
        }
        workItem.Keys = markerKeyList.ToArray();
        this._backgroundWorker.RunWorkerAsync(workItem);
      }
    }

    /// <summary>
    /// Runs on the worker thread, adding each found marker's from/to pair to the work item's
    /// dictionary and handing the item back through e.Result.
    /// </summary>
    private void OnCollectMarkersAsync(object sender, DoWorkEventArgs e)
    {
      WorkItem workItem = (WorkItem)e.Argument;
      foreach (MarkerKey expression in workItem.Keys)
      {
        if (e.Cancel)
          break;
        foreach (Marker marker in workItem.Markers.Find((Expression)expression).ToMarkers())
        {
          if (e.Cancel)
            break;
          if (!workItem.Items.ContainsKey(marker.Key))
            workItem.Items.Add(marker.Key, new List<double>());
          workItem.Items[marker.Key].AddRange(new double[2]
          {
            marker.Period.From.ToOADate(),
            marker.Period.To.ToOADate()
          });
        }
      }
      e.Result = workItem;
    }

    /// <summary>
    /// A run cancelled through the worker or through _cancelled is discarded and a new population
    /// is started.
    /// </summary>
    private void OnMarkerCollectionWorkComplete(object sender, RunWorkerCompletedEventArgs e)
    {
      if (!e.Cancelled && !this._cancelled)
      {
        WorkItem workItem = (WorkItem)e.Result;
        if (workItem.Items != null)
        {
          // When _entries already holds keys, for example from live additions during the run, the
          // collected periods not already present are appended to the existing lists.
          if (this._entries == null)
          {
            this._entries = workItem.Items;
          }
          else
          {
            foreach (MarkerKey key in workItem.Items.Keys)
            {
              try
              {
                if (this._entries.ContainsKey(key))
                {
                  List<double> existing = this._entries[key];
                  List<double> collected = workItem.Items[key];
                  int liveCount = existing.Count;
                  // liveCount is taken before appending, so only pairs already present are
                  // checked. Example: existing [1, 2] from a live add and collected [1, 2, 3, 4]
                  // appends only 3, 4.
                  for (int p = 0; p + 1 < collected.Count; p += 2)
                  {
                    if (!ContainsPair(existing, liveCount, collected[p], collected[p + 1]))
                      existing.AddRange(new double[] { collected[p], collected[p + 1] });
                  }
                }
                else
                {
                  // Keys not yet in _entries take the worker's list directly.
                  if (workItem.Items.ContainsKey(key))
                  {
                    this._entries[key] = workItem.Items[key];
                  }
                }
              }
              catch
              {
                continue;
              }
            }
          }
        }
        this.Invalidate();
      }
      else
      {
        this._cancelled = false;
        this.PopulateMarkers();
      }
    }

    /// <summary>
    /// Only the group name is stored, or an empty string when there is no group. The setter looks
    /// the name up among the application's groups and applies it through SetMarkerGroup, which
    /// repopulates.
    /// </summary>
    public PropertyBag ViewProperties
    {
      get
      {
        PropertyBag propertyBag = new PropertyBag();
        if(this._markerGroup != null)
            propertyBag["MarkerGroup"] = (object) _markerGroup.Name;
        else
            propertyBag["MarkerGroup"] = (object) string.Empty;
        return propertyBag;
      }
      set
      {
        if (value == null)
          return;
        if (value.ValueExists("MarkerGroup", typeof (string)))
          this.SetMarkerGroup(this._signalSheet.Workspace.Application.Events.Groups[value["MarkerGroup"].ToString()]);
      }
    }

    /// <summary>
    /// Counts runs of consecutive keys whose type names differ case-insensitively, which gives the
    /// row count: type names A, a, B count as 2 rows.
    /// </summary>
    private int EntriesCount
    {
      get
      {
        int count = 0;
        string lastTypeName = null;
        foreach (MarkerKey key in this._entries.Keys)
        {
          if (lastTypeName == null)
          {
            ++count;
            lastTypeName = (string)key.Type.Name;
          }
          else if (string.Compare(lastTypeName, (string)key.Type.Name, true) != 0)
          {
            ++count;
            lastTypeName = (string)key.Type.Name;
          }
        }
        return count;
      }
    }

    /// <summary>
    /// Checks only the first count values, in steps of two, so only aligned from/to pairs can
    /// match.
    /// </summary>
    private static bool ContainsPair(List<double> list, int count, double from, double to)
    {
      for (int i = 0; i + 1 < count; i += 2)
      {
        if (list[i] == from && list[i + 1] == to)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Additions are applied before removals, so a marker added and deleted within one 500 ms tick
    /// is added and then removed.
    /// </summary>
    private void OnUpdateTimerTick(object sender, EventArgs e)
    {
      this.UpdateAddedMarkers();
      this.UpdateRemovedMarkers();
    }

    /// <summary>
    /// Carries the selected keys and the marker source into the worker and brings the filled
    /// dictionary back.
    /// </summary>
    private class WorkItem
    {
      public MarkerKey[] Keys;
      public IMarkers Markers;
      public SortedDictionary<MarkerKey, List<double>> Items;
    }
  }
}
