/*
 * Stores the markers of one signal location and type name in a tree keyed by period. Each entry
 * holds a marker id, its properties and an index into the Classifications list instead of the
 * classification itself. Add, DirtyMergeWith and MergeAdjacent change the contents, and the
 * contents are read back as Marker objects whose type is rebuilt from TypeName and the indexed
 * classification. Find, FindNextFrom, FindPrevFrom and Invalidate each drive the tree's range
 * search with a function that tells whether a key lies before, inside or after the wanted range.
 * Stored indices stay valid because this class only appends to Classifications and never removes
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    internal class EventData
    {
        /// <summary>
        /// The comparer built in the constructor compares From alone, so entries are ordered by the
        /// start of their period and two periods with the same From compare as equal.
        /// </summary>
        LeftLeaningRedBlackTree<Period, Entry> _content;

        public EventData(SignalType signal, TypeName name)
            : this(signal, name, null) { }

        /// <summary>
        /// The classification list is copied, so later appends in UpdateAndGetClassificationIndex
        /// leave the caller's list unchanged; a null list starts empty.
        /// </summary>
        EventData(SignalType signal, TypeName name, List<TypeClassification> classifications)
        {
            Initialize(signal, name, classifications != null ? new List<TypeClassification>(classifications) : new List<TypeClassification>(),
                new LeftLeaningRedBlackTree<Period, Entry>((a,b) => a.From.CompareTo(b.From)));
        }

        void Initialize(SignalType signal, TypeName name, List<TypeClassification> classifications,
            LeftLeaningRedBlackTree<Period, Entry> content)
        {
            Location = signal;
            TypeName = name;
            Classifications = classifications;
            _content = content;
        }

        public List<TypeClassification> Classifications { get; private set; }

        public SignalType Location { get; private set; }

        public TypeName TypeName { get; private set; }

        public bool IsEmpty => _content.Count == 0;

        public void DirtyMergeWith(EventData other)
        {
            if (other.IsEmpty)
            {
                Initialize(Location, TypeName, Classifications, _content);
                return;
            }

            // Indices in other's entries point into other's list, so each one is turned back into
            // a classification and passed to the public Add, which re-indexes it against this list
            // and appends it when it is not yet known here.
            foreach (Period period in other._content.GetKeys())
            {
                Entry entry = other._content.GetValueForKey(period);
                TypeClassification cls = other.Classifications[entry.ClassificationIndex];

                Add(entry.MarkerId, period, cls, entry.Properties);
            }

            Initialize(Location, TypeName, Classifications, _content);
        }

        public bool HasMatchingContentTypeWith(EventData other) => Location.CompareTo(other.Location) == 0 && TypeName == other.TypeName;

        public int Count => _content.Count;

        /// <summary>
        /// Looks the classification up or appends it, so a new classification gets index Count - 1,
        /// e.g. index 2 when two are already stored.
        /// </summary>
        public void Add(string markerId, Period period, TypeClassification classification, MarkerProperties properties)
        {
            int classificationIndex = UpdateAndGetClassificationIndex(classification);

            Add(markerId, period, classificationIndex, properties);
        }

        /// <summary>
        /// Returns false without touching the tree when the classification was never stored;
        /// otherwise removes the entry at that period whatever classification it holds and returns
        /// the tree's result.
        /// </summary>
        public bool Remove(Period period, TypeClassification classification)
        {
            int classificationIndex = GetClassificationIndex(classification);
            if (classificationIndex < 0)
                return false;

            return _content.Remove(period);
        }

        /// <summary>
        /// An existing entry under the same key with the same classification index is kept with its
        /// own marker id and properties; one with another index is replaced by the new entry.
        /// </summary>
        void Add(string markerId, Period period, int classificationIndex, MarkerProperties properties)
        {
            if (_content.CheckIfValueExistsFor(period))
            {
                // same entities - skip adding
                if (_content.GetValueForKey(period).ClassificationIndex == classificationIndex)
                    return;

                _content.Remove(period);
            }

            _content.Add(period, new Entry(markerId, classificationIndex, properties));
        }
        
        public Marker[] ToMarkers()
        {
            List<Marker> markers = new List<Marker>(Count);
            foreach (Period period in _content.GetKeys())
            {
                Marker marker = CreateMarker(period, _content.GetValueForKey(period));
                markers.Add(marker);
            }
            return markers.ToArray();
        }

        public Periods ToPeriods()
        {
            Periods periods = new Periods();
            foreach (Period period in _content.GetKeys())
                periods.Add(period);
            return periods;
        }

        /// <summary>
        /// Returns a new EventData with the same location and type name, holding only entries whose
        /// period stands in the given relation to period and whose classification the expression
        /// accepts.
        /// </summary>
        internal EventData Find(Period period, ComponentModel.Expression expression, Period.Relation relation)
        {
            var result = new EventData(Location, TypeName);
            if (_content.Count == 0)  // avoid evaluating empty enumerables
                return result;

            // The expression is tested once per classification rather than once per entry, using
            // the marker key that classification would produce.
            var acceptedIndices = new HashSet<int>();
            for (int i = 0; i < Classifications.Count; i++)
            {
                MarkerKey key = new MarkerKey(new ComponentModel.MarkerType((string)(StringExpression)TypeName, (string)(StringExpression)Classifications[i]), Location);
                if (expression.Matches(key))
                    acceptedIndices.Add(i);
            }

            // Gives 0 for keys in the relation, otherwise 1 for keys starting after period.From
            // and -1 for the rest, so FindInRange can tell which way to search.
            Func<Period, int> searchFunc = key =>
            {
                if (!key.IsRelatedTo(period, relation))
                    return key.From > period.From ? 1 : -1;

                return 0;
            };

            foreach (var entity in _content.FindInRange(searchFunc))
            {
                if (!acceptedIndices.Contains(entity.Second.ClassificationIndex))
                    continue;

                // Adding through the classification itself re-indexes it against the result's own
                // list, which starts empty.
                result.Add(entity.Second.MarkerId, entity.First, Classifications[entity.Second.ClassificationIndex], entity.Second.Properties);
            }

            return result;
        }

        /// <summary>
        /// Marker of the smallest key, i.e. the earliest start under the tree's comparer; null when
        /// empty.
        /// </summary>
        internal Marker First
        {
            get
            {
                if (_content.Count == 0)
                    return null;

                Period period = _content.MinimumKey;
                Entry entry = _content.GetValueForKey(period);
                return CreateMarker(period, entry);
            }
        }

        /// <summary>
        /// Marker of the largest key, i.e. the latest start; null when empty.
        /// </summary>
        internal Marker Last
        {
            get
            {
                if (_content.Count == 0)
                    return null;

                Period period = _content.MaximumKey;
                Entry entry = _content.GetValueForKey(period);
                return CreateMarker(period, entry);
            }
        }

        int GetClassificationIndex(TypeClassification classification)
        {
            return Classifications.FindIndex(cls => cls == classification);
        }

        /// <summary>
        /// Appending at the end keeps every earlier index valid, which stored entries rely on.
        /// </summary>
        int UpdateAndGetClassificationIndex(TypeClassification classification)
        {
            int index = GetClassificationIndex(classification);
            if (index >= 0)
                return index;

            Classifications.Add(classification);
            return Classifications.Count - 1;
        }

        Marker CreateMarker(Period period, Entry entry)
        {
            ComponentModel.MarkerType type = new ComponentModel.MarkerType((string)(StringExpression)TypeName, (string)(StringExpression)Classifications[entry.ClassificationIndex]);
            return new Marker(entry.MarkerId, period, type, Location, entry.Properties);
        }

        /// <summary>
        /// Value stored per period; ClassificationIndex points into the owning EventData's
        /// Classifications. Properties is writable because MergeAdjacent replaces it with the
        /// merged properties of joined entries.
        /// </summary>
        class Entry
        {
            public readonly string MarkerId;
            public readonly int ClassificationIndex;
            public MarkerProperties Properties;

            public Entry(string markerId, int classificationIndex, MarkerProperties properties = null)
            {
                MarkerId = markerId;
                ClassificationIndex = classificationIndex;
                Properties = properties;
            }
        }

        /// <summary>
        /// The range is every key starting at or after from, or strictly after it when
        /// excludeMatchingTime is set; the first entry in the range whose marker the expression
        /// matches is returned, otherwise null.
        /// </summary>
        internal Marker FindNextFrom(DateTime from, ComponentModel.Expression expression, bool excludeMatchingTime)
        {
            Func<Period, int> searchFunc = key =>
            {
                if (key.From < from || (key.From == from && excludeMatchingTime))
                    return -1;

                return 0;
            };

            foreach (var pair in _content.FindInRange(searchFunc))
            {
                var marker = CreateMarker(pair.First, pair.Second);
                if (expression.Matches(marker))
                    return marker;
            }

            return null;
        }

        /// <summary>
        /// Mirror of FindNextFrom: keys starting at or before from are walked with the reverse
        /// range search, and the first matching marker from the late end is returned.
        /// </summary>
        internal Marker FindPrevFrom(DateTime from, ComponentModel.Expression expression, bool excludeMatchingTime)
        {
            Func<Period, int> searchFunc = key =>
            {
                if (key.From > from || (key.From == from && excludeMatchingTime))
                    return 1;

                return 0;
            };

            foreach (var pair in _content.FindInRangeReverse(searchFunc))
            {
                var marker = CreateMarker(pair.First, pair.Second);
                if (expression.Matches(marker))
                    return marker;
            }

            return null;
        }

        /// <summary>
        /// Collapses runs of consecutive entries, e.g. entries A, B, C where B attaches to A with
        /// the same classification index and C has another index end up as two entries: A merged
        /// with B, and C.
        /// </summary>
        public void MergeAdjacent()
        {
            if (IsEmpty)
                return;
                
            Period[] periods = _content.GetKeys().ToArray();
            // The growing period starts as a copy of the first key and later becomes the key
            // object of whichever entry broke the previous run.
            Period period = new Period(periods[0]);
            Entry entry = _content.GetValueForKey(period);
            var needsAdd = false;

            for (int i = 1; i < periods.Length; i++)
            {
                var linkPeriod = periods[i];
                Entry linkEntry = _content.GetValueForKey(linkPeriod);

                // Joins only neighbours with the same classification that satisfy Relation.AttachedToStart (end meets the next start)
                // with the growing period.
                if (linkEntry.ClassificationIndex == entry.ClassificationIndex && period.IsRelatedTo(linkPeriod, Period.Relation.AttachedToStart))
                {
                    // The growing period is taken out of the tree once, before Merge first changes
                    // it, and is added back with its merged extent when the run ends or the loop
                    // finishes; needsAdd records that it is out.
                    if (!needsAdd)
                        _content.Remove(period);

                    period.Merge(linkPeriod, true);
                    entry.Properties = MarkerProperties.Merge(entry.Properties, linkEntry.Properties);
                    _content.Remove(linkPeriod);
                    needsAdd = true;
                }
                else
                {
                    if (needsAdd)
                    {
                        _content.Add(period, entry);
                        needsAdd = false;
                    }
                    period = linkPeriod;
                    entry = linkEntry;
                }
            }

            if (needsAdd)
                _content.Add(period, entry);
        }

        /// <summary>
        /// Removes every entry whose period overlaps the given one and returns a copy of the given
        /// period merged with each removed key.
        /// </summary>
        public Period Invalidate(Period period)
        {
            var result = new Period(period);
            Func<Period, int> searchFunc = key =>
            {
                if (period.Overlaps(key))
                    return 0;

                return key.From > period.From ? 1 : -1;
            };

            // Collected into an array first, so entries are removed only after the range search
            // has finished.
            var indices = _content.FindInRange(searchFunc).ToArray();
            foreach (var entity in indices)
            {
                _content.Remove(entity.First);
                result.Merge(entity.First, false);
            }
            return result;
        }
    }
}
