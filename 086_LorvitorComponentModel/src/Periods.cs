/*
 * Keeps a list of Period members sorted by start time and, through Add, merges any new period with
 * the members it overlaps or touches, so the set stays ordered and disjoint. Union, intersection,
 * inversion, subtraction and trimming are built on that list: Add and AndWith(Period) use Find to
 * locate the run of members a period meets, and most other operations either call Add or rebuild
 * the list in order. A few paths (AddDirect, the indexer setter, ShiftBy, Expand, ExpandRight)
 * write members without merging, so the ordering they keep comes from their input. Comparison is
 * by enclosing span, then count, then member by member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// This class represents collection of non overlapping instances of <see cref="Period"/> class ordered by start 
    /// date time, which are sorted, from the earliest start date time to the latest end date time. 
    /// It hides internal implementation from users, but will take care about making it optimal. 
    /// Provides API for simple and fast adding of new periods, which doesn't already exists in the collection 
    /// or any kind of complex calculations and queries.
    /// </summary>
    public class Periods : IEnumerable<Period>, IComparable<Periods>
    {
        /// <summary>
        /// Sorted by From and replaced wholesale by several methods (ShiftBy, Expand, AndWith), so
        /// never keep a reference to this list outside the class.
        /// </summary>
        private List<Period> _periods;

        public Periods()
        {
            _periods = new List<Period>();
        }

        /// <summary>
        /// Clones each source member that passes the filter and appends it without merging, so the
        /// source order carries over unchanged; a null filter keeps every member.
        /// </summary>
        public Periods(Periods src, Func<Period, bool> validPeriodFilter = null)
        {
            if (validPeriodFilter == null)
                validPeriodFilter = p => true;

            _periods = new List<Period>();
            foreach (var period in src._periods.Where(validPeriodFilter))
            {
                this.AddDirect(period);
            }
        }

        /// <summary>
        /// Holds exactly one clone of src, whatever its duration; Periods.Empty is built this way
        /// around Period.Empty and so has Count 1.
        /// </summary>
        public Periods(Period src)
            : this()
        {
            this.AddDirect(src);
        }

        /// <summary>
        /// Skips members whose duration is zero or negative and adds clones of the rest through
        /// Add, so unsorted or overlapping input comes out ordered and merged.
        /// </summary>
        public Periods(IEnumerable<Period> src)
        {
            _periods = new List<Period>();
            foreach (var period in src)
            {
                if (period.Duration.TotalSeconds > 0)
                    this.Add(period.Clone());
            }
        }

        public static Periods Any
        {
            get { return new Periods(Period.Any); }
        }

        public static Periods Empty
        {
            get { return new Periods(Period.Empty); }
        }

        /// <summary>
        /// Walks the members in order and stretches the last kept period to the current member's To
        /// whenever comparison(last, current) holds. For example, with members 1–2, 3–4, 10–11 and
        /// a comparison accepting gaps under 2, the result is 1–4, 10–11.
        /// </summary>
        public Periods JoinedWhere(Func<Period, Period, bool> comparison)
        {
            if (_periods.Count == 0)
                return new Periods();

            var newCollection = new List<Period>(new[] { _periods[0] });
            for (int i = 1; i < _periods.Count; i++)
            {
                var last = newCollection.Last();
                if (comparison(last, _periods[i]))
                    newCollection[newCollection.Count - 1] = new Period(last.From, _periods[i].To);
                else
                    newCollection.Add(_periods[i]);
            }

            // The new list is already ordered, so it is assigned directly instead of going through
            // Add.
            return new Periods { _periods = newCollection };
        }

        /// <summary>
        /// Returns the gaps between members inside enclosing, which defaults to this set's own
        /// Enclosing, so the default yields only the interior gaps. For example, members 2–4 and
        /// 6–8 inside 0–10 give 0–2, 4–6 and 8–10.
        /// </summary>
        public Periods Inverted(Period enclosing = null)
        {
            if (enclosing == null)
                enclosing = this.Enclosing;
            var newCollection = new List<Period>();
            DateTime lastTo = enclosing.From;
            foreach (var period in _periods)
            {
                // lastTo is a cursor that starts at enclosing.From and then moves to each member's
                // To.
                if (period.To < lastTo) // skip unneeded (earlier) periods
                    continue;
                if (period.From > enclosing.To)
                    break;
                var per = new Period(lastTo, period.From);
                // Touching members, or a member that starts before the cursor, produce a gap of
                // zero or negative length, which is dropped.
                if (per.Duration.TotalSeconds > 0)
                    newCollection.Add(per);
                lastTo = period.To;
            }

            // Adds the tail gap only when the last member ended before enclosing.To.
            if (lastTo < enclosing.To)
                newCollection.Add(new Period(lastTo, enclosing.To));
            return new Periods { _periods = newCollection };
        }

        public void Add(Period period)
        {
            if (_periods.Count == 0)
            {
                _periods.Add(period);
                return;
            }

            // Find reports the run of members that lie neither wholly after nor wholly before
            // period; because the tests are strict, a member that only touches period at an
            // endpoint is part of the run.
            var findResult = Find(_periods.Count, index => _periods[index], period);
            if (findResult.IsEmpty)
            {
                // When nothing is met, Suggested is the insertion index that keeps the list
                // sorted, and Count means append.
                if (findResult.Suggested == _periods.Count)
                    _periods.Add(period);
                else
                    _periods.Insert(findResult.Suggested, period);
                return;
            }

            var first = _periods[findResult.Start];
            var last = _periods[findResult.Stop];
            // Carries the SubPeriods of the first matched member, plus those of the last when more
            // than one member matched.
            var combined = findResult.Count == 1 ? first.SubPeriods : first.SubPeriods.Concat(last.SubPeriods).ToArray();
            var newPeriod = Period.Merge(period, new Period(first.From, last.To, combined));
            // The merged period replaces the first member of the run, and the remaining members of
            // the run are removed below, so the list stays disjoint.
            _periods[findResult.Start] = newPeriod;
            if (findResult.Count > 1)
            {
                _periods.RemoveRange(findResult.Start + 1, findResult.Count - 1);
            }
        }

        /// <summary>
        /// Each member goes through Add and is merged with this set.
        /// </summary>
        public void Add(Periods periods)
        {
            foreach (var period in periods)
            {
                // Periods have already been checked
                this.Add(period);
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
        /// Relies on the sort: spans from the first member's From to the last member's To. An empty
        /// set gives a zero-length period at DateTime.MinValue.
        /// </summary>
        public Period Enclosing
        {
            get
            {
                if (!this.IsEmpty)
                    return new Period(_periods[0].From, _periods[_periods.Count - 1].To);
                else
                    return new Period(DateTime.MinValue, DateTime.MinValue);
            }
        }

        public int Count
        {
            get { return _periods.Count; }
        }

        public Period this[int idx]
        {
            get { return _periods[idx]; }
            // Writes the slot directly, with no re-sorting or merging.
            set { _periods[idx] = value; }
        }

        public Period First
        {
            // Both First and Last return null on an empty set instead of throwing.
            get { if (_periods.Count <= 0) return null; else return _periods[0]; }
        }

        public Period Last
        {
            get { if (_periods.Count <= 0) return null; else return _periods[_periods.Count - 1]; }
        }

        /// <summary>
        /// Every member moves by the same amount, so order and disjointness are kept.
        /// </summary>
        public void ShiftBy(TimeSpan shift)
        {
            int count = _periods.Count;
            var newList = new List<Period>(count);
            foreach (var period in _periods)
            {
                newList.Add(period.ShiftedBy(shift));
            }
            _periods = newList;
        }

        /// <summary>
        /// Moves each To later by shift without re-merging, so neighbours closer than shift overlap
        /// afterwards.
        /// </summary>
        public void ExpandRight(TimeSpan shift)
        {
            int count = _periods.Count;
            var newList = new List<Period>(count);
            foreach (var period in _periods)
            {
                newList.Add(new Period(period.From, period.To + shift));
            }
            _periods = newList;
        }

        /// <summary>
        /// Widens each member by shift on both sides; as with ExpandRight, members are not
        /// re-merged.
        /// </summary>
        public void Expand(TimeSpan shift)
        {
            int count = _periods.Count;
            var newList = new List<Period>(count);
            foreach (var period in _periods)
            {
                newList.Add(new Period(period.From - shift, period.To + shift));
            }
            _periods = newList;
        }

        /// <summary>
        /// Subtracts <paramref name="period"/> from current set of <see cref="Periods"/> making themas
        /// disjunct from specified <see cref="Period"/>.
        /// Method looks for overlapping periods at begin or end of specified <see cref="Period"/> and 
        /// adjusts them accoringly (e.g. if there is a <see cref="Period"/> which contains specified <paramref name="period"/>,
        /// it will be split into a part before and a part after specified <paramref name="period"/>).
        /// In any case an order of the set will be kept.
        /// </summary>
        /// <param name="period"><see cref="Period"/> to subtract.</param>
        public void Subtract(Period period)
        {
            // Leaves the set unchanged when the period misses every member, and clears it when
            // the period equals Period.Any.
            if (!Overlap(period))
                return;
            if (period.CompareTo(Period.Any) == 0)
            {
                _periods.Clear();
                return;
            }

            // A period inside a single member splits that member in two. For example, member 0–10
            // minus 3–5 becomes 0–3 and 5–10.
            if (period.IsRelatedToAnyOf(this, Period.Relation.LiesWithin))
            {
                var foundPeriod = _periods.FindIndex(p => p.From <= period.From && p.To >= period.To);
                var from = _periods[foundPeriod].From;
                var toStartPerdiod = period.From;
                var fromEndPeriod = period.To;
                var to = _periods[foundPeriod].To;
                _periods[foundPeriod] = new Period(from, toStartPerdiod);
                _periods.Insert(foundPeriod + 1, new Period(fromEndPeriod, to));
                return;
            }

            // Otherwise each member the period meets loses its head or tail, or is removed when it
            // lies wholly inside.
            for (int i = 0; i < _periods.Count; i++)
            {
                if (_periods[i].To < period.From)
                    continue;
                else if (_periods[i].From > period.To)
                    break;
                else
                {
                    // A member that starts before the period keeps only its head up to
                    // period.From; one that ends after it keeps only its tail from period.To.
                    if (_periods[i].From < period.From)
                        _periods[i] = new Period(_periods[i].From, period.From);
                    else if (_periods[i].To > period.To)
                        _periods[i] = new Period(period.To, _periods[i].To);
                    else
                    {
                        // A member that lies wholly inside the subtracted period is removed.
                        _periods.RemoveAt(i);
                        // Steps back after RemoveAt so the member that shifted into slot i is
                        // checked.
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Clips the set to period; left first, then right.
        /// </summary>
        public void Trim(Period period)
        {
            this.TrimLeft(period.From);
            this.TrimRight(period.To);
        }

        /// <summary>
        /// Because members are sorted, leading members ending at or before from are dropped one by
        /// one, and the first one left is clipped when it straddles from.
        /// </summary>
        public void TrimLeft(DateTime from)
        {
            while (_periods.Count > 0)
            {
                if (_periods[0].To <= from)
                {
                    _periods.RemoveAt(0);
                }
                else
                {
                    if (_periods[0].From < from)
                        _periods[0] = new Period(from, _periods[0].To);
                    break;
                }
            }
        }

        /// <summary>
        /// Mirror of TrimLeft, working backwards from the last member.
        /// </summary>
        public void TrimRight(DateTime to)
        {
            while (_periods.Count > 0)
            {
                if (_periods.Last().From >= to)
                {
                    _periods.RemoveAt(_periods.Count - 1);
                }
                else
                {
                    if (_periods[_periods.Count - 1].To > to)
                        _periods[_periods.Count - 1] = new Period(_periods.Last().From, to);
                    break;
                }
            }
        }

        public TimeSpan Duration
        {
            get
            {
                return this.TotalDuration();
            }
        }

        public bool Overlap(Period period)
        {
            return _periods.Any(p => p.Overlaps(period));
        }

        /// <summary>
        /// Checks against the enclosing span first, then scans forward from an estimated start
        /// index and collects every member that overlaps period.
        /// </summary>
        public Periods FindOverlapping(Period period)
        {
            var result = new Periods();
            if (_periods.Count > 0)
            {
                var from = _periods[0].From;
                var to = _periods[_periods.Count - 1].To;
                if (from <= period.To && to >= period.From)
                {
                    int start = 0;
                    if (period.From != from)
                    {
                        // Roughly findout where possible from index could be
                        var possibleDistance = period.From > from ? period.From - from : from - period.From;
                        // Guesses an index by assuming the members are spread evenly between the
                        // first From and the last To. For example, 100 members over 1000 seconds
                        // with a distance of 250 seconds give 25.
                        start = FindStartIndex(from, (int)(_periods.Count * possibleDistance.TotalSeconds / (to - from).TotalSeconds));
                    }

                    for (int i = start; i <= _periods.Count - 1; i++)
                    {
                        if (_periods[i].Overlaps(period))
                            result.Add(_periods[i]);
                        else if (_periods[i].From > period.To)
                            break;
                    }
                }
            }

            return result;
        }

        public bool AnyIsRelatedTo(Period.Relation relation, Period period)
        {
            return _periods.Any(p => p.IsRelatedTo(period, relation));
        }

        /// <summary>
        /// Returns a new merged set. A negative span moves each From earlier and a positive span
        /// moves each To later; OrWith fuses any results that now overlap.
        /// </summary>
        public Periods ExpandEach(TimeSpan span)
        {
            if (this.IsEmpty)
                return new Periods();

            if (span < TimeSpan.Zero)
            {
                Periods p = new Periods();
                foreach (var item in _periods)
                {
                    p.OrWith(new Period(item.From + span, item.To));
                }
                return p;
            }
            else if (span <= TimeSpan.Zero)
                return new Periods(_periods);
            else
            {
                Periods p = new Periods();
                foreach (var item in _periods)
                {
                    p.OrWith(new Period(item.From, item.To + span));
                }
                return p;
            }
        }

        /// <summary>
        /// Clones and appends without a search or a merge, so callers must supply members in order.
        /// </summary>
        private void AddDirect(Period period)
        {
            _periods.Add(period.Clone());
        }

        public Period[] ToArray()
        {
            return _periods.ToArray();
        }

        /// <summary>
        /// Clamps the guess into range, walks down while the member starts after from, walks up
        /// while it starts before, then steps back one.
        /// </summary>
        private int FindStartIndex(DateTime from, int possibleStart)
        {
            int result = Math.Max(0, Math.Min(possibleStart, _periods.Count - 1));
            if (_periods[result].From > from)
            {
                for (; _periods[result].From > from && result > 0; result--) { }
            }
            if (_periods[result].From < from)
            {
                for (; _periods[result].From < from && result < _periods.Count; result++) { }
                if (result > 0)
                    result--;
            }

            return result;
        }

        /// <summary>
        /// This performs brute force linear algorithm with biased check of start and end indices.
        /// </summary> 
        public static ItemFinder.RangeResult Find(int length, Func<int, Period> indexer, Period period)
        {
            // The first test is true for an item that starts after period ends and the second for
            // one that ends before period starts; Find's range is made of the items for which
            // neither holds.
            return ItemFinder.FindRange<Period>(length, indexer,
                item => period.To < item.From,
                item => period.From > item.To
                );
        }

        /// <summary>
        /// Clips this set to other's enclosing span; when other has more than one member, it then
        /// intersects the two sorted lists in a single two-pointer pass.
        /// </summary>
        public void AndWith(Periods other)
        {
            this.AndWith(other.Enclosing);
            if (other.Count > 1)
            {
                Periods per = new Periods();
                int checkedPeriodsIndex = 0, ourPeriodsIndex = 0;
                while (checkedPeriodsIndex < other.Count && ourPeriodsIndex < this.Count)
                {
                    var checkedPeriod = other._periods[checkedPeriodsIndex];
                    var ourPeriod = _periods[ourPeriodsIndex];
                    // Advances whichever pointer's member ends first, since that member cannot
                    // meet any later member of the other list.
                    if (checkedPeriod.To < ourPeriod.From)
                        checkedPeriodsIndex++;
                    else if (ourPeriod.To < checkedPeriod.From)
                        ourPeriodsIndex++;
                    else
                    {
                        per.Add(checkedPeriod & ourPeriod);
                        if (checkedPeriod.To < ourPeriod.To)
                            checkedPeriodsIndex++;
                        else
                            ourPeriodsIndex++;
                    }
                }
                _periods = per._periods;
            }
        }

        public void AndWith(Period other)
        {
            // Clears the set when nothing meets other; otherwise it keeps only the run that Find
            // reports.
            var findResult = Find(_periods.Count, index => _periods[index], other);
            if (findResult.IsEmpty)
            {
                _periods.Clear();
                return;
            }

            // Only the first and last members of the run can stick out past other, so only they
            // are clipped with &.
            _periods[findResult.Start] = _periods[findResult.Start] & other;
            if (findResult.Count > 1)
                _periods[findResult.Stop] = _periods[findResult.Stop] & other;
            // Removes the tail before the head so that findResult.Start still points at the right
            // member when the head is removed.
            if (findResult.Stop < _periods.Count - 1)
                _periods.RemoveRange(findResult.Stop + 1, _periods.Count - (findResult.Stop + 1));
            if (findResult.Start > 0)
                _periods.RemoveRange(0, findResult.Start);
        }

        public void OrWith(Period period)
        {
            Add(period);
        }

        public void OrWith(Periods periods)
        {
            foreach (var period in periods)
            {
                OrWith(period);
            }
        }

        public bool Contains(DateTime time)
        {
            return _periods.Any(period => period.Contains(time));
        }

        public static Periods operator &(Periods first, Periods second)
        {
            Periods p = new Periods();
            // Loops over the set with more members and intersects each of its members with the
            // smaller set.
            Periods bigger = (first.Count >= second.Count ? first : second);
            Periods smaller = (first.Count >= second.Count ? second : first);
            foreach (var item in bigger)
            {
                var test = item & smaller;
                if (!test.IsEmpty)
                {
                    foreach (var i in test)
                    {
                        p.Add(i);
                    }
                }
            }
            return p;
        }

        public static Periods operator &(Periods periods, Period period)
        {
            Periods p = new Periods();
            foreach (var item in periods.Select(item => item & period))
            {
                if (!item.IsEmpty)
                    p.Add(item);
                else if (!p.IsEmpty)
                    break;
            }
            return p;
        }

        public static Periods operator &(Period period, Periods periods)
        {
            return periods & period;
        }

        public static Periods operator |(Periods first, Periods second)
        {
            // Copies first, then merges each member of second through Add.
            Periods p = new Periods(first);
            foreach (var item in second)
            {
                p.Add(item);
            }            
            return p;
        }

        public static Periods operator |(Periods periods, Period period)
        {
            // The collection initializer calls Add, so period is merged into a copy of periods.
            return new Periods(periods) { period };
        }

        public static Periods operator |(Period period, Periods periods)
        {
            return periods | period;
        }

        /// <summary>
        /// Lets a single Period be passed wherever a Periods is expected.
        /// </summary>
        public static implicit operator Periods(Period period)
        {
            return new Periods(period);
        }  
        
        public IEnumerator<Period> GetEnumerator()
        {
            return _periods.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return _periods.GetEnumerator();
        }

        public int CompareTo(Periods other)
        {
            int ret = this.Enclosing.CompareTo(other.Enclosing);
            if (ret != 0)
                return ret;

            ret = this.Count.CompareTo(other.Count);
            if (ret != 0)
                return ret;

            // Counts are equal at this point, so indexing other._periods cannot go out of range.
            for (int i = 0; i < _periods.Count; i++)
            {
                ret = _periods[i].CompareTo(other._periods[i]);
                if (ret != 0)
                    return ret;
            }
            return 0;
        }

        /// <summary>
        /// FirstFrom and LastTo return null on an empty list; ToString uses them to print the
        /// overall span.
        /// </summary>
        DateTime? FirstFrom()
        {
            if (_periods == null || _periods.None(x => true))
                return default(DateTime?);

            return _periods.Min(p => p.From);
        }

        DateTime? LastTo()
        {
            if (_periods == null || _periods.None(x => true))
                return default(DateTime?);

            return _periods.Max(p => p.To);
        }

        public override string ToString()
        {
            return $"{Count} periods: {FirstFrom()} - {LastTo()}";
        }
    }
}
