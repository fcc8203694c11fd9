using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
    /// <summary>
    /// Stores resulting markers from Periodlist applications.
    /// </summary>
    class PeriodResults : IEnumerable<Marker>
    {
        /// <summary>
        /// Sorted collection of resulting markers.
        /// </summary>
        private List<Marker> _content;

        /// <summary>
        /// Indicates whether the content list is currently sorted.
        /// </summary>
        private bool _sorted;



        /// <summary>
        /// Initialises a new instance of the PeriodResults class.
        /// </summary>
        public PeriodResults()
        {
            _content = new List<Marker>();
        }



        /// <summary>
        /// Gets the number of resulting markers.
        /// </summary>
        public int Count
        {
            get { return _content.Count; }
        }
        public Marker this[int index]
        {
            get { return _content[index]; }
        }

        /// <summary>
        /// Adds a new Marker to the collection of resulting markers.
        /// </summary>
        /// <param name="marker">
        /// Marker to add to the collection of resulting markers.
        /// </param>
        internal void Add(Marker marker)
        {
            _content.Add(marker);
            _sorted = false;
        }

        /// <summary>
        /// Removes a Marker from the collection of resulting markers.
        /// </summary>
        /// <param name="marker">
        /// Marker to remove from the Results list.
        /// </param>
        internal void Remove(Marker marker)
        {
            // Removing cannot break the order, so the sorted flag is left as is.
            _content.Remove(marker);
        }

        /// <summary>
        /// Merges the results of another set.
        /// </summary>
        /// <param name="other">
        /// ResultList to merge with the current ResultList.
        /// </param>
        internal void MergeWith(PeriodResults other)
        {
            // An empty list just takes a copy of the other's markers and its sorted flag.
            if (_content.Count == 0)
            {
                _content = new List<Marker>(other._content);
                _sorted = other._sorted;
                return;
            }

            var addList = new List<Marker>(); // items to add at end 

            int thisIndex = 0;
            int otherIndex = 0;

            int thisCount = _content.Count;
            int otherCount = other._content.Count;

            // There are still values to compare
            while (thisIndex < thisCount && otherIndex < otherCount)
            {
                Marker thisMarker = Content[thisIndex];
                Marker otherMarker = other.Content[otherIndex];

                // Equal markers are consumed on both sides, so duplicates present in both lists
                // are not added twice.
                if (thisMarker.CompareTo(otherMarker) == 0) // An mathing record has been found
                {
                    // No change is required...
                    thisIndex++;
                    otherIndex++;
                    continue;
                }
                int comparison = thisMarker.CompareTo(otherMarker);
                // When this marker does not sort later, only this side advances so the other
                // marker is checked against the next one here.
                if (comparison <= 0) // The current location is before or at.
                {
                    thisIndex++;
                    continue;
                }

                if (comparison > 0) // The other has to be inserted before the current 
                {
                    addList.Add(otherMarker);
                    otherIndex++;
                }
            }

            // Add all of the new items to the end of the list
            while (otherIndex < otherCount)
            {
                addList.Add(other.Content[otherIndex]);
                otherIndex++;
            }

            // If there was some new markers then they need to be added at the end.
            if (addList.Any())
            {
                _content.AddRange(addList);
                _sorted = false;
            }
        }

        /// <summary>
        /// Retrieve the earliest result of the set
        /// </summary>
        internal Marker First
        {
            get { return Content.Count > 0 ? Content.First() : null; }
        }

        /// <summary>
        /// Retrieve the latest result of the set.
        /// </summary>
        internal Marker Last
        {
            get
            {
                if (Content.Count == 0) return null;
                return Content.Count > 0 ? Content.Last() : null;
            }
        }

        /// <summary>
        /// Gets the ordered list of results.
        /// </summary>
        private List<Marker> Content
        {
            // Sorts on first read after a change, using the markers' default comparison.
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

        /// <summary>
        /// Removes Markers from the ResultList as determined by the comparer
        /// </summary>
        /// <param name="compare">
        /// Predicate indicating Markers which are to be removed.
        /// </param>
        internal void RemoveAll(Predicate<Marker> compare)
        {
            // Removing keeps the existing order, so the sorted flag stays valid.
            _content.RemoveAll(compare);
        }


        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through the resulting markers.
        /// </summary>
        /// <returns>IEnumerator of Markers</returns>
        public IEnumerator<Marker> GetEnumerator()
        {
            return Content.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through the resulting markers.
        /// </summary>
        /// <returns>Enumerator of markers.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Content.GetEnumerator(); ;
        }

        #endregion
    }
}
