/*
 * Keeps the covered part of a recording as a sorted list of merged intervals and reports it as a
 * total time and as a percentage of the recording span. Intervals are accepted only while
 * IsTracking is true, and each accepted one is joined with any interval it overlaps or touches
 * before CoverageRatioChanged fires. Changing RecordingStart clears the coverage, while setting
 * RecordingStop adds the span from start to the new stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Written from its callers (ICoveredIntervals had no implementation in any part): the time of a recording that has been
    /// covered (seen), as merged intervals; added to only while tracking. Its callers: the older workspace's CoveredIntervals
    /// (the manual-score and review steps, the coverage commands).
    /// </summary>
    [Serializable]
    public class CoveredIntervals : ICoveredIntervals
    {
        /// <summary>
        /// Kept sorted by From, and no two intervals overlap or touch, because AddInterval joins
        /// them.
        /// </summary>
        private List<Interval> _intervals = new List<Interval>();
        private DateTime _start = DateTime.MinValue, _stop = DateTime.MinValue;
        private bool _tracking, _scrolledToEnd;

        public event EventHandler TrackingStatusChanged;
        public event EventHandler CoverageRatioChanged;
        public event EventHandler CoverageReset;

        public CoveredIntervals() { }

        /// <summary>The span of a recording, nothing covered yet.</summary>
        public CoveredIntervals(DateTime start, DateTime stop)
        {
            _start = start;
            _stop = stop;
        }

        public void AddInterval(DateTime from, DateTime to)
        {
            // Dropped while not tracking, and when the interval is empty or reversed.
            if (!_tracking || to <= from) return;
            // Example: with 1–3 h and 5–7 h held, adding 3–5 h touches both, so all three join
            // into one 1–7 h interval.
            var added = new Interval(from, to);
            // the intervals it overlaps or touches are joined into it
            foreach (var joined in _intervals.Where(i => i.From <= to && i.To >= from).ToArray())
            {
                added = added.Union(joined);
                _intervals.Remove(joined);
            }
            _intervals.Add(added);
            _intervals.Sort((a, b) => a.From.CompareTo(b.From));
            // Reaching the stop marks the end as seen, but only when the span is positive;
            // MinValue for both start and stop leaves it false.
            if (_stop > _start && to >= _stop) _scrolledToEnd = true;
            CoverageRatioChanged?.Invoke(this, EventArgs.Empty);
        }

        public void AddRange(ICoveredIntervals intervals)
        {
            foreach (var interval in intervals) AddInterval(interval.From, interval.To);
        }

        public ICoveredIntervals Clone()
        {
            // MemberwiseClone would share the list and the event handlers, so the clone gets its
            // own copy of the list and no subscribers.
            var clone = (CoveredIntervals)MemberwiseClone();
            clone._intervals = new List<Interval>(_intervals);
            clone.TrackingStatusChanged = clone.CoverageRatioChanged = clone.CoverageReset = null;
            return clone;
        }

        public TimeSpan CoveredTime => new TimeSpan(_intervals.Sum(i => i.Duration.Ticks));

        public void Reset()
        {
            _intervals.Clear();
            _scrolledToEnd = false;
            CoverageReset?.Invoke(this, EventArgs.Empty);
            CoverageRatioChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool IsTracking
        {
            get { return _tracking; }
            set
            {
                if (_tracking == value) return;
                _tracking = value;
                TrackingStatusChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Percent of the span: 2.5 h covered of a 10 h span gives 25.0. The result is 0 when the
        /// span is empty or reversed.
        /// </summary>
        public double CoverageRatio => _stop > _start ? 100.0 * CoveredTime.Ticks / (_stop - _start).Ticks : 0;

        public bool HasScrolledToEnd => _scrolledToEnd;

        public int Count => _intervals.Count;

        public DateTime RecordingStart
        {
            get { return _start; }
            set
            {
                if (_start == value) return;
                _start = value;
                // A new start clears the coverage and raises CoverageReset and
                // CoverageRatioChanged.
                Reset();
            }
        }

        public DateTime RecordingStop
        {
            get { return _stop; }
            set
            {
                _stop = value;
                // Unlike RecordingStart there is no equality check. Each set adds start to the new
                // stop as covered when tracking, which also sets HasScrolledToEnd.
                AddInterval(_start, value);
            }
        }

        public IEnumerator<Interval> GetEnumerator() => _intervals.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
