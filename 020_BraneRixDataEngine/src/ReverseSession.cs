using System;
using Lorvitor.ComponentModel;


namespace BraneRix.DataEngine
{
    public class ReverseSession : IDerivedSession, ISession
    {
        private readonly ISession _session;
        public Guid Guid { get; } = Guid.NewGuid();
        private DateTime _startTime;
        private readonly DateTime _stopTime;

        public ReverseSession(ISession session, ISignal signal)
        {
            if (session == null) throw new ArgumentNullException($"{nameof(session)}");
            if (signal == null) throw new ArgumentNullException($"{nameof(signal)}");

            _session = session;
            _session.SessionChanged += OnSourceSessionChanged;

            _startTime = signal.StartTime;
            _stopTime = signal.StopTime;
        }

        public event EventHandler SessionChanged;
        public long NumberOfSamples => _session.NumberOfSamples;

        public double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Index 0 of this view maps to the last sample of the source. Example: 1000 samples,
            // index 10, length 5 reads source 985..989, then reverses them.
            var start = NumberOfSamples - index - length;
            var samples = _session.ReadSamples(start, length, ReadOptions.None);

            // Reverses the order of the samples.
            Array.Reverse(samples);

            return samples;
        }

        public double SamplingRate => _session.SamplingRate;

        /// <summary>
        /// Gets the start time of the session (in UTC).
        /// </summary>
        public DateTime StartTime => _startTime.Add(_stopTime - _session.StopTime);

        public DateTime OriginalStartTime => _session.OriginalStartTime;

        /// <summary>
        /// Gets the stop time of the session (in UTC).
        /// As stop time is decided by number of samples, this value will change whenever new samples
        /// are written.
        /// </summary>
        public DateTime StopTime => _startTime.Add(_stopTime - _session.StartTime);

        /// <summary>
        /// Gets the duration of the data in the session.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        public TimeSpan Duration
        {
            get
            {
                var duration = StopTime - StartTime;
                // Clamped because mirrored start and stop can cross while the source times move.
                return duration < TimeSpan.Zero ? TimeSpan.Zero : duration;
            }
        }

        public TimeSpan TimeOffset
        {
            get => _session.TimeOffset;
            set => _session.TimeOffset = value;
        }


        /// <summary>
        /// Counts samples from the reversed start time, the inverse of IndexToDate.
        /// </summary>
        public long DateToIndex(DateTime time) { return (long)((time - StartTime).TotalSeconds * SamplingRate); }
        public DateTime IndexToDate(long index) { return StartTime.AddSeconds(index / SamplingRate); }
        public bool IsOnline => _session.IsOnline;
        public bool IsPreview => _session.IsPreview;
        public bool HasSourceSession(Guid sourceSessionGuid) => _session.Guid == sourceSessionGuid || _session is IDerivedSession && ((IDerivedSession)_session).HasSourceSession(sourceSessionGuid);

        private void OnSourceSessionChanged(object sender, EventArgs e)
        {
            // Re-raises with this view as sender, so subscribers see the reversed session rather
            // than the source.
            SessionChanged?.Invoke(this, null);
        }
    }
}
