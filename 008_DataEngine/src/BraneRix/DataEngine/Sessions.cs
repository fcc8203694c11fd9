/*
 * Keeps a signal's sessions in a list ordered by StartTime and answers time lookups against it.
 * Add inserts each session in order. For FromTime, FromTimeRange and InPeriod, a binary search
 * over start times gives the starting point, and the lookup then steps back one index so the
 * session already running at the requested time is considered. SynchRoot guards the list, while a
 * second lock guards a cached Periods value that Add and Remove invalidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.ApplicationModel;

namespace BraneRix.DataEngine
{
    public class Sessions : ISessions
    {
        /// <summary>
        /// Public lock for _arraySessions; each member that reads or changes the list either takes
        /// it or runs inside a caller that holds it.
        /// </summary>
        public object SynchRoot = new object();

        private List<ISession> _arraySessions = null;
        private bool _allowDuplicated = true;
        private int _count;

        /// <summary>
        /// Set whenever the list changes, and also after a rebuild that found an online session;
        /// while it is set, ToPeriods rebuilds instead of reusing _periods.
        /// </summary>
        private bool _needsUpdate = true;
        private object _synchroPeriods = new object();
        private Periods _periods = null;

        public Sessions()
        {
            _arraySessions = new List<ISession>();
            _allowDuplicated = true;
        }

        public ISession this[int index]
        {
            get
            {
                lock (SynchRoot)
                {
                    return _arraySessions[index];
                }
            }
        }

        /// <summary>
        /// Returns the session whose half-open span [StartTime, StopTime) holds the time, or null
        /// for a gap. With starts at 0, 10 and 20 s and a time of 15 s, the search gives 2 and the
        /// step back gives 1. The scan then checks session 1 first and stops at the first session
        /// that starts after the time.
        /// </summary>
        public ISession FromTime(DateTime time)
        {
            lock (SynchRoot)
            {
                int index = BinarySearch(time);

                index = Math.Max(0, index -= 1);
                for (int i = index; i < _arraySessions.Count; i++)
                {
                    ISession session = _arraySessions[i];
                    if (time >= session.StartTime && time < session.StopTime)
                    {
                        return session;
                    }
                    if (session.StartTime > time)
                    {
                        break;
                    }
                }
                return null;
            }
        }

        public ISession[] Items
        {
            get
            {
                lock (SynchRoot)
                {
                    return _arraySessions.ToArray();
                }
            }
        }

        /// <summary>
        /// Non-greedy mode excludes sessions starting at or after stopTime; greedy mode also takes
        /// sessions starting exactly at stopTime. With sessions at 0–10, 10–20 and 20–30 s and a
        /// range of 5–20 s, the search gives start 0 and stop 2, so the first two sessions are
        /// returned. Greedy mode advances stop to 3 and also returns the 20–30 s session.
        /// </summary>
        public ISession[] FromTimeRange(DateTime startTime, DateTime stopTime, bool greedy = false)
        {
            ISession session;
            int i;

            List<ISession> subarraySessions = new List<ISession>();

            lock (SynchRoot)
            {
                int start = BinarySearch(startTime);
                int stop = BinarySearch(stopTime);

                start = Math.Max(0, start -= 1);

                if (greedy)
                {
                    // Extends the scan over sessions whose start equals stopTime, which the
                    // exclusive loop bound from the search would otherwise leave out.
                    while (stop < _arraySessions.Count && _arraySessions[stop].StartTime <= stopTime)
                    {
                        stop++;
                    }
                }
                stop = Math.Min(stop, _arraySessions.Count);

                for (i = start; i < stop; i++)
                {
                    session = _arraySessions[i];
                    if (greedy)
                    {
                        // Test if it has at least one sample in [startTime, stopTime]
                        if (!((session.StartTime > stopTime) || (session.StopTime < startTime)))
                        {
                            subarraySessions.Add(session);
                        }
                    }
                    else
                    {
                        // Test if it has at least one sample in [startTime, stopTime]
                        if (!((session.StartTime >= stopTime) || (session.StopTime < startTime)))
                        {
                            subarraySessions.Add(session);
                        }
                    }
                }
            }

            return subarraySessions.ToArray();
        }
        #region ISessions Members

        /// <summary>
        /// Null is ignored. The linear scan inserts before the first session with a later start, so
        /// a session whose start equals existing ones goes after them, in arrival order. An
        /// exception during insertion is caught, and the counter is then not incremented.
        /// </summary>
        public void Add(ISession session)
        {
            if (session == null)
            {
                return;
            }

            lock (SynchRoot)
            {
                // With _allowDuplicated true, as the constructor sets it, overlapping sessions are
                // accepted without this check.
                if (!_allowDuplicated && IsOverlapped(session))
                {
                    return;
                }

                try
                {
                    bool inserted = false;
                    for (int i = 0; i < _arraySessions.Count; i++)
                    {
                        if (session.StartTime < _arraySessions[i].StartTime)
                        {
                            _arraySessions.Insert(i, session);
                            inserted = true;
                            break;
                        }
                    }
                    if (!inserted)
                    {
                        _arraySessions.Add(session);
                    }

                    lock (_synchroPeriods)
                    {
                        _periods = null;
                        _needsUpdate = true;
                    }
                    _count = _count + 1;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// An empty collection reports DateTime.MinValue for both StartTime and StopTime.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                lock (SynchRoot)
                {
                    if (_arraySessions.Count > 0)
                    {
                        return _arraySessions[0].StartTime;
                    }
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Takes the stop of the session with the latest start, not the largest stop across all
        /// sessions.
        /// </summary>
        public DateTime StopTime
        {
            get
            {
                lock (SynchRoot)
                {
                    if (_arraySessions.Count > 0)
                    {
                        return _arraySessions[_arraySessions.Count - 1].StopTime;
                    }
                    return DateTime.MinValue;
                }
            }
        }

        internal long SumSampleCount()
        {
            lock (SynchRoot)
            {
                long elements = 0;
                foreach (ISession session in _arraySessions)
                {
                    elements += session.NumberOfSamples;
                }
                return elements;
            }
        }

        /// <summary>
        /// A new session that ends exactly where an existing one starts counts as overlapping, but
        /// one that starts exactly where another stops does not: against an existing 10–20 s
        /// session, 0–10 overlaps and 20–30 does not.
        /// </summary>
        private bool IsOverlapped(ISession session)
        {
            foreach (ISession s in _arraySessions)
            {
                if (session.StopTime < s.StartTime || session.StartTime >= s.StopTime)
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read without taking SynchRoot; it counts successful Add and Remove calls rather than
        /// reading the list length.
        /// </summary>
        public int Count
        {
            get
            {
                return _count;
            }
        }

        /// <summary>
        /// Matches by start time rather than by reference, so the first stored session with an
        /// equal StartTime is removed. Breaking right after the removal keeps the foreach from
        /// resuming over the modified list, which would throw.
        /// </summary>
        public void Remove(ISession item)
        {
            lock (SynchRoot)
            {
                foreach (ISession session in _arraySessions)
                {
                    if (item.StartTime == session.StartTime)
                    {
                        _arraySessions.Remove(session);

                        lock (_synchroPeriods)
                        {
                            _periods = null;
                            _needsUpdate = true;
                        }

                        _count = _count - 1;

                        break;
                    }
                }
            }
        }
        #endregion

        // DATE helpers
        // --------------------------------------------------------------------------
        private int BinarySearch(DateTime time)
        {
            int index = BinaryDateSearch(time);
            return index;
        }

        private KeyValuePair<int, int> BinarySearch(DateTime start, DateTime end)
        {
            int indexStart = BinaryDateSearch(start);
            int indexEnd = BinaryDateSearch(end);
            return new KeyValuePair<int, int>(indexStart, indexEnd);
        }

        /// <summary>
        /// Returns the index of a session that starts exactly at the time, or else the insertion
        /// point, which is the number of sessions starting before it. With starts at 0, 10 and 20
        /// s, 10 s gives 1, 15 s gives 2 and 25 s gives 3, and an empty list gives 0.
        /// </summary>
        private int BinaryDateSearch(DateTime time)
        {
            int first = 0, last = _arraySessions.Count;

            int index = -1;
            while (first < last)
            {
                index = (first + last) / 2;

                int compare = time.CompareTo(_arraySessions[index].StartTime);
                if (compare < 0)
                {
                    last = index;

                }
                else if (compare > 0)
                {
                    first = index + 1;
                }
                else
                {
                    return index;
                }
            }
            return first;
        }

        /// <summary>
        /// Swaps in a new list that holds the same sessions in the same order without re-sorting,
        /// so callers that shift session times must keep their relative order. Signal.TimeOffset
        /// calls this after setting one offset on every session.
        /// </summary>
        public void Update()
        {
            // Avoiding Modified Exception
            lock (SynchRoot)
            {
                List<ISession> arrayCopy = new List<ISession>();
                foreach (ISession session in _arraySessions)
                {
                    arrayCopy.Add(session);
                }

                _arraySessions = arrayCopy;
            }
        }

        /// <summary>
        /// The cache is reused only when it is non-empty and neither a change nor an online session
        /// has marked it stale; both paths return a new Periods built from the cache.
        /// </summary>
        public Periods ToPeriods()
        {
            lock (_synchroPeriods)
            {
                if ((_periods != null) && !_periods.IsEmpty && (!_needsUpdate))
                {
                    return new Periods(_periods);
                }

                _periods = new Periods();

                foreach (ISession session in this.Items)
                {
                    _periods.Add(new Period(session.StartTime, session.StopTime));
                }

                // Any online session keeps the flag set, so the next call rebuilds again instead
                // of reusing these periods.
                _needsUpdate = HasLogicalSessions();

                return new Periods(_periods);
            }
        }

        private bool HasLogicalSessions()
        {
            return this.Items.Any(s => s.IsOnline);
        }

        public ISession[] InPeriod(DateTime @from, DateTime to)
        {
            return InPeriod(new Period(from, to));
        }

        /// <summary>
        /// Unlike FromTimeRange, this applies no overlap test: every session from one before from's
        /// insertion point up to to's insertion point is returned. With sessions starting at 0, 10
        /// and 20 s, each lasting 5 s, and a period of 7–12 s, this yields the 0–5 and 10–15 s
        /// sessions, even though the first ends before 7 s.
        /// </summary>
        public ISession[] InPeriod(Period period)
        {
            DateTime from = period.From;
            DateTime to = period.To;

            int index, intMinScan, intMaxScan;

            List<ISession> subarraySessions = new List<ISession>();
            lock (SynchRoot)
            {
                intMinScan = BinarySearch(from);
                intMaxScan = BinarySearch(to);

                intMinScan = Math.Max(0, intMinScan -= 1);
                intMaxScan = Math.Min(intMaxScan, _arraySessions.Count);

                for (index = intMinScan; index < intMaxScan; index++)
                {
                    ISession session = _arraySessions[index];
                    subarraySessions.Add(session);
                }
            }
            return subarraySessions.ToArray();
        }
    }
}
