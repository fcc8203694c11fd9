/*
 * Stores timed markers for one signal and type name in a tree ordered by period start, each entry
 * holding an index into a shared list of classifications plus optional properties. Markers are
 * added with their classification turned into a list index, and come back out rebuilt as Marker
 * objects, periods or filtered EventData copies. Searches pass the tree a delegate that marks each
 * key as before (-1), inside (0) or after (1) the wanted range. Merging, joining adjacent runs and
 * invalidating a range all change the tree in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
  internal class EventData
  {
    /// <summary>
    /// Stores a classification as a position in the owning EventData's Classifications list, so an
    /// Entry means nothing without that list.
    /// </summary>
    private class Entry
    {
      public int ClassificationIndex;
      public MarkerProperties Properties;

      public Entry(int classificationIndex, MarkerProperties properties = null)
      {
        ClassificationIndex = classificationIndex;
        Properties = properties;
      }
    }

    public List<TypeClassification> Classifications { get; private set; }
    public SignalType Location { get; private set; }
    public TypeName TypeName { get; private set; }

    public bool IsEmpty { get { return this._content.Count == 0; } }

    /// <summary>
    /// Ordered by period start alone, so two periods with the same From compare as the same key.
    /// </summary>
    private LeftLeaningRedBlackTree<Period, Entry> _content;

    public EventData(SignalType signal, TypeName name) : this(signal, name, null)
    {

    }

    /// <summary>
    /// Copies the given classification list so the new instance does not share it with the caller.
    /// </summary>
    private EventData(SignalType signal, TypeName name, List<TypeClassification> classifications)
    {
      Initialize(signal, name,
        classifications != null
          ? new List<TypeClassification>(classifications)
          : new List<TypeClassification>(),
        new LeftLeaningRedBlackTree<Period, Entry>(delegate(Period a, Period b)
          {
            return a.From.CompareTo(b.From);
          }));
    }

    private void Initialize(SignalType signal, TypeName name, List<TypeClassification> classifications,
      LeftLeaningRedBlackTree<Period, Entry> content)
    {
      Location = signal;
      TypeName = name;
      Classifications = classifications;
      this._content = content;
    }

    // Must be called on an object that is not currently being used by a separate thread.
    // After the call, the input is no longer valid.
    public void DirtyMergeWith(EventData other)
    {
      EventData a, b;
      // The larger collection is the target and the smaller one's entries are copied into it, e.g.
      // with 3 entries here and 10 in other, the 3 go into other's tree. Each entry is re-added by
      // its classification object, so indices are remapped to the target's list.
      if (Count >= other.Count)
      {
        b = this;
        a = other;
      }
      else
      {
        b = other;
        a = this;
      }
      if (a.IsEmpty)
      {
        // Adopts the larger side's list and tree directly, so this instance may then share them
        // with other.
        Initialize(b.Location, b.TypeName, b.Classifications, b._content);
        return;
      }

      Entry entry;
      TypeClassification classification;
      foreach (var period in a._content.GetKeys())
      {
        entry = a._content.GetValueForKey(period);
        classification = a.Classifications[entry.ClassificationIndex];
        b.Add(period, classification, entry.Properties);
      }
      Initialize(b.Location, b.TypeName, b.Classifications, b._content); // Update possibly updated reference to tree
    }
    
    public bool HasMatchingContentTypeWith(EventData other)
    {
      return Location.CompareTo(other.Location) == 0 && TypeName == other.TypeName;
    }

    public int Count { get { return _content.Count; } }

    public void Add(Period period, TypeClassification classification, MarkerProperties properties)
    {
      int classificationIndex = UpdateAndGetClassificationIndex(classification);
      Add(period, classificationIndex, properties, true);
    }

    /// <summary>
    /// Returns false only when the classification was never recorded; otherwise removal is by
    /// period alone.
    /// </summary>
    public bool Remove(Period period, TypeClassification classification)
    {
      int classificationIndex = GetClassificationIndex(classification);
      if (classificationIndex < 0) return false;
      return _content.Remove(period);
    }

    private void Add(Period period, int classificationIndex, MarkerProperties properties, bool checkForExisting)
    {
      // An existing entry at this start time with the same classification is kept as is, along
      // with its old properties; a different classification replaces it.
      if (checkForExisting && _content.CheckIfValueExistsFor(period))
      {
        var val = _content.GetValueForKey(period);
        var isEqual = val.ClassificationIndex == classificationIndex;
        if (isEqual)
          return;

        _content.Remove(period);
      }
      _content.Add(period, new Entry(classificationIndex, properties));
    }

    public Marker[] ToMarkers()
    {
      // Markers come out in ascending order of period start.
      var markers = new List<Marker>(Count);
      foreach (var period in _content.GetKeys())
      {
        markers.Add(CreateMarker(period, _content.GetValueForKey(period)));
      }
      return markers.ToArray();
    }

    public Periods ToPeriods()
    {
      var periods = new Periods();
      foreach (var period in _content.GetKeys())
      {
        periods.Add(period);
      }
      return periods;
    }

    /// <summary>
    /// Creates a new collection of markers that meet
    /// the specified constraints
    /// </summary>
    /// <param name="period">The period with which each marker's period should have a given relation to</param>
    /// <param name="expression">The expression the marker's type should adhere to</param>
    /// <param name="relation">The relation each marker's period should have with the supplied period</param>
    /// <returns>Event data holding the markers that meet the supplied constraints</returns>
    internal EventData Find(Period period, Expression expression, Period.Relation relation)
    {
      var result = new EventData(Location, TypeName);
      if (this._content.Count == 0) return result;

      // Resolves the expression once per classification, so the tree walk below only needs an
      // index lookup per entry.
      var matches = new HashSet<int>();
      for (int classificationIndex = 0; classificationIndex < this.Classifications.Count; classificationIndex++)
      {
        var typeClassification = this.Classifications[classificationIndex];
        MarkerKey key = new MarkerKey(new MarkerType(TypeName, typeClassification), Location);
        bool matchingClassification = expression.Matches(key);
        if (matchingClassification)
        {
          matches.Add(classificationIndex);
        }
      }

      Func<Period, int> comparison = delegate(Period key)
      {
        if (!key.IsRelatedTo(period, relation))
          return key.From <= period.From ? -1 : 1;
        return 0;
      };

      var searchResults = this._content.FindInRange(comparison);
      foreach (var searchResult in searchResults)
      {
        if (!matches.Contains(searchResult.Second.ClassificationIndex)) continue;
        result.Add(searchResult.First, Classifications[searchResult.Second.ClassificationIndex],
          searchResult.Second.Properties);
      }

      return result;
    }

    /// <summary>
    /// The marker with the earliest start time, or null when empty.
    /// </summary>
    internal Marker First
    {
      get
      {
        if (this._content.Count == 0) return null;

        Period key = this._content.MinimumKey;
        var value = _content.GetValueForKey(key);
        return CreateMarker(key, value);
      }
    }

    /// <summary>
    /// The marker with the latest start time, or null when empty.
    /// </summary>
    internal Marker Last
    {
      get
      {
        if (this._content.Count == 0) return null;

        Period key = this._content.MaximumKey;
        var value = _content.GetValueForKey(key);
        return CreateMarker(key, value);
      }
    }

    private int GetClassificationIndex(TypeClassification classification)
    {
      return Classifications.FindIndex(cls => cls == classification);
    }

    /// <summary>
    /// Appends an unseen classification, so indices already stored in entries stay valid.
    /// </summary>
    private int UpdateAndGetClassificationIndex(TypeClassification classification)
    {
      int classificationIndex = GetClassificationIndex(classification);
      if (classificationIndex < 0)
      {
        Classifications.Add(classification);
        return Classifications.Count - 1;
      }
      return classificationIndex;
    }

    private Marker CreateMarker(Period period, Entry entry)
    {
      var type = new MarkerType(TypeName, Classifications[entry.ClassificationIndex]);
      return new Marker(period, type, Location, entry.Properties);
    }

    internal Marker FindNextFrom(DateTime from, Expression expression, bool excludeMatchingTime)
    {
      Func<Period, int> comparison = delegate(Period key)
      {
        // Keys starting before 'from' lie before the range; with excludeMatchingTime a key
        // starting exactly at 'from' does too, e.g. from 10:00 skips a marker at 10:00. The first
        // match in ascending order is returned.
        if (key.From < from) return -1;
        if (key.From == from && excludeMatchingTime) return -1;
        return 0;
      };

      var searchResults = this._content.FindInRange(comparison);
      foreach (var searchResult in searchResults)
      {
        var marker = CreateMarker(searchResult.First, searchResult.Second);
        if (!expression.Matches(marker)) continue;
        return marker;
      }
      return null;
    }

    internal Marker FindPrevFrom(DateTime from, Expression expression, bool excludeMatchingTime)
    {
      Func<Period, int> comparison = delegate(Period key)
      {
        // Mirror of FindNextFrom: keys after 'from' are out of range, and the reverse walk returns
        // the latest match at or before it.
        if (key.From > from) return 1;
        if (key.From == from && excludeMatchingTime) return 1;
        return 0;
      };

      var searchResults = this._content.FindInRangeReverse(comparison);
      foreach (var searchResult in searchResults)
      {
        var marker = CreateMarker(searchResult.First, searchResult.Second);
        if (!expression.Matches(marker)) continue;
        return marker;
      }
      return null;
    }

    /*
     *  Merges adjacent periods with the same classification into a single period.
     */
    public void MergeAdjacent()
    {
      if (this.IsEmpty) return;

      // Keys are copied to an array first because the loop removes and re-adds tree entries.
      Period[] periods = this._content.GetKeys().ToArray();

      Period lastPeriod = new Period(periods[0]);
      // Looking up by a copy works because keys compare only by start time.
      Entry lastEntry = this._content.GetValueForKey(lastPeriod);
      bool shouldReplace = false;

      for (int i = 1; i < periods.Length; i++)
      {
        Period currentPeriod = periods[i];
        var currentEntry = this._content.GetValueForKey(currentPeriod);
        if (currentEntry.ClassificationIndex == lastEntry.ClassificationIndex &&
            lastPeriod.IsRelatedTo(currentPeriod, Period.Relation.Adjacent))
        {
          // Only the first merge in a run removes the original first period; later merges extend
          // the already-removed union.
          if (!shouldReplace)
            this._content.Remove(lastPeriod);

          lastPeriod = Period.Union(lastPeriod, currentPeriod);
          // The run's first Entry object is reused and its properties grow, e.g. [1-2 A], [2-3 A],
          // [3-4 B] becomes [1-3 A] with both A properties, then [3-4 B].
          lastEntry.Properties = MarkerProperties.Merge(lastEntry.Properties, currentEntry.Properties);
          this._content.Remove(currentPeriod);
          shouldReplace = true;
        }
        else
        {
          // A run has ended, so its union is written back before moving on.
          if (shouldReplace)
          {
            this._content.Add(lastPeriod, lastEntry);
            shouldReplace = false;
          }

          // Update values
          lastPeriod = currentPeriod;
          lastEntry = currentEntry;
        }
      }

      // Writes back a run that reaches the last period.
      if (shouldReplace)
      {
        this._content.Add(lastPeriod, lastEntry);
      }
    }

    /// <summary>
    /// Removes markers overlapping with the specified period.
    /// </summary>
    /// <param name="period">The period specifying the time range for which markers should be removed</param>
    /// <returns>Updated period spanning all removed markers</returns>   
    public Period Invalidate(Period period)
    {
      var periodToReturn = new Period(period);

      Func<Period, int> comparison = delegate(Period key)
      {
        // Overlapping keys are inside the range; the rest go before or after by start time.
        if (period.Overlaps(key)) return 0;
        if (key.From <= period.From) return -1;
        return 1;
      };

      var searchResults = this._content.FindInRange(comparison).ToArray();    // Must be converted to array as we're removing nodes from the tree

      foreach (var searchResult in searchResults)
      {
        this._content.Remove(searchResult.First);
        // The returned period grows to cover every removed marker, e.g. invalidating 5-7 over
        // markers 4-6 and 6-9 returns 4-9.
        periodToReturn = Period.Union(periodToReturn, searchResult.First);
      }

      return periodToReturn;
    }
  }
}
