/*
 * Indexes markers in two levels, first by signal location and then by type name, and keeps one
 * EventData per pair that holds the periods, IDs, classifications and properties. The location and
 * type-name lookups are linear searches that create missing slots as needed, and a location's
 * type-name list and EventData list are kept index-parallel. Searches select the EventData whose
 * location and type name both match an Expression, then either build a new container from their
 * filtered results or compare candidates by start time. Removal, invalidation and merging are
 * passed on to the matching EventData entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    public class EventContainer : IFindResult, IFinder, IMarkerSet
    {
        /// <summary>
        /// A null location is stored under this key. It has no entry in _signals.
        /// </summary>
        private const int EmptyLocationIndex = -1;
        private readonly List<SignalType> _signals;
        // Index to type name lookup list avoiding duping types for each location
        private readonly Dictionary<int, List<TypeName>> _signalIndicesToTypeNames;
        // Map the type name level structure to a location index
        private readonly Dictionary<int, List<EventData>> _signalToTypeNameData;

        public EventContainer()
        {
            _signals = new List<SignalType>();
            _signalIndicesToTypeNames = new Dictionary<int, List<TypeName>>();
            _signalToTypeNameData = new Dictionary<int, List<EventData>>();
        }

        public EventContainer(IEnumerable<Marker> markers) : this()
        {
            foreach (var marker in markers)
                Add(marker);
        }

        /// <summary>
        /// Builds a result container from EventData produced by searches. The first item for a
        /// location and type name takes the slot that UpdateAndGetTypeNameIndex just created empty.
        /// Later items for the same pair are merged into that slot.
        /// </summary>
        private EventContainer(EventData[] items) : this()
        {
            foreach(var eventData in items)
            {
                var locationIndex = UpdateAndGetLocationIndex(eventData.Location);
                var nameIndex = UpdateAndGetTypeNameIndex(locationIndex, eventData.TypeName);
                if(_signalToTypeNameData[locationIndex][nameIndex].IsEmpty)
                {
                    _signalToTypeNameData[locationIndex][nameIndex] = eventData;
                }
                else
                {
                    _signalToTypeNameData[locationIndex][nameIndex].DirtyMergeWith(eventData);
                }
            }
        }

        private int? GetTypeNameIndex(int signalIndex, TypeName typeName)
        {
            // Matches type names with ==, while locations are matched with CompareTo.
            var index = _signalIndicesToTypeNames[signalIndex].FindIndex(entry => entry == typeName);
            return (index < 0) ? (int?)null : index;
        }

        private int UpdateAndGetTypeNameIndex(int signalIndex, TypeName typeName)
        {
            var typeNameIndex = GetTypeNameIndex(signalIndex, typeName);
            if(typeNameIndex != null)
            {
                return typeNameIndex.Value;
            }

            _signalIndicesToTypeNames[signalIndex].Add(typeName);
            // Appends a new EventData at the same position as the new type name, which keeps the
            // two lists index-parallel.
            _signalToTypeNameData[signalIndex].Add(new EventData(signalIndex == EmptyLocationIndex ? null : _signals[signalIndex], typeName));
            return _signalIndicesToTypeNames[signalIndex].Count - 1;
        }

        private int? GetLocationIndex(SignalType location)
        {
            if(location is null)
            {
                return EmptyLocationIndex;
            }

            var index = (int?)null;
            // A location counts as known when CompareTo returns 0, so equal locations that are
            // different instances share one index.
            var locationIndex = _signals.FindIndex((entry) => entry.CompareTo(location) == 0);
            if(locationIndex >= 0)
            {
                index = locationIndex;
            }

            return index;
        }

        private int UpdateAndGetLocationIndex(SignalType location)
        {
            var locationIndex = GetLocationIndex(location);
            if(locationIndex == null)
            {
                _signals.Add(location);
                locationIndex = _signals.Count - 1;
            }

            // Creates both per-location lists together, so later code can index either dictionary
            // for any location this method returned.
            if(!(_signalIndicesToTypeNames.ContainsKey(locationIndex.Value)))
            {
                _signalIndicesToTypeNames[locationIndex.Value] = new List<TypeName>();
                _signalToTypeNameData[locationIndex.Value] = new List<EventData>();
            }

            return locationIndex.Value;
        }

        internal EventData[] FindRelevantData(Expression expression)
        {
            var result = new List<EventData>();
            // A null expression selects nothing, so Find, FindNextFrom and FindPrevFrom then
            // return an empty result or null.
            if(expression is null)
            {
                return result.ToArray();
            }

            // Only locations held in _signals are visited, and a location must match the
            // expression before its type names are tested.
            for(int locIndex = 0; locIndex < _signals.Count; ++locIndex)
            {
                if(expression.Matches(_signals[locIndex]))
                {
                    // Search in typenames, retrieve datas
                    for(int typeNameIndex = 0; typeNameIndex < _signalIndicesToTypeNames[locIndex].Count; ++typeNameIndex)
                    {
                        var typeName = _signalIndicesToTypeNames[locIndex][typeNameIndex];
                        if(expression.Matches(typeName))
                        {
                            result.Add(_signalToTypeNameData[locIndex][typeNameIndex]);
                        }
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns a new container. Each selected EventData filters its own markers by period,
        /// relation and expression.
        /// </summary>
        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
            => new EventContainer(FindRelevantData(expression).Select(data => data.Find(period, expression, relation)).ToArray());

        /// <summary>
        /// Keeps the candidate with the earliest Period.From across all selected EventData. On
        /// equal starts the candidate found first is kept, because the test is strictly less-than.
        /// </summary>
        internal Marker FindNextFrom(DateTime from, Expression expression, bool excludeMatchingTime = false)
        {
            var result = (Marker)null;
            foreach (var eventData in FindRelevantData(expression))
            {
                var marker = eventData.FindNextFrom(from, expression, excludeMatchingTime);
                if(marker != null)
                {
                    if(result == null || marker.Period.From < result.Period.From)
                    {
                        result = marker;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors FindNextFrom but keeps the candidate with the latest Period.From.
        /// </summary>
        internal Marker FindPrevFrom(DateTime from, Expression expression, bool excludeMatchingTime = false)
        {
            var result = (Marker)null;
            foreach (var eventData in FindRelevantData(expression))
            {
                var marker = eventData.FindPrevFrom(from, expression, excludeMatchingTime);
                if(marker != null)
                {
                    if(result == null || marker.Period.From > result.Period.From)
                    {
                        result = marker;
                    }
                }
            }
            return result;
        }

        public int Count
            => _signalToTypeNameData.Values.Sum((listOfLists) =>
                       listOfLists.Sum(eventData => eventData.Count));

        /// <summary>
        /// Collects markers from every EventData and orders them by Period, so the result is sorted
        /// across all locations and types.
        /// </summary>
        public Marker[] ToMarkers()
        {
            var markers = new List<Marker>(Count);
            foreach(var signalEntries in _signalToTypeNameData.Values)
            {
                foreach(var typeData in signalEntries)
                {
                    markers.AddRange(typeData.ToMarkers());
                }
            }
            markers.Sort((a, b) => a.Period.CompareTo(b.Period));
            return markers.ToArray();
        }

        public Periods ToPeriods()
        {
            var periods = new Periods();
            foreach(var signalEntries in _signalToTypeNameData.Values)
            {
                foreach(var typeData in signalEntries)
                {
                    periods.Add(typeData.ToPeriods());
                }
            }
            return periods;
        }

        /// <summary>
        /// True when any stored marker stands in the given relation to the marker's period under
        /// the marker's OverlapExpression.
        /// </summary>
        public bool RelatesTo(Marker marker, Period.Relation relation)
            => !Find(marker.Period, relation, marker.OverlapExpression()).IsEmpty;

        /// <summary>
        /// Compares start times only. Empty EventData entries are skipped, so eventData.First is
        /// read only where data exists.
        /// </summary>
        public Marker First
        {
            get
            {
                var result = (Marker)null;
                foreach (var list in _signalToTypeNameData.Values.Where(lst => lst.Any()))
                {
                    foreach (var eventData in list.Where(data => data.IsEmpty == false))
                    {
                        var marker = eventData.First;
                        if (result == null || marker.Period.From < result.Period.From)
                        {
                            result = marker;
                        }
                    }
                }
                return result;
            }
        }


        /// <summary>
        /// Picks the marker with the latest start, not the latest end.
        /// </summary>
        public Marker Last
        {
            get
            {
                var result = (Marker)null;
                foreach (var list in _signalToTypeNameData.Values.Where(lst => lst.Any()))
                {
                    foreach (var eventData in list.Where(data => data.IsEmpty == false))
                    {
                        var marker = eventData.Last;
                        if (result == null || marker.Period.From > result.Period.From)
                        {
                            result = marker;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Rebuilds a fresh container from the sorted markers and merges adjacent entries there, so
        /// MergeAdjacent runs on the copy's own EventData slots and this container is left
        /// unchanged.
        /// </summary>
        public IFindResult Merged()
        {
            var result = new EventContainer(ToMarkers());
            foreach(var list in result._signalToTypeNameData.Values)
            {
                foreach(var eventData in list)
                {
                    eventData.MergeAdjacent();
                }
            }
            return result;
        }

        /// <summary>
        /// The argument must be an EventContainer, since the cast throws otherwise. Each source
        /// list takes its location from its first EventData, and empty lists are skipped before
        /// that read.
        /// </summary>
        public void DirtyMergeWith(IFindResult other)
        {
            foreach(var listOfData in ((EventContainer)other)._signalToTypeNameData.Values.Where(lst => lst.Any()))
            {
                var locationIndex = UpdateAndGetLocationIndex(listOfData.First().Location);
                foreach(var eventData in listOfData)
                {
                    var typeNameIndex = UpdateAndGetTypeNameIndex(locationIndex, eventData.TypeName);
                    _signalToTypeNameData[locationIndex][typeNameIndex].DirtyMergeWith(eventData);
                }
            }
        }

        public void RemoveIf(Predicate<Marker> comparison)
        {
            // Works on the array from ToMarkers, so removing entries does not change the sequence
            // being filtered.
            foreach(var marker in ToMarkers().Where(marker => comparison(marker)))
            {
                Remove(marker);
            }
        }

        public void RemoveMatching(IFindResult comparison)
        {
            foreach(var marker in ((EventContainer)comparison).ToMarkers())
            {
                Remove(marker);
            }
        }

        public bool IsEmpty
        {
            get
            {
                foreach(var listOfLists in _signalToTypeNameData.Values)
                {
                    if(listOfLists.Any(eventData => !eventData.IsEmpty))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public virtual void Add(Marker marker)
        {
            var locationIndex = UpdateAndGetLocationIndex(marker.Key.Location);
            var typeNameIndex = UpdateAndGetTypeNameIndex(locationIndex, marker.Key.Type.Name);

            _signalToTypeNameData[locationIndex][typeNameIndex]
                .Add(marker.ID, marker.Period, marker.Key.Type.Classification, marker.Properties);
        }

        /// <summary>
        /// Returns false when the location or type name was never indexed. Otherwise the EventData
        /// removes by period and classification, and marker.ID plays no part in the match.
        /// </summary>
        public virtual bool Remove(Marker marker)
        {
            var locationIndex = GetLocationIndex(marker.Key.Location);
            if (locationIndex == null || !_signalIndicesToTypeNames.ContainsKey(locationIndex.Value))
                return false;

            var typeIndex = GetTypeNameIndex(locationIndex.Value, marker.Key.Type.Name);
            if (typeIndex == null)
                return false;

            return _signalToTypeNameData[locationIndex.Value][typeIndex.Value].Remove(marker.Period, marker.Key.Type.Classification);
        }

        /// <summary>
        /// Linear scan that builds the marker array of each EventData in turn until an ID matches.
        /// A null ID returns null at once.
        /// </summary>
        public virtual Marker GetMarkerWithId(string markerId)
        {
            if (markerId is null)
                return null;

            foreach(var list in _signalToTypeNameData.Values)
            {
                foreach(var eventData in list)
                {
                    var marker = eventData.ToMarkers().FirstOrDefault(m => m.ID == markerId);
                    if(marker != null)
                        return marker;
                }
            }

            return null;
        }

        /// <summary>
        /// Produces one key for each classification of each type name at each location, so a type
        /// name with two classifications yields two keys.
        /// </summary>
        public MarkerKey[] Keys
        {
            get
            {
                var keyList = new List<MarkerKey>();
                // Search in typenames
                foreach (var locIndex in _signalToTypeNameData.Keys)
                {
                    for (int typeNameIndex = 0; typeNameIndex < _signalIndicesToTypeNames[locIndex].Count; ++typeNameIndex)
                    {
                        foreach (var classification in _signalToTypeNameData[locIndex][typeNameIndex].Classifications)
                        {
                            var type = new MarkerType(_signalIndicesToTypeNames[locIndex][typeNameIndex].ToString(), classification.ToString());
                            keyList.Add(new MarkerKey(type, _signals[locIndex]));
                        }
                    }
                }

                return keyList.ToArray();
            }
        }

        /// <summary>
        /// Starts from a copy of the requested period and merges in whatever each EventData reports
        /// as invalidated. The result is at least the requested range and can be wider, and
        /// CachedContent re-queries all of it.
        /// </summary>
        public Period Invalidate(Period period)
        {
            var invalidated = new Period(period);
            foreach (var listOfLists in _signalToTypeNameData.Values)
            {
                foreach (var dataPeriod in listOfLists.Select(eventData => eventData.Invalidate(period)))
                    invalidated.Merge(dataPeriod, true);
            }

            return invalidated;
        }

        /// <summary>
        /// Starts at the first marker found from the given time. Both closures capture the
        /// expression, so later moves stay within the same filter.
        /// </summary>
        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
            => new EventContainerIterator(FindNextFrom(time, expression), (from, excludeMatchingTime)=>FindNextFrom(from, expression, excludeMatchingTime), (from, excludeMatchingTime)=>FindPrevFrom(from, expression, excludeMatchingTime));

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
            => new EventContainerIterator(FindPrevFrom(time, expression), (from, excludeMatchingTime)=>FindNextFrom(from, expression, excludeMatchingTime), (from, excludeMatchingTime)=>FindPrevFrom(from, expression, excludeMatchingTime));
    }

    internal class EventContainerIterator : IMarkerIterator
    {
        private Func<DateTime, bool, Marker> _findNext;
        private Func<DateTime, bool, Marker> _findPrev;
        public EventContainerIterator(Marker marker, Func<DateTime, bool, Marker> findNext, Func<DateTime, bool, Marker> findPrev)
        {
            _findNext = findNext;
            _findPrev = findPrev;
            Value = marker;
        }

        public Marker Value { get; private set; }

        /// <summary>
        /// Searches from the current marker's start with excludeMatchingTime set. When nothing is
        /// found, Value stays unchanged, so a false return leaves the iterator on its last marker.
        /// </summary>
        public bool MoveNext()
        {
            if(Value is null)
                return false;

            var next = _findNext(Value.Period.From, true);
            if(next is null)
                return false;

            Value = next;
            return true;
        }
        
        /// <summary>
        /// Same as MoveNext but steps back through FindPrevFrom. A null Value, when no marker was
        /// found at creation, makes both moves return false.
        /// </summary>
        public bool MovePrevious()
        {
            if(Value is null)
                return false;

            var next = _findPrev(Value.Period.From, true);
            if(next is null)
                return false;

            Value = next;
            return true;
        }

        public Period SearchPeriod { get; set; }
    }
}
