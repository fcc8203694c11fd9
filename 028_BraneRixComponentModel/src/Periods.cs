/*
 * Holds an ordered list of Period values and provides union, intersection, subtraction, inversion,
 * trimming and search on it. Add uses Find to get the run of stored periods that overlap or touch
 * the new one. It then merges that run into a single entry, or inserts the period at the suggested
 * index, which keeps the list sorted and non-overlapping as long as it already was. The union
 * operators, OrWith and the IEnumerable<Period> constructor go through Add. The indexer setter,
 * the clone-copy constructors and JoinedWhere write the list directly. Several scans rely on the
 * order to stop early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    public class Periods : IEnumerable<Period>, IComparable<Periods>
    {
        private List<Period> _periods;

        public Periods()
        {
            _periods = new List<Period>();
        }
        /// <summary>
        /// Copies src entry by entry through AddClone, skipping the entries the optional filter
        /// rejects. Nothing is merged, so the copy keeps src's order as it is.
        /// </summary>
        public Periods(Periods src, Func<Period, bool> validPeriodFilter = null)
        {
            validPeriodFilter = validPeriodFilter ?? (a => true);
            _periods = new List<Period>();
            foreach (Period aPeriod in src._periods.Where(validPeriodFilter))
            {
                AddClone(aPeriod);
            }
        }

        /// <summary>
        /// Takes the markers in the given order. Each marker's period is merged into the last
        /// stored entry when the two touch; otherwise it is appended as a clone. No sorting is
        /// done.
        /// </summary>
        public Periods(IEnumerable<Marker> markers)
        {
            _periods = new List<Period>();
            foreach (var marker in markers)
            {
                if (_periods.Count == 0)
                {
                    AddClone(marker.Period);
                    continue;
                }


                var lastPeriod = _periods[_periods.Count - 1];

                if (lastPeriod.IsRelatedTo(marker.Period, Period.Relation.Touches))
                    _periods[_periods.Count - 1] = Period.Merge(lastPeriod, marker.Period);
                else
                    AddClone(marker.Period);
            }
        }

        public Periods(Period src)
            : this()
        {
            AddClone(src);
        }

        /// <summary>
        /// Unlike the other copy constructors, this one goes through Add, so the input may be
        /// unsorted or overlapping. Periods with zero or negative length are dropped.
        /// </summary>
        public Periods(IEnumerable<Period> src)
        {
            _periods = new List<Period>();
            foreach (Period aPeriod in src)
            {
                if (aPeriod.Duration.TotalSeconds > 0)
                    Add(aPeriod.Clone());
            }
        }

        public static Periods Any
        {
            get
            {
                return new Periods(Period.Any);
            }
        }

        public static Periods Empty
        {
            get
            {
                return new Periods(Period.Empty);
            }
        }
        /// <summary>
        /// Joins each period into the previous joined one while comparison(previous, next) is true,
        /// taking the previous start and the next end. Entries that were not joined are the same
        /// Period objects as in this set.
        /// </summary>
        public Periods JoinedWhere(Func<Period, Period, bool> comparison)
        {
            if (_periods.Count == 0)
                return new Periods();

            List<Period> joined = new List<Period>() { _periods[0] };

            for (int i = 1; i < _periods.Count; ++i)
            {
                var last = joined.Last();
                if (comparison(last, _periods[i]))
                {
                    joined[joined.Count - 1] = new Period(last.From, _periods[i].To);
                }
                else
                    joined.Add(_periods[i]);
            }
            return new Periods() { _periods = joined };
        }
        /// <summary>
        /// Returns the gaps between periods inside enclosing, which defaults to this set's own
        /// span. With enclosing 0–10 and periods 2–4 and 6–8, the loop adds 0–2 and 4–6 and leaves
        /// next at 8, and 8–10 closes the result.
        /// </summary>
        public Periods Inverted(Period enclosing = null)
        {
            if (enclosing == null)
                enclosing = Enclosing;
            var inverted = new List<Period>();

            DateTime next = enclosing.From;
            foreach (Period period in _periods)
            {
                if (period.To < next)
                    continue;

                if (period.From > enclosing.To)
                    break;

                var split = new Period(next, period.From);
                if (split.Duration.TotalSeconds > 0)
                    inverted.Add(split);

                next = period.To;
            }

            if (next < enclosing.To)
                inverted.Add(new Period(next, enclosing.To));

            return new Periods() { _periods = inverted };
        }

        /// <summary>
        /// With 1–3, 5–7 and 9–10 stored, adding 2–6 finds the run 0–1. Entry 0 becomes
        /// Period.Merge of 2–6 and the span 1–7, and entry 1 is removed, leaving two entries. A
        /// period that touches nothing is inserted at the suggested index.
        /// </summary>
        public void Add(Period period)
        {
            if (_periods.Count == 0)
            {
                _periods.Add(period);
                return;
            }

            var result = Find(_periods.Count, i => _periods[i], period);

            if (result.IsEmpty)
            {
                if (result.Suggested == _periods.Count)
                    _periods.Add(period);
                else
                    _periods.Insert(result.Suggested, period);
                return;
            }

            // The run's outer bounds stand in for all its entries, so a single Merge covers every
            // touched period.
            var merged = Period.Merge(period, new Period(_periods[result.Start].From, _periods[result.Stop].To));
            _periods[result.Start] = merged;

            if (result.Count > 1)
            {
                _periods.RemoveRange(result.Start + 1, result.Count - 1);
            }
        }

        public void Add(Periods periods)
        {
            foreach (var period in periods)
            {
                Add(period);
            }
        }

        public void Clear()
        {
            _periods.Clear();
        }

        public bool IsEmpty
        {
            get { return _periods.Count == 0; }
        }

        /// <summary>
        /// Returns a Period that encloses the entire list of periods.
        /// The enclosing period will go from the lowest to the highest date of all the 
        /// periods. Empty periods in the middle will not be removed (ie. if one periods goes 
        /// from d1 to d2 and the second one from d3 to d4, this will still be used as the 
        /// duration even is d2 to d3 is not covered) 
        /// </summary>
        public Period Enclosing
        {
            get { 
                // The span runs from the first entry's start to the last entry's end, so it
                // depends on the list being sorted.
                return (!IsEmpty
                    ? new Period(_periods[0].From, _periods[_periods.Count - 1].To)
                    : new Period(DateTime.MinValue, DateTime.MinValue)); 
            }
        }

        public int Count
        {
            get { return _periods.Count; }
        }

        public Period this[int idx]
        {
            get { return _periods[idx]; }
            set { _periods[idx] = value; }
        }

        public Period First
        {
            get { return _periods.Count > 0 ? _periods[0] : null; }
        }

        public Period Last
        {
            get { return _periods.Count > 0 ? _periods[_periods.Count - 1] : null; }
        }

        public void ShiftBy(TimeSpan shift)
        {
            var oldPeriods = _periods;
            _periods = new List<Period>(_periods.Count);
            foreach (var period in oldPeriods)
            {
                _periods.Add(period.ShiftedBy(shift));
            }
        }

        /// <summary>
        /// A period that overlaps nothing leaves the set unchanged; Period.Any clears the whole set.
        /// </summary>
        public void Subtract(Period period)
        {
            if (!Overlap(period))
                return;
            if (period.CompareTo(Period.Any) == 0)
            {
                _periods.Clear();
                return;
            }

            // A subtracted period that lies within one stored period splits it in two: 0–10 minus
            // 3–5 becomes 0–3 and 5–10.
            if (period.IsRelatedToAnyOf(this, Period.Relation.LiesWithin))
            {
                var idx = _periods.FindIndex(x => period.IsRelatedTo(x, Period.Relation.LiesWithin));
                DateTime oldFrom = _periods[idx].From;
                DateTime from = period.From;
                DateTime to = period.To;
                DateTime oldTo = _periods[idx].To;

                _periods[idx] = new Period(oldFrom, from);
                _periods.Insert(idx + 1, new Period(to, oldTo));
            }
            else
            {
                // Each overlapping entry that starts before the subtracted period keeps its head.
                // Otherwise an entry that ends after it keeps its tail. A fully covered entry is
                // removed, and i steps back so that the next entry is not skipped.
                for (int i = 0; i < _periods.Count; ++i)
                {
                    if (_periods[i].To < period.From)
                        continue;

                    if (_periods[i].From > period.To)
                        break;

                    if (_periods[i].From < period.From)
                        _periods[i] = new Period(_periods[i].From, period.From);
                    else
                        if (_periods[i].To > period.To)
                            _periods[i] = new Period(period.To, _periods[i].To);
                        else
                        {
                            _periods.RemoveAt(i);
                            --i;
                        }
                }
            }
        }

        public void Trim(Period period)
        {
            TrimLeft(period.From);
            TrimRight(period.To);
        }

        /// <summary>
        /// With from 5 on 0–3, 4–8 and 9–10: 0–3 ends at or before 5 and is removed, 4–8 becomes
        /// 5–8, and the loop stops because the new first entry starts at from.
        /// </summary>
        public void TrimLeft(DateTime from)
        {
            while (_periods.Count > 0)
                if (_periods[0].To <= from)
                    _periods.RemoveAt(0);
                else if (_periods[0].From < from)
                    _periods[0] = new Period(from, _periods[0].To);
                else
                    break;
        }

        public void TrimRight(DateTime to)
        {
            while (_periods.Count > 0)
            {
                if (_periods.Last().From >= to)
                    _periods.RemoveAt(_periods.Count - 1);
                else if (_periods[_periods.Count - 1].To > to)
                    _periods[_periods.Count - 1] = new Period(_periods.Last().From, to);
                else
                    break;
            }
        }

        /// <summary>
        /// Sum of the entries' lengths, not the Enclosing span, so gaps between entries do not
        /// count.
        /// </summary>
        public TimeSpan Duration
        {
            get { return this.TotalDuration(); }
        }

        public bool Overlap(Period period)
        {
            return _periods.Any(a => a.Overlaps(period));
        }

        /// <summary>
        /// When period starts away from the first entry, a start index is estimated in proportion
        /// to that distance over the whole span and then adjusted by FindIdxFor. For example, 100
        /// entries over 100 h with a 30 h offset give an estimate of 30. The scan stops at the
        /// first entry that starts after period ends.
        /// </summary>
        public Periods FindOverlapping(Period period)
        {
            var results = new Periods();
            if (_periods.Count > 0)
            {
                var startTime = _periods[0].From;
                var endTime = _periods[_periods.Count - 1].To;

                var fitsInOverallPeriods = startTime <= period.To && endTime >= period.From;
                if (fitsInOverallPeriods)
                {
                    var idx = 0;
                    if (period.From != startTime)
                    {
                        var timeShift = period.From > startTime ? period.From - startTime : startTime - period.From;
                        // calculate the approx. array idx for the start time and ease the process of looking for a match
                        idx = FindIdxFor(startTime, Math.Min(_periods.Count - 1, (int)(_periods.Count * timeShift.TotalSeconds / (endTime - startTime).TotalSeconds)));
                    }

                    for (var i = idx; i <= _periods.Count - 1; i++)
                    {
                        if (_periods[i].Overlaps(period))
                        {
                            results.Add(_periods[i]);
                        }
                        else if (_periods[i].From > period.To)
                            break;
                    }
                }
            }
            return results;
        }

        public bool AnyIsRelatedTo(Period.Relation relation, Period period)
        {
            return _periods.Any(a => a.IsRelatedTo(period, relation));
        }

        /// <summary>
        /// A negative span moves each start earlier, a positive one moves each end later, and zero
        /// returns a copy. Results are rebuilt through OrWith, so 0–2 and 3–5 widened by 1 give 0–3
        /// and 3–6, which touch and become one entry.
        /// </summary>
        public Periods ExpandEach(TimeSpan span)
        {
            if (IsEmpty)
                return new Periods();
            else if (span < TimeSpan.Zero)
            {
                var results = new Periods();
                foreach (var p in _periods)
                    results.OrWith(new Period(p.From + span, p.To));
                return results;
            }
            else if (span <= TimeSpan.Zero)
                return new Periods(_periods);
            else
            {
                var results = new Periods();
                foreach (var p in _periods)
                    results.OrWith(new Period(p.From, p.To + span));
                return results;
            }
        }

        private void AddClone(Period a)
        {
            _periods.Add(a.Clone());
        }

        public Period[] ToArray()
        {
            return _periods.ToArray();
        }

        /// <summary>
        /// Returns the most precise position for a given date time.
        /// An array index might not match the exactly best possible
        /// idx in total duration of periods. This algorithm can find 
        /// the more accurate array idx for a given date and 'anchor' idx
        /// </summary>
        /// <param name="idx">the idx of the _periods should be within the range of the _periods count</param>
        int FindIdxFor(DateTime dt, int idx)
        {
            // With starts 0, 5 and 10, dt 7 and idx 2: the first loop steps back to 1, and the
            // second steps forward to 2, where 10 is not below 7. The final decrement then returns
            // 1, the last entry starting before dt.
            int result = idx;
            if (_periods[result].From > dt)
            {
                for (; _periods[result].From > dt && result > 0; result--) ;
            }
            if (_periods[result].From < dt)
            {
                for (; _periods[result].From < dt && result < _periods.Count; result++) ;
                if (result > 0) result--;
            }
            return result;
        }

        /// <summary>
        /// Both tests are strict comparisons, so an entry that shares only an end point with period
        /// counts as neither before nor after it.
        /// </summary>
        public static ItemFinder.RangeResult Find(int length, Func<int, Period> indexer, Period period)
        {
            return ItemFinder.FindRange(length,
                i => indexer(i),
                // Before / after as the twin words them; Period has no PartiallyDeterminedWith.
                p => period.To < p.From,
                p => period.From > p.To);
        }

        /// <summary>
        /// First clips this set to other's overall span, which is enough when other has one entry.
        /// With more entries, a sweep runs two cursors over both sorted lists, with myIdx walking
        /// other and otherIdx walking this set. It keeps the intersection of each overlapping pair
        /// and advances the cursor whose period ends first, so that one long period can meet
        /// several short ones.
        /// </summary>
        public void AndWith(Periods other)
        {
            AndWith(other.Enclosing);
        
            if (other._periods.Count > 1)
            {
                var result = new Periods();

                int myIdx = 0, otherIdx = 0;

                while (myIdx < other._periods.Count && otherIdx < _periods.Count)
                {
                    var period = other._periods[myIdx];
                    var curPeriod = _periods[otherIdx];
                    if (period.To < curPeriod.From)
                    {
                        myIdx++;
                        continue;
                    }
                    if (curPeriod.To < period.From)
                    {
                        otherIdx++;
                        continue;
                    }

                    result.Add(period & curPeriod);

                    if (period.To < curPeriod.To)
                        myIdx++;
                    else
                        otherIdx++;
                }

                _periods = result._periods;
            }
        }
        /// <summary>
        /// Keeps only the run that Find reports for other. The first and last entries of the run
        /// are intersected with other, inner entries are kept whole, and everything outside the run
        /// is removed. If nothing touches other, the set is cleared.
        /// </summary>
        public void AndWith(Period other)
        {
            var result = Find(_periods.Count, i => _periods[i], other);

            if (result.IsEmpty)
            {
                _periods.Clear();
                return;
            }
            
            _periods[result.Start] = _periods[result.Start] & other;
            if (result.Count > 1)
            {
                _periods[result.Stop] = _periods[result.Stop] & other;
            }

            // The tail is removed before the head, so result.Stop still indexes the right entry.
            if (result.Stop < _periods.Count - 1)
                _periods.RemoveRange(result.Stop + 1, _periods.Count - (result.Stop + 1));

            if (result.Start > 0)
                _periods.RemoveRange(0, result.Start);
        }

        public void OrWith(Period period)
        {
            Add(period);
        }

        public void OrWith(Periods periods)
        {
            foreach (Period period in periods)
            {
                OrWith(period);
            }
        }

        public bool Contains(DateTime time)
        {
            return _periods.Any(p => p.Contains(time));
        }

        /// <summary>
        /// Intersects each period of the set with more entries against the shorter set. The pieces
        /// are added through Add, so the result stays sorted and merged.
        /// </summary>
        public static Periods operator&(Periods first, Periods second)
        {
            var result = new Periods();

            var longer = first.Count < second.Count ? second : first;
            var shorter = first.Count >= second.Count ? second : first;

            foreach (var period in longer)
            {
                var ands = period & shorter;
                if (ands.IsEmpty)
                    continue;
                foreach (var p in ands)
                {
                    result.Add(p);
                }
            }

            return result;
        }

        /// <summary>
        /// Once a non-empty piece has been found, the first empty one ends the loop, because later
        /// entries of a sorted set start later still.
        /// </summary>
        public static Periods operator&(Periods periods, Period period)
        {
            Periods result = new Periods();
            foreach (var p in periods.Select(x => x & period))
            {
                if (!p.IsEmpty)
                    result.Add(p);
                else if (!result.IsEmpty)
                    break;
            }
            return result;
        }
        public static Periods operator &(Period period, Periods periods)
        {
            return periods & period;
        }

        public static Periods operator |(Periods first, Periods second)
        {
            var result = new Periods(first);
            foreach (var p in second)
                result.Add(p);
            return result;
        }

        public static Periods operator|(Periods periods, Period period)
        {
            Periods result = new Periods(periods);
            result.Add(period);
            return result;
        }
        public static Periods operator |(Period period, Periods periods)
        {
            return periods | period;
        }

        /// <summary>
        /// Lets a single Period be used wherever Periods is expected, wrapped as a one-entry set
        /// that holds a clone.
        /// </summary>
        public static implicit operator Periods(Period period)
        {
            return new Periods(period);
        }

        #region IEnumerable<Period> Members

        public IEnumerator<Period> GetEnumerator()
        {
            return _periods.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _periods.GetEnumerator();
        }

        #endregion


        #region IComparable<Periods> Members

        /// <summary>
        /// Orders by enclosing span, then by entry count, then entry by entry. The loop is reached
        /// only when both counts are equal, so indexing other stays in range.
        /// </summary>
        public int CompareTo(Periods other)
        {
            var temp = Enclosing.CompareTo(other.Enclosing);
            if (temp != 0)
                return temp;

            temp = Count.CompareTo(other.Count);
            if (temp != 0)
                return temp;

            for(int i = 0; i < _periods.Count; ++i)
            {
                temp = _periods[i].CompareTo(other._periods[i]);
                if (temp != 0)
                    return temp;
            }

            return 0;
        }

        #endregion
    }
}
