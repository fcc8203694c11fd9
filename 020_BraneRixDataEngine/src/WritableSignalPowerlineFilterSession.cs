/*
 * Shows a source session through a stateful filter, while timing, indexing and write calls go
 * straight to the source. ReadSamples runs under a lock and remembers where the previous read
 * ended. A read that starts there feeds the filter directly; any other read first primes the
 * filter from up to 200 earlier samples. The source's SessionChanged event is re-raised with this
 * object as sender.
 */
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using System;

namespace BraneRix.DataEngine
{
    internal class WritableSignalPowerlineFilterSession : IWritableSession
    {
        public event EventHandler SessionChanged;
        public Guid Guid { get; } = Guid.NewGuid();

        private readonly IFilter _filter;
        private readonly ISession _session;
        private readonly IWritableSession _writableSession;
        /// <summary>
        /// long.MinValue means the first read never counts as continuous, so the filter is always
        /// primed before first use.
        /// </summary>
        private long _lastStopIndex = long.MinValue;
        private readonly object _lockObject = new object();

        public WritableSignalPowerlineFilterSession(ISession session, IFilter filter)
        {
            _filter = filter;
            _session = session;
            _session.SessionChanged += OnSourceSessionChanged;
            _writableSession = session as IWritableSession;
        }

        public long NumberOfSamples => _session.NumberOfSamples;

        public double[] ReadSamples(long index, long length, ReadOptions options)
        {
            lock (_lockObject)
            {
                // The requested range is passed to the source without clamping.
                var data = _session.ReadSamples(index, length, options);

                if (_lastStopIndex != index)
                {
                    // Reads the 200 samples ending at index, or from 0 near the start. For
                    // example, index 50 reads samples 0 to 199, which overlaps the requested data.
                    var preload = _session.ReadSamples(Math.Max(index - 200, 0), 200, options);
                    // Seeds the delay line with the first two requested samples, or leaves zeros
                    // when fewer than two came back.
                    double[] lineVec = { 0, 0 };
                    if (data.Length > 1)
                    {
                        lineVec[0] = data[0];
                        lineVec[1] = data[1];
                    }

                    _filter.DelayLine = lineVec;
                    // Reset runs after DelayLine is set. The preload is then processed with its
                    // output dropped, so only the filter state carries over.
                    _filter.Reset();
                    _filter.Process(preload);
                }

                var filteredData = (double[])_filter.Process(data);
                // A later call whose index equals this value continues without priming. For
                // example, reading 100 samples from 0 stores 100; Math.Max keeps the stored value
                // from going negative.
                _lastStopIndex = Math.Max(0, index + filteredData.Length);
                return filteredData;
            }
        }
        public virtual bool IsOnline => _session.IsOnline;
        public bool IsPreview => _session.IsPreview;
        public double SamplingRate => _session.SamplingRate;
        public DateTime StartTime => _session.StartTime;
        public DateTime OriginalStartTime => _session.OriginalStartTime;
        public DateTime StopTime => _session.StopTime;
        /// <summary>
        /// Clamped to zero when StopTime is earlier than StartTime.
        /// </summary>
        public TimeSpan Duration { get { var duration = StopTime - StartTime; if (duration < TimeSpan.Zero) { duration = TimeSpan.Zero; } return duration; } }
        public TimeSpan TimeOffset { get { return _session.TimeOffset; } set { _session.TimeOffset = value; } }
        public long DateToIndex(DateTime time) => _session.DateToIndex(time);
        public DateTime IndexToDate(long index) => _session.IndexToDate(index);

        public bool Write(byte[] samples)
        {
            // Needs a writable source session: otherwise _writableSession is null and this call,
            // like the other write members, throws NullReferenceException.
            return _writableSession.Write(samples);
        }
        public bool Write(byte[] samples, DateTime timeStamp)
        {
            return _writableSession.Write(samples, timeStamp);
        }
        public bool Write(byte[] samples, int size)
        {
            return _writableSession.Write(samples, size);
        }
        public bool Write(byte[] samples, int offset, int size)
        {
            return _writableSession.Write(samples, offset, size);
        }
        public void Close()
        {
            _writableSession.Close();
        }
        public bool CanWrite => _writableSession.CanWrite;

        public bool Write(double[] samples)
        {
            return _writableSession.Write(samples);
        }

        public void SetStartTime(DateTime startTime)
        {
            _writableSession.SetStartTime(startTime);
        }

        public void UpdateSessionHeader()
        {
            _writableSession.UpdateSessionHeader();
        }

        public DateTime UpdateTimeStamp(DateTime timeStamp)
        {
            // Returns the timestamp unchanged when the source is not writable.
            return _writableSession != null ? 
                _writableSession.UpdateTimeStamp(timeStamp) : 
                timeStamp;
        }

        private void OnSourceSessionChanged(object sender, EventArgs e)
        {
            SessionChanged?.Invoke(this, null);
        }

        public bool HasSourceSession(Guid sourceSessionGuid)
        {
            // True for the direct source's id or, when the source is itself derived, any id it
            // reports, so the match follows the whole chain.
            return _session.Guid == sourceSessionGuid || (_session is IDerivedSession && ((IDerivedSession)_session).HasSourceSession(sourceSessionGuid));
        }
    }
}
