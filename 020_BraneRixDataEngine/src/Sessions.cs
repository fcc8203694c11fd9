using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Sessions kept sorted by StartTime and guarded by SynchRoot. Lookups walk a snapshot from
    /// Items so they do not hold the lock.
    /// </summary>
    public class Sessions : ISessions
    {
        private static readonly ILog _logger = log4net.LogManager.GetLogger(typeof(Sessions));

        //since this may be accessed from multiple threads through getting datafrom signals, it must be thread-safe
        private List<ISession> _sessions;
        private int _count;
        private Periods _cachedPeriods;

        private bool _lastWasOnline = true;

        /// <summary>
        /// An event that is raised when a session is removed.
        /// </summary>
        public event SessionEventHandler SessionRemoved;

        public object SynchRoot = new object();

        public Sessions()
        {
            _sessions = new List<ISession>();
        }

        /// <summary>
        /// Gets an individual session by index
        /// </summary>
        /// <param name="index">The index of the session.</param>
        public ISession this[int index]
        {
            get
            {
                lock (SynchRoot)
                    return _sessions[index];
            }
        }

        public ISession this[Guid id]
        {
            get
            {
                lock (SynchRoot)
                    return _sessions.FirstOrDefault(a => a.Guid == id);
            }
        }

        /// <summary>
        /// The range is half-open: start inclusive, stop exclusive. The early break relies on
        /// sessions being sorted by start. Gaps between sessions return null.
        /// </summary>
        public ISession FromTime(DateTime time)
        {
            var items = Items;
            foreach (var index in items)
            {
                if (time >= index.StartTime && time < index.StopTime)
                    return index;
                if (index.StartTime > time)
                    break;
            }
            return null;
        }

        public ISession[] Items
        {
            get
            {
                lock (SynchRoot)
                    return _sessions.ToArray();
            }
        }

        /// <summary>
        /// Gets a series of sessions within a given time period.
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <param name="stopTime">The stop time.</param>
        /// <param name="greedy">if set to <c>true</c> includes sessions at the border of the time period</param>
        public ISession[] FromTimeRange(DateTime startTime, DateTime stopTime, bool greedy = false)
        {
            List<ISession> found = new List<ISession>();
            var items = Items;
            foreach (var session in items)
            {
                if (greedy)
                {
                    // Greedy also matches a session starting exactly at stopTime. Both modes match
                    // a session ending exactly at startTime.
                    if (!(session.StartTime > stopTime || session.StopTime < startTime))
                        found.Add(session);
                }
                else
                {
                    if (!(session.StartTime >= stopTime || session.StopTime < startTime))
                        found.Add(session);
                }
            }
            return found.ToArray();
        }

        public void Add(ISession session)
        {
            if (session == null)
                return;

            lock (SynchRoot)
            {
                try
                {
                    // Inserted before the first session that starts later. Equal starts go after
                    // the existing ones, which keeps the order stable.
                    for (int i = 0; i < _sessions.Count; i++)
                    {
                        if (session.StartTime < _sessions[i].StartTime)
                        {
                            _sessions.Insert(i, session);
                            // Every change to the list drops the cached periods and forces the
                            // next ToPeriods call to rebuild them.
                            _cachedPeriods = null;
                            _lastWasOnline = true;
                            _count++;
                            return;
                        }
                    }
                    _sessions.Add(session);
                    _cachedPeriods = null;
                    _lastWasOnline = true;
                    _count++;
                }
                catch
                {

                }

            }
        }


        /// <summary>
        /// Gets the start time of the first session, also known as start time of the recording.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                //must be thread-safe because the property is based off an index that will throw an exception if the 
                //sessions change while this is being accessed
                lock (SynchRoot)
                {
                    return _sessions.Count > 0 ? _sessions[0].StartTime : DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Gets the stop time of the last session, also known as the stop time of the recording.
        /// </summary>
        public DateTime StopTime
        {
            get
            {

                //must be thread-safe because the property is based off an index that will throw an exception if the 
                //sessions change while this is being accessed
                lock (SynchRoot)
                {
                    return _sessions.Count > 0 ? _sessions[_sessions.Count - 1].StopTime : DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Sum over all sessions. Gaps between sessions add no samples.
        /// </summary>
        internal long NumberOfSamples
        {
            get
            {
                lock (SynchRoot)
                {
                    long numberOfSamples = 0;
                    foreach (var session in _sessions)
                    {
                        numberOfSamples += session.NumberOfSamples;
                    }
                    return numberOfSamples;
                }
            }
        }

        /// <summary>
        /// Gets the number of Sessions.
        /// </summary>
        public int Count => _count;
        public void Remove(ISession item)
        {
            _logger.DebugFormat("Removing session");

            lock (SynchRoot)
            {
                foreach (var session in _sessions)
                {
                    // Matches on StartTime and not on identity, so the first session sharing that
                    // start is removed. Returning right after Remove keeps the foreach from
                    // running on a changed list.
                    if (item.StartTime == session.StartTime)
                    {
                        _sessions.Remove(session);
                        _cachedPeriods = null;
                        _lastWasOnline = true;
                        _count--;
                        if (SessionRemoved != null)
                        {
                            _logger.DebugFormat("Firing session removed from sessions");
                            // Raised while SynchRoot is held. A handler that calls back into this
                            // collection from another thread can deadlock.
                            SessionRemoved(this, new SessionEventArgs(session));
                        }
                        return;
                    }
                }
            }
        }

        private int RangeFrom(DateTime bottom)
        {
            return BinarySearch(bottom);
        }

        /// <summary>
        /// Lower-bound search on StartTime. It returns the index of an equal start, or else the
        /// index where the time would be inserted.
        /// </summary>
        private int BinarySearch(DateTime item)
        {
            int lo = 0;
            int hi = _sessions.Count;
            while (lo < hi)
            {
                int med = (lo + hi) / 2;
                int comp = item.CompareTo(_sessions[med].StartTime);
                if (comp < 0)
                    hi = med;
                else if (comp > 0)
                    lo = med + 1;
                else
                    return med;
            }
            return lo;
        }

        /// <summary>
        /// Swaps in a fresh list with the same order. It does not re-sort after start times change.
        /// </summary>
        public void Update()
        {
            lock (SynchRoot)
            {
                List<ISession> list = new List<ISession>();
                foreach (var session in _sessions)
                {
                    list.Add(session);
                }

                _sessions = list;
                _cachedPeriods = null;
            }
        }

        public Periods ToPeriods()
        {
            lock (SynchRoot)
            {
                // The cache is reused only when no session was online at the last build, because
                // online sessions keep growing. Callers always get a copy.
                if (_cachedPeriods != null && !_cachedPeriods.IsEmpty && !_lastWasOnline)
                    return new Periods(_cachedPeriods);
                _cachedPeriods = new Periods();
                foreach (ISession session in _sessions.ToArray())
                    _cachedPeriods.Add(new Period(session.StartTime, session.StopTime));
                _lastWasOnline = IsOnline();
                return new Periods(_cachedPeriods);
            }
        }

        private bool IsOnline()
        {
            return Items.Any(x => x.IsOnline);
        }

        public ISession[] InPeriod(DateTime from, DateTime to)
        {
            return InPeriod(new Period(from, to));
        }

        public ISession[] InPeriod(Period period)
        {
            DateTime from = period.From;
            DateTime to = period.To;
            var found = new List<ISession>();
            ISession[] items = Items;
            foreach (ISession session in items)
            {
                // A session overlaps when it starts at or before `to` and stops after `from`. The
                // loop stops at the first session that starts after `to`.
                if (session.StartTime <= to && session.StopTime > from)
                    found.Add(session);
                if (session.StartTime > to)
                    break;
            }
            return found.ToArray();
        }

        public IEnumerator<ISession> GetEnumerator()
        {
            if (_sessions == null)
                return new List<ISession>().GetEnumerator();
            // Enumerates a snapshot taken under the lock. An Add or Remove during enumeration
            // does not affect it.
            return ((IEnumerable<ISession>)Items).GetEnumerator();
        }

        public override string ToString()
        {
            return $"{Count} sessions: {StartTime} - {StopTime}";
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
