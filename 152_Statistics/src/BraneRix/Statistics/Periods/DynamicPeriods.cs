/*
 * Keeps one period-contents entry per named template across all template groups and recomputes
 * those entries as markers in the recording's active scoring change. Initialize builds and updates
 * the list, then detaches from any previous recording before subscribing to the new one. A marker
 * add or delete updates only the entries whose template depends on that marker type and raises
 * Updated with them. A scoring group update recomputes every entry and raises Reset. Enumeration
 * yields the day periods of entries whose total duration is not zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.SystemUtilities;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Periods;

namespace BraneRix.Statistics.Periods
{
  public class DynamicPeriods : IEnumerable<RecordingPeriod>, IDisposable
  {
    #region Constructors  
    public DynamicPeriods()
    {
    }
    #endregion

    #region Public Events    
    
    public event EventHandler<EventArgs<DynamicPeriodContents[]>> Updated;
    public event EventHandler Reset;
    
    void OnUpdated(DynamicPeriodContents[] contents)
    {
      if (this.Updated != null)
        this.Updated(this, new 
          EventArgs<DynamicPeriodContents[]>(contents));
    }

    #endregion

    #region Public Methods    
    
    /// <summary>
    /// Creates the list that enumeration, Count and FindPeriod read. Calling it again replaces the
    /// list and moves the subscriptions to the new recording.
    /// </summary>
    public void Initialize(IRecording recording, Func<IStatistics> createStatistics)
    {
      dynamicPeriods = new List<DynamicPeriodContents>();
      
      foreach (var group in NamedPeriodTemplateGroups.Groups)
        foreach (var namedPeriod in group.Templates)
      {
        var contents = new 
          DynamicPeriodContents(namedPeriod, group, createStatistics);
        
        contents.Update();
        dynamicPeriods.Add(contents);
      }

      // Detaching before the field is overwritten unsubscribes the old recording's handlers, so
      // its events stop updating this object.
      SetRecordingToNull();

      this.recording = recording;
      AttachRecording();
    }

    public IEnumerable<NamedPeriodTemplateGroup> Groups
    {
      get { return NamedPeriodTemplateGroups.Groups; }
    }

    #endregion

    #region Private Methods    

    void AttachRecording()
    {
      recording.Scorings.Active.MarkerAdded += MarkerAdd;
      recording.Scorings.Active.MarkerDeleted += MarkerDelete;
      recording.Scorings.Active.Group.Updated += ScoringGroupUpdated;
    }

    void MarkerDelete(object sender, MarkerEventArgs e)
    {
      Changed(e.Marker.Key.Type);
    }

    void Changed(MarkerType markerType)
    {
      // Recalcular contents si s'afecta o depends de markerType
      DynamicPeriodContents[] derived = GetDerived(markerType);

      // When no entry depends on this marker type, nothing is updated and Updated is not raised.
      if (derived.Length == 0) // Not depend on that
        return;

      // Calcular
      foreach (DynamicPeriodContents d in derived)
        d.Update();

      // Disparar OnUpdated(contents)
      OnUpdated(derived);
    }

    internal IEnumerable<DynamicPeriodContents> GetNamedContents()
    {
      return from x in dynamicPeriods
             where x.IsUpdatee
             select x;
    }

    /// <summary>
    /// An entry is included when its template lists the marker type in Dependencies; this array is
    /// what Updated listeners receive.
    /// </summary>
    DynamicPeriodContents[] GetDerived(MarkerType markerType)
    {
      return (from x in dynamicPeriods
              where x.Template.Dependencies.Contains(markerType)
              select x).ToArray();
    }

    void MarkerAdd(object sender, MarkerEventArgs e)
    {
      Changed(e.Marker.Key.Type);
    }

    void SetRecordingToNull()
    {
      if (recording == null)
        return;
      
      recording.Scorings.Active.MarkerAdded -= MarkerAdd;
      recording.Scorings.Active.MarkerDeleted -= MarkerDelete;
      recording.Scorings.Active.Group.Updated -= ScoringGroupUpdated;
      
      this.recording = null;
    }   

    /// <summary>
    /// Every entry is updated before Reset fires, so Reset listeners read recomputed contents.
    /// </summary>
    void ScoringGroupUpdated(object sender, EventArgs e)
    {
      foreach (var dynamicPeriod in dynamicPeriods)
        dynamicPeriod.Update();

      if (Reset != null)
        Reset(this, new EventArgs());
    }

    public IEnumerator<RecordingPeriod> GetEnumerator()
    {
      foreach (var dynamicPeriod in dynamicPeriods)
      {
        if (dynamicPeriod.DayPeriods != null)
        {
          // Entries with null day periods, or whose periods sum to zero duration, yield nothing.
          if (dynamicPeriod.DayPeriods.TotalDuration() != TimeSpan.Zero)
          {
            foreach (var period in dynamicPeriod.DayPeriods)
              yield return period;
          }
        }
      }
    }

    /// <summary>
    /// Returns null when the key has no Named value, when no named period is that one, or when no
    /// day period has the key's definition.
    /// </summary>
    internal RecordingPeriod FindPeriod(PeriodContext key)
    {
      if (key.GetInfo().Named == null)
        return null;

      // Only entries with IsUpdatee set are searched; the first whose Named compares equal
      // (CompareTo returns 0) is used.
      var targetPeriod = GetNamedContents().
        Where(x => x.Template.Named.CompareTo(key.GetInfo().Named) == 0).
        FirstOrDefault();
      
      if (targetPeriod == null)
        return null;
    
      // Day periods are matched with == against the key's named period definition.
      return targetPeriod.DayPeriods.FirstOrDefault(p => p.NamedPeriodDef == key.GetNamedPeriodDef());
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    /// <summary>
    /// Only detaches from the recording; the list of entries is kept.
    /// </summary>
    public void Dispose()
    {
      SetRecordingToNull();
    }

    internal IEnumerable<NamedPeriodTemplateGroup> GetGroupsForMarker(
      MarkerType markerType)
    {
      // Reads the static template groups rather than the list, and keeps a group when at least one
      // of its templates references the marker type.
      return NamedPeriodTemplateGroups.Groups.Where(
        g => g.Templates.Any(t => t.HasMarkerTypeReferences(markerType)));
    }

    public int Count
    {
      get
      {
        // Sums only IsUpdatee entries, so it can differ from the number of periods the enumerator
        // yields, which covers every entry with non-zero duration.
        return dynamicPeriods.Where(x => x.IsUpdatee).Sum(x => x.Count);
      }
    }
    
    #endregion

    #region Private Fields    
    
    List<DynamicPeriodContents> dynamicPeriods;
    IRecording recording;    

    #endregion
  }
}
