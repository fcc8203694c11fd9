using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    /// <summary>
    /// A container for markers
    /// </summary>
    public class EventContainer : IFindResult, IMarkerSet, IFinder
    {
        /// <summary>
        /// GetLocationIndex returns this for a null signal, so markers without a signal share the
        /// key -1 in the dictionaries while having no slot in _signals.
        /// </summary>
        private const int EmptyLocationIndex = -1;

        private readonly List<SignalType> _signals;
        /// <summary>
        /// The list at a signal index and the list at the same index in _signalToTypeNameData run
        /// in parallel: type name j pairs with EventData j.
        /// </summary>
        private readonly Dictionary<int, List<TypeName>> _signalIndicesToTypeNames;
        private readonly Dictionary<int, List<EventData>> _signalToTypeNameData;

        /// <summary>
        /// Default constructor
        /// </summary>
        public EventContainer()
        {
            _signals = new List<SignalType>();
            _signalIndicesToTypeNames = new Dictionary<int, List<TypeName>>();
            _signalToTypeNameData = new Dictionary<int, List<EventData>>();
        }

        /// <summary>
        /// Constructor that initializes with some markers
        /// </summary>
        /// <param name="markers">The markers to start with</param>
        public EventContainer(IEnumerable<Marker> markers) : this()
        {
            foreach (Marker marker in markers)
            {
                Add(marker);
            }
        }

        /// <summary>
        /// Rebuilds a container from per-type find results, keeping the first non-empty data per
        /// signal and type and merging any later data into it.
        /// </summary>
        private EventContainer(EventData[] items) : this()
        {
            foreach (EventData item in items)
            {
                var signalIndex = UpdateAndGetLocationIndex(item.Location);
                var typeNameIndex = UpdateAndGetTypeNameIndex(signalIndex, item.TypeName);
                // A slot that UpdateAndGetTypeNameIndex just created holds empty data, so the
                // found item replaces it outright.
                if (_signalToTypeNameData[signalIndex][typeNameIndex].IsEmpty)
                {
                    _signalToTypeNameData[signalIndex][typeNameIndex] = item;
                }
                else
                {
                    _signalToTypeNameData[signalIndex][typeNameIndex].DirtyMergeWith(item);
                }
            }
        }

        private int? GetTypeNameIndex(int signalIndex, TypeName typeName)
        {
            var typeNames = _signalIndicesToTypeNames[signalIndex];
            var typeNameIndex = typeNames.FindIndex(entry => entry == typeName);
            if (typeNameIndex < 0) return null;
            return typeNameIndex;
        }

        private int UpdateAndGetTypeNameIndex(int signalIndex, TypeName typeName)
        {
            var tmpIndex = GetTypeNameIndex(signalIndex, typeName);
            if (tmpIndex != null) return tmpIndex.Value;
            _signalIndicesToTypeNames[signalIndex].Add(typeName);
            // Adds the data slot together with the type name so both lists keep the same length
            // and order.
            _signalToTypeNameData[signalIndex].Add(new EventData(signalIndex == EmptyLocationIndex ? null : _signals[signalIndex], typeName));
            return _signalIndicesToTypeNames[signalIndex].Count - 1;
        }

        private int? GetLocationIndex(SignalType location)
        {
            if (location == null) return EmptyLocationIndex;
            int? index = null;
            var existingLocationIndex = _signals.FindIndex(entry => entry.CompareTo(location) == 0);
            if (existingLocationIndex >= 0) index = existingLocationIndex;
            return index;
        }

        /// <summary>
        /// Returns the index of the signal, adding the signal and its empty lists when it is new.
        /// </summary>
        private int UpdateAndGetLocationIndex(SignalType location)
        {
            var index = GetLocationIndex(location);
            if (index == null)
            {
                _signals.Add(location);
                index = _signals.Count - 1;
            }
            // Needed apart from the add above because the null signal gets -1 and no entry in
            // _signals, but still needs its lists.
            if (!_signalIndicesToTypeNames.ContainsKey(index.Value))
            {
                _signalIndicesToTypeNames[index.Value] = new List<TypeName>();
                _signalToTypeNameData[index.Value] = new List<EventData>();
            }
            return index.Value;
        }

        /// <summary>
        /// A signal must match the expression before any of its type names are tested.
        /// </summary>
        internal EventData[] FindRelevantData(Expression expression)
        {
            List<EventData> result = new List<EventData>();
            // Walks _signals only, so data stored under the null-signal key -1 is never returned
            // here.
            for (int i = 0; i < _signals.Count; i++)
            {
                if (!expression.Matches(_signals[i])) continue;

                for (int j = 0; j < _signalIndicesToTypeNames[i].Count; j++)
                {
                    if (expression.Matches(_signalIndicesToTypeNames[i][j]))
                    {
                        result.Add(_signalToTypeNameData[i][j]);
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Find all content matching a time criteria and an expression
        /// </summary>
        /// <param name="period">The time restriction</param>
        /// <param name="relation">The way that the term matches the time restriction</param>
        /// <param name="expression">The expression that defines the matches</param>
        /// <returns>A find result containing all the matches</returns>
        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            var relevantData = FindRelevantData(expression);

            // Each type's data is searched on its own, and the results are joined into a fresh
            // container, leaving this one unchanged.
            var results = relevantData.Select(data => data.Find(period, expression, relation)).ToArray();
            return new EventContainer(results);
        }

        internal Marker FindNextFrom(DateTime from, Expression expression, bool excludeMatchingTime = false)
        {
            Marker result = null;
            var relevantData = FindRelevantData(expression);
            foreach (var data in relevantData)
            {
                var tmpResult = data.FindNextFrom(@from, expression, excludeMatchingTime);
                if (tmpResult == null) continue;
                // Keeps the candidate with the earliest start across all types; on equal starts
                // the first one found stays.
                if (result == null || tmpResult.Period.From < result.Period.From)
                {
                    result = tmpResult;
                }
            }
            return result;
        }

        internal Marker FindPrevFrom(DateTime from, Expression expression, bool excludeMatchingTime = false)
        {
            Marker result = null;
            var relevantData = FindRelevantData(expression);
            foreach (var data in relevantData)
            {
                var tmpResult = data.FindPrevFrom(@from, expression, excludeMatchingTime);
                if (tmpResult == null) continue;
                // Keeps the candidate with the latest start across all types.
                if (result == null || tmpResult.Period.From > result.Period.From)
                {
                    result = tmpResult;
                }
            }
            return result;
        }

        /// <summary>
        /// The total number of markers
        /// </summary>
        public int Count
        {
            get
            {
                return _signalToTypeNameData.Values.Sum(items => items.Sum(eventData => eventData.Count));
            }
        }

        /// <summary>
        /// Get all the contents as markers belonging to this container
        /// </summary>
        /// <returns>An array of all markers, sorted by starttime</returns>
        public Marker[] ToMarkers()
        {
            List<Marker> results = new List<Marker>(Count);
            foreach (var items in _signalToTypeNameData.Values)
            {
                foreach (var eventData in items)
                {
                    results.AddRange(eventData.ToMarkers());
                }
            }

            // Markers come out grouped by signal and type, so this sort puts them in period order
            // across groups.
            results.Sort((a, b) => a.Period.CompareTo(b.Period));

            return results.ToArray();
        }

        public Periods ToPeriods()
        {
            Periods result = new Periods();
            foreach (var eventDatas in _signalToTypeNameData.Values)
            {
                foreach (var eventData in eventDatas)
                {
                    result.Add(eventData.ToPeriods());
                }
            }
            return result;
        }

        public bool RelatesTo(Marker marker, Period.Relation relation)
        {
            var relevantResult = Find(marker.Period, relation, marker.OverlapExpression());
            return !relevantResult.IsEmpty;
        }

        /// <summary>
        /// Get the first marker in the container. If the container is empty, returns null
        /// </summary>
        public Marker First
        {
            get
            {
                Marker result = null;
                foreach (var items in _signalToTypeNameData.Values.Where(lst => lst.Any()))
                {
                    foreach (var eventData in items.Where(data => !data.IsEmpty))
                    {
                        var tmpFirst = eventData.First;
                        // Picks the earliest start across all non-empty data, or null when none
                        // holds a marker.
                        if (result == null || tmpFirst.Period.From < result.Period.From)
                        {
                            result = tmpFirst;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Get the last marker in the container. If the container is empty, returns null
        /// </summary>
        public Marker Last
        {
            get
            {
                Marker result = null;
                foreach (var items in _signalToTypeNameData.Values.Where(lst => lst.Any()))
                {
                    foreach (var eventData in items.Where(data => !data.IsEmpty))
                    {
                        var tmpLast = eventData.Last;
                        // Last is the latest start, not the latest end, across all types.
                        if (result == null || tmpLast.Period.From > result.Period.From)
                        {
                            result = tmpLast;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Merges adjacent markers of the same type and classification.
        /// </summary>
        public void MergeAdjacent()
        {
            foreach (var items in _signalToTypeNameData.Values)
            {
                foreach (var eventData in items)
                {
                    eventData.MergeAdjacent();
                }
            }
        }

        /// <summary>
        /// Merges two containers. The merge is _dirty_ in the way that the markers might
        /// overlap, and properties might be lost. The result might not contain the union
        /// of all the properties if they overlap
        /// This is used internally to merge items from one list with another. It is valuable if
        /// you are sure of what you are doing
        /// </summary>
        /// <param name="other">The other container with markers that should be merged into this one</param>
        public void DirtyMergeWith(IFindResult other)
        {
            // The cast throws InvalidCastException when other is not an EventContainer.
            EventContainer otherContainer = (EventContainer)other;
            var itemsToAdd = otherContainer._signalToTypeNameData.Values.Where(lst => lst.Any());
            foreach (var items in itemsToAdd)
            {
                // All data in one list belong to one signal, so the first item's location stands
                // for the whole list.
                var signalIndex = UpdateAndGetLocationIndex(items[0].Location);
                foreach (var eventData in items)
                {
                    var typeNameIndex = UpdateAndGetTypeNameIndex(signalIndex, eventData.TypeName);
                    var existing = _signalToTypeNameData[signalIndex][typeNameIndex];
                    existing.DirtyMergeWith(eventData);
                }
            }
        }

        /// <summary>
        /// Remove all markers that match a definition queried from a predicate
        /// </summary>
        /// <param name="comparison">The expression yielding true (when markers match) or false</param>
        public void RemoveIf(Predicate<Marker> comparison)
        {
            // ToMarkers builds its array in full before any removal, so removing inside the loop
            // does not change the sequence being read.
            var markersToRemove = ToMarkers().Where(marker => comparison(marker));

            foreach (var marker in markersToRemove)
            {
                Remove(marker);
            }
        }

        /// <summary>
        /// Remove all markers that match content in another IFindResult container
        /// </summary>
        public void RemoveMatching(IFindResult comparison)
        {
            var otherContainer = (EventContainer) comparison;
            var markersToRemove = otherContainer.ToMarkers();
            foreach (var marker in markersToRemove)
            {
                Remove(marker);
            }
        }

        /// <summary>
        /// true when the container is completely empty
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Containers holding only empty data slots, for example after removals, still
                // count as empty.
                return _signalToTypeNameData.Values.Any(items => items.Any(eventData => !eventData.IsEmpty)) == false;
            }
        }

        /// <summary>
        /// Add a marker to the container
        /// </summary>
        /// <param name="marker">The marker to add</param>
        public void Add(Marker marker)
        {
            var signalIndex = UpdateAndGetLocationIndex(marker.Key.Location);
            var typeNameIndex = UpdateAndGetTypeNameIndex(signalIndex, marker.Key.Type.Name);
            _signalToTypeNameData[signalIndex][typeNameIndex].Add(marker.Period, marker.Key.Type.Classification,
                                                                  marker.Properties);
        }

        /// <summary>
        /// Remove a matching marker from the container
        /// </summary>
        /// <param name="marker">The marker to remove</param>
        public bool Remove(Marker marker)
        {
            // Lookups here never add signals or type names, so removing an unknown marker leaves
            // the container unchanged and returns false.
            var signalIndex = GetLocationIndex(marker.Key.Location);
            if(signalIndex == null || !_signalIndicesToTypeNames.ContainsKey(signalIndex.Value)) return false;
            var typeNameIndex = GetTypeNameIndex(signalIndex.Value, marker.Key.Type.Name);
            if(typeNameIndex == null) return false;
            var existing = _signalToTypeNameData[signalIndex.Value][typeNameIndex.Value];
            return existing.Remove(marker.Period, marker.Key.Type.Classification);
        }

        /// <summary>
        /// All the present keys in the container
        /// </summary>
        public MarkerKey[] Keys
        {
            get
            {
                List<MarkerKey> result = new List<MarkerKey>();
                foreach (var signalIndex in _signalToTypeNameData.Keys)
                {
                    for (int typeNameIndex = 0; typeNameIndex < _signalIndicesToTypeNames[signalIndex].Count; typeNameIndex++)
                    {
                        foreach (var classification in _signalToTypeNameData[signalIndex][typeNameIndex].Classifications)
                        {
                            // One key is built for each classification held under a type name, so
                            // a type with two classifications gives two keys.
                            var type = new MarkerType(_signalIndicesToTypeNames[signalIndex][typeNameIndex].ToString(), classification.ToString());
                            // For the null-signal key -1 this indexes _signals out of range and
                            // throws.
                            result.Add(new MarkerKey(type, _signals[signalIndex]));
                        }
                    }
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Signal to the collection that one period is not fully represented in the collection
        /// </summary>
        /// <param name="period">All elements in this period should be removed from the collection</param>
        /// <returns>A joined period of the removed elements</returns>
        public Period Invalidate(Period period)
        {
            // Starts from the requested period, so the result covers at least that period even
            // when nothing is removed.
            Period invalidationPeriod = new Period(period);
            foreach (var items in _signalToTypeNameData.Values)
            {
                foreach (var period1 in items.Select(eventData => eventData.Invalidate(period)))
                {
                    invalidationPeriod = Period.Union(invalidationPeriod, period1);
                }
            }
            return invalidationPeriod;
        }

        /// <summary>
        /// The first marker starts at or after time, and stepping from it excludes markers at the
        /// current start time.
        /// </summary>
        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return new EventContainerIterator(FindNextFrom(time, expression), (from, b) => FindNextFrom(@from, expression, b), (from, b) => FindPrevFrom(@from, expression,b));
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return new EventContainerIterator(FindPrevFrom(time, expression), (from, b) => FindNextFrom(@from, expression, b), (from, prev) => FindPrevFrom(@from, expression, prev));
        }
    }

    /// <summary>
    /// Steps through markers by start time, using the current marker's start as the anchor for the
    /// next search.
    /// </summary>
    class EventContainerIterator : IMarkerIterator
    {
        private readonly Func<DateTime, bool, Marker> _findNext;
        private readonly Func<DateTime, bool, Marker> _findPrev;

        public EventContainerIterator(Marker marker, Func<DateTime, bool, Marker> findNext, Func<DateTime, bool, Marker> findPrev)
        {
            _findNext = findNext;
            _findPrev = findPrev;
            Value = marker;
        }

        public Marker Value { get; private set; }

        public bool MoveNext()
        {
            // A null start value means no marker was found, so the iterator cannot move either
            // way.
            if (Value == null) return false;
            // Passing true excludes markers at exactly the current start, which keeps the step
            // from returning the same marker; other markers with that same start are skipped as
            // well.
            var marker = _findNext(Value.Period.From, true);
            // At the end the current value stays, so a later MovePrevious still starts from the
            // last marker.
            if (marker == null) return false;
            Value = marker;
            return true;
        }

        public bool MovePrevious()
        {
            if (Value == null) return false;
            var marker = _findPrev(Value.Period.From, true);
            if (marker == null) return false;
            Value = marker;
            return true;
        }

        public Period SearchPeriod { get; set; }
    }
}
