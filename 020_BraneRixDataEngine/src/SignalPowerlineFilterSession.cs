/*
 * Filters another session's samples on demand, passing every other property and conversion through
 * to the wrapped session. Each ReadSamples call reads raw samples from the source and runs them
 * through the shared filter. The filter's internal state carries over from one call to the next,
 * so reads that continue where the last one stopped form one unbroken filtered stream. A read at
 * any other position first primes the filter with the preceding samples. Change notifications from
 * the source are forwarded as this session's own SessionChanged event.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
// ReSharper disable once CheckNamespace

namespace BraneRix.DataEngine
{
    internal class SignalPowerlineFilterSession : IDerivedSession
    {
        private readonly IFilter _filter;
        /// <summary>
        /// Serializes ReadSamples calls, because they all share the one filter's state and the last
        /// stop index.
        /// </summary>
        private readonly object _lockObject = new object();
        private readonly ISession _session;
        /// <summary>
        /// Starting at long.MinValue means a first read at any non-negative index is treated as a
        /// jump and primes the filter.
        /// </summary>
        private long _lastStopIndex = long.MinValue;

        public SignalPowerlineFilterSession(ISession session, IFilter filter)
        {
            if (session == null) throw new ArgumentNullException("session");
            if (filter == null) throw new ArgumentNullException("filter");

            _filter = filter;
            _session = session;
            Guid = Guid.NewGuid();
            // Without this subscription, changes in the source would never reach this session's
            // listeners.
            _session.SessionChanged += OnSourceSessionChanged;
        }

        #region ISession Members

        public Guid Guid { get; }

        public event EventHandler SessionChanged;

        public long NumberOfSamples
        {
            get { return _session.NumberOfSamples; }
        }

        public double[] ReadSamples(long index, long length, ReadOptions options)
        {
            lock (_lockObject)
            {
                double[] data = _session.ReadSamples(index, length, options);    

                // A read that starts exactly where the last one ended, say index 1500 after
                // reading 1000 to 1500, skips priming and keeps the filter state from before.
                if (_lastStopIndex != index)
                {
                    // read old samples
                    var prebuffer = _session.ReadSamples(Math.Max(index - 200, 0), 200, options);
                    // Seeds the delay line with the first two requested values, or zeros when
                    // fewer than two samples came back.
                    _filter.DelayLine = (DoubleVector) new[] {data.Length > 1 ? data[0] : 0, data.Length > 1 ? data[1] : 0};
                    _filter.Reset();

                    // push samples through without saving them
                    _filter.Process((DoubleVector) prebuffer);
                }
                
                // save the latest samples
                double[] filterData = (double[]) _filter.Process((DoubleVector) data);

                // Records where the next contiguous read must begin.
                _lastStopIndex = Math.Max(0, index + filterData.Length);

                return filterData;
            }
        }

        #endregion

        #region IRerencingSession Members

        public virtual bool IsOnline
        {
            get { return _session.IsOnline; }
        }

        public bool IsPreview
        {
            get { return _session.IsPreview; }
        }

        /// <summary>
        /// Recurses down a chain of derived sessions, so any ancestor's Guid matches, not only the
        /// direct source.
        /// </summary>
        public bool HasSourceSession(Guid sourceSessionGuid)
        {
            return _session.Guid == sourceSessionGuid ||
                   (_session is IDerivedSession && ((IDerivedSession) _session).HasSourceSession(sourceSessionGuid));
        }

        public double SamplingRate
        {
            get { return _session.SamplingRate; }
        }

        public DateTime StartTime
        {
            get { return _session.StartTime; }
        }

        public DateTime OriginalStartTime
        {
            get { return _session.OriginalStartTime; }
        }

        public DateTime StopTime
        {
            get { return _session.StopTime; }
        }

        public TimeSpan Duration
        {
            get
            {
                var duration = StopTime - StartTime;
                // Clamps to zero when StopTime precedes StartTime.
                if (duration < TimeSpan.Zero)
                {
                    duration = TimeSpan.Zero;
                }
                return duration;
            }
        }

        public TimeSpan TimeOffset
        {
            get { return _session.TimeOffset; }
            set { _session.TimeOffset = value; }
        }

        public long DateToIndex(DateTime time)
        {
            return _session.DateToIndex(time);
        }

        public DateTime IndexToDate(long index)
        {
            return _session.IndexToDate(index);
        }

        #endregion

        private void OnSourceSessionChanged(object sender, EventArgs e)
        {
            SessionChanged?.Invoke(this, null);
        }
    }
}
