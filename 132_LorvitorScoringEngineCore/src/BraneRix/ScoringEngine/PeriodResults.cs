using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.ScoringEngine
{
    /// <summary>
    /// Holds markers in a list that is sorted lazily: writes clear the sorted flag, and reads
    /// through Content sort it again before use.
    /// </summary>
    internal class PeriodResults : IEnumerable<Marker>
    {
        private List<Marker> _content;
        private bool _sorted;

        public PeriodResults()
        {
            _content = new List<Marker>();
        }
        public int Count => _content.Count;

        public Marker this[int index] => _content[index];

        internal void Add(Marker marker)
        {
            _content.Add(marker);
            _sorted = false;
        }

        internal void Remove(Marker marker)
        {
            // Removing cannot break an existing order, so the sorted flag is left as it is.
            _content.Remove(marker);
        }

        internal void MergeWith(PeriodResults other)
        {
            // With nothing held yet, this takes a copy of the other list and its sorted state, so
            // the merge walk is skipped.
            if(_content.Count == 0)
            {
                _content = new List<Marker>(other._content);
                _sorted = other._sorted;
                return;
            }

            //Just gonna mindlessly (but consciously) merge by iterating both roots to begin with
            var newentries = new List<Marker>();
            var i = 0;
            var k = _content.Count;
            var j = 0;
            var l = other._content.Count;
            // Walks both lists in sorted order. An entry equal to the current one here is skipped
            // as a duplicate, and an entry that sorts before the current one here is
            // added.
            while(i < k && j < l)
            {
                var fromthis = Content[i];
                var fromother = other.Content[j];
                if(fromthis.CompareTo(fromother) == 0)
                {
                    i++;
                    j++;
                    continue;
                }

                var headDiff = fromthis.CompareTo(fromother);
                // This side is behind in sort order, so only this index moves on and nothing
                // is taken from the other side.
                if(headDiff <= 0)
                {
                    i++;
                    continue;
                }

                if(headDiff > 0)
                {
                    newentries.Add(fromother);
                    j++;
                }
            }

            // Entries left on the other side after this list runs out are all appended.
            while(j < l)
            {
                newentries.Add(other.Content[j++]);
            }
            if (newentries.Any())
            {
                // Appending breaks the order, so the next read through Content sorts again.
                _content.AddRange(newentries);
                _sorted = false;
            }
        }

        internal Marker First => Content.Count > 0 ? Content.First() : null;

        internal Marker Last => Content.Count > 0 ? Content.Last() : null;

        /// <summary>
        /// Every ordered read must go through this property rather than _content so that the list
        /// is sorted first.
        /// </summary>
        private List<Marker> Content
        {
            get
            {
                if (!_sorted)
                {
                    _content.Sort();
                    _sorted = true;
                }
                return _content;
            }
        }

        internal void RemoveAll(System.Predicate<Marker> compare)
        {
            // Removing by predicate keeps the relative order, so the sorted flag stays valid.
            _content.RemoveAll(compare);
        }

        public IEnumerator<Marker> GetEnumerator() => Content.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => Content.GetEnumerator();
    }
}
