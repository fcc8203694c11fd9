/*
 * Holds the rows of the marker grid: the markers of the selected types from the workspace's active
 * scoring, with optional merging of overlaps and optional widening of each period on read.
 * InitializeStatistics rebuilds the row array and raises MarkerStatisticsChanged. MarkerCount and
 * GetMarkerAt then read that array under the same lock that guards its swap. Helper methods turn
 * times into offsets, epoch numbers and labels through the workspace. The column list passed to
 * the constructor is kept by reference and edited in place by UpdateColumns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.MarkerGridSheet
{
  public class MarkerModel
  {
    #region Initialization
    public MarkerModel(IWorkspace workspace, List<MarkerColumn> columns)
    {
      // An empty type array means "all types" to InitializeStatistics.
      _markerTypes = new MarkerType[0];
      _workspace = workspace;
      _columns = columns;
    }
    #endregion

    #region Fields
    /// <summary>
    /// Guards the swap of _markers against readers on other threads and the MergeMarkers setter.
    /// </summary>
    private object _lockObject = new object();
    /// <summary>
    /// Stays null until the first InitializeStatistics, so MarkerCount gives 0 and GetMarkerAt
    /// gives null.
    /// </summary>
    private Marker[] _markers;
    private readonly IWorkspace _workspace;
    private MarkerType[] _markerTypes;
    private bool _mergeMarkers;
    private readonly List<MarkerColumn> _columns;
    /// <summary>
    /// Extension amounts are in seconds and are applied only by GetMarkerAt, and only while
    /// _extendMarkers is set.
    /// </summary>
    private double _extendBefore = 0;
    private double _extendAfter = 0;
    private bool _extendMarkers = false;
    #endregion

    #region Events
    public event EventHandler MarkerStatisticsChanged;
    #endregion

    #region Properties
    public MarkerType[] MarkerTypes
    {
      get { return _markerTypes; }
      set
      {
        _markerTypes = value;
      }
    }

    public IColumn[] Columns
    {
      get
      {
        // Returns a new array each call, so callers can't change the model's list through it.
        return _columns.ToArray();
      }
    }

    public bool MergeMarkers
    {
      get
      {
        return _mergeMarkers;
      }
      set
      {
        lock (_lockObject)
        {
          _mergeMarkers = value;
        }
      }
    }
    #endregion

    #region Methods
    internal void ClearStatistics()
    {
      // Does not touch _markers; it only tells listeners to refresh, and only after a first load
      // has happened.
      if (_markers != null)
        RaiseMarkerStatsChanged();
    }

    /// <summary>
    /// Gathers the rows: the markers of the chosen types (of every type when none is chosen) in the active scoring over
    /// the whole recording, in time order; with MergeMarkers, markers that overlap are joined into one.
    /// </summary>
    internal void InitializeStatistics()
    {
      // Starts empty so a missing workspace, recording or active scoring still gives zero rows and
      // a change event.
      var markers = new Marker[0];
      var recording = _workspace?.Recording;
      if (recording?.Scorings?.Active != null)
      {
        var expression = _markerTypes.Length > 0 ? _markerTypes.ToExpression() : Expression.All;
        markers = recording.Scorings.Active.Find(new Period(recording.StartTime, recording.StopTime), Period.Relation.Overlaps, expression)
                           .ToMarkers().OrderBy(m => m.Period.From).ToArray();
      }
      // The markers are sorted by start, so each one needs comparing only with the last merged
      // entry. For example, 10–20 s, 15–30 s and 40–50 s become 10–30 s and 40–50 s. Touching
      // periods (From equal to the last To) also join, because the test is <=.
      if (_mergeMarkers)
      {
        var merged = new List<Marker>();
        foreach (var marker in markers)
        {
          var last = merged.LastOrDefault();
          if (last != null && marker.Period.From <= last.Period.To)
          {
            // A marker lying wholly inside the last merged period adds nothing, so the end is
            // moved only forward.
            if (marker.Period.To > last.Period.To)
              last.Period = new Period(last.Period.From, marker.Period.To);
          }
          else
            merged.Add(new Marker(marker));
        }
        markers = merged.ToArray();
      }
      // The new array is built outside the lock and published with one assignment, so readers see
      // either the old rows or the new ones, never a half-built list.
      lock (_lockObject)
      {
        _markers = markers;
      }
      RaiseMarkerStatsChanged();
    }

    private void RaiseMarkerStatsChanged()
    {
      // Raised on the calling thread, after the lock is released.
      if (MarkerStatisticsChanged != null)
        MarkerStatisticsChanged(this, EventArgs.Empty);
    }

    public int MarkerCount
    {
      get
      {
        lock (_lockObject)
        {
          return _markers != null ? _markers.Length : 0;
        }
      }
    }

    public Marker GetMarkerAt(int index)    
    {
      lock (_lockObject)
      {
        // Returns null for an index at or past the end.
        if (_markers != null && index < _markers.Length)
        {
          if (_extendMarkers)
          {
            // The widened period is set on a new Marker, not on the stored element, so repeated
            // reads don't keep widening it. For example, 10:00:05–10:00:08 with 2 s before and 3 s
            // after gives 10:00:03–10:00:11.
            var marker = new Marker(_markers[index]);
            marker.Period = new Period(marker.Period.From - TimeSpan.FromSeconds(_extendBefore),
                                       marker.Period.To + TimeSpan.FromSeconds(_extendAfter));

            return marker;
          }

          return _markers[index];
        }
      }
      
      return null;
    }

    public string GetMarkerLabel(MarkerType type)
    {
      string label = string.Empty;
      if (_workspace != null)
      {
        // Gives an empty label when the type is unknown or there is no workspace.
        IEventType markerType = _workspace.Application.Events.Types[type];
        label = markerType != null ? markerType.Properties.Label : string.Empty;
      }
      return label;
    }

    public TimeSpan GetDurationFromStart(DateTime time, bool activePeriod)
    {
      TimeSpan duration = TimeSpan.FromSeconds(0);
      if (_workspace != null)
      {
        // With activePeriod, the offset is measured from the start of the active period, or
        // otherwise from the recording start. A time before that start gives a negative TimeSpan.
        if (activePeriod)
          duration = time - _workspace.Periods.Active.From;
        else
          duration = time - _workspace.Recording.StartTime;
      }
      return duration;
    }

    internal int GetEpochNumber(DateTime dateTime)
    {
      // Returns 0 when there is no workspace.
      if (_workspace != null)
        return _workspace.DateToEpoch(dateTime);
      return 0;
    }

    public IWorkspace Workspace
    {
      get { return _workspace; }
    }

    internal MarkerColumn FindColumn(string name)
    {
      // Matches the identifier ignoring case under the current culture. It returns the first
      // match, or null when there is none.
      return _columns.Find(column => string.Compare(name, column.Identity.Identifier, StringComparison.CurrentCultureIgnoreCase) == 0);
    }

    internal void UpdateColumns(IColumn[] columns)
    {
      // Edits the shared list in place and drops any column that isn't a MarkerColumn.
      _columns.Clear();
      foreach (var column in columns)
      {
        if (column is MarkerColumn)
          _columns.Add(column as MarkerColumn);
      }
    }
    #endregion

    #region Properties
    public double ExtendBefore
    {
      set { _extendBefore = value; }
      get { return _extendBefore; }
    }

    public double ExtendAfter
    {
      get { return _extendAfter;}
      set { _extendAfter = value; }
    }

    public bool ExtendMarkers
    {
      set { _extendMarkers = value; }
      get { return _extendMarkers; }
    }
    #endregion
  }
}
