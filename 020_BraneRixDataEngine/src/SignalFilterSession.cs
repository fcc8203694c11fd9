/*
 * Exposes one source session through a filter that keeps a delay line between calls. Reads are
 * shifted forward by the filter's delay so that the output lines up with the requested index. When
 * a read does not continue from the previous one, the delay line is first primed from the samples
 * ahead of it.
 */
using System;
using System.Runtime.CompilerServices;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;

namespace BraneRix.DataEngine
{
    public class SignalFilterSession : IDerivedSession
    {
        #region Private Members

        private readonly object _lockObject = new object();
        private readonly IFilter _filter;
        private readonly ISession _session;
        /// <summary>
        /// The index just past the last returned sample; long.MinValue forces priming on the first
        /// read.
        /// </summary>
        private long _lastStopIndex = long.MinValue;

        #endregion

        #region Constructor

        public SignalFilterSession(ISession session, IFilter filter)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            _filter = filter;
            _session = session;
            _session.SessionChanged += OnSourceSessionChanged;
        }

        #endregion Constructor

        #region IReadable

        public long NumberOfSamples => _session.NumberOfSamples;

        public double[] ReadSamples(long index, long length, ReadOptions options)
        {
            lock (_lockObject)
            {
                // take padding into account
                if (index < 0)
                {
                    length += index;
                    index = 0;
                }

                if (length <= 0)
                    return new double[0];

                // Source samples are taken Delay samples later than requested, to make up for the
                // filter's delay.
                double[] source = _session.ReadSamples(index + _filter.Delay, length, options);

                if (_lastStopIndex != index)
                {
                    double[] filterInit;
                    // Start of the priming window, which is negative when the read lies too close
                    // to the beginning of the session.
                    var adjsutedLength = (int)(index - _filter.Delay);
                    // Near the start, the priming window is partly filled with mirrored samples.
                    // Example: Delay 50, Size 100 and index 20 give -30, so entries 0..29 hold
                    // samples 29 down to 0 and entries 30..99 hold samples 0..69.
                    if (adjsutedLength < 0)
                    {
                        filterInit = new double[_filter.Size];

                        var offsettedSamples = _session.ReadSamples(0, -adjsutedLength, options);
                        for (int i = 0; i < offsettedSamples.Length; i++)
                            filterInit[i] = (offsettedSamples[offsettedSamples.Length - i - 1]);
                        var shortSignal = _session.ReadSamples(0, _filter.Size + adjsutedLength, options);
                        for (int i = 0; i < shortSignal.Length; i++)
                            filterInit[i - adjsutedLength] = shortSignal[i];
                    }
                    else
                        filterInit = _session.ReadSamples(Math.Max(index - _filter.Delay, 0), _filter.Size, options);

                    // The delay line is replaced only with exactly Size samples; a shorter read
                    // leaves the previous filter state in place.
                    if (filterInit.Length == _filter.Size)
                        _filter.DelayLine = filterInit;
                }

                double[] filtered = (double[])_filter.Process(source);

                // Records where this read ended, so the next contiguous read keeps the filter
                // state.
                _lastStopIndex = Math.Max(0, index + filtered.Length);

                return filtered;

            }
        }

        public virtual bool IsOnline => _session.IsOnline;
        public bool IsPreview => _session.IsPreview;

        #endregion

        #region ISession

        public Guid Guid { get; }=Guid.NewGuid();
        public bool HasSourceSession(Guid sourceSessionGuid) => _session.Guid == sourceSessionGuid ||(_session is IDerivedSession derivedSession && derivedSession.HasSourceSession(sourceSessionGuid));
        public double SamplingRate => _session.SamplingRate;
        public DateTime StartTime => _session.StartTime;
        public DateTime OriginalStartTime => _session.OriginalStartTime;
        public DateTime StopTime => _session.StopTime;
        public TimeSpan Duration
        {
            get
            {
                var d = StopTime - StartTime;
                if (d < TimeSpan.Zero)
                    d = TimeSpan.Zero;
                return d;
            }
        }

        public long DateToIndex(DateTime time)
        {
            return _session.DateToIndex(time);
        }

        public DateTime IndexToDate(long index)
        {
            return _session.IndexToDate(index);
        }

        public TimeSpan TimeOffset
        {
            get => _session.TimeOffset;
            set => _session.TimeOffset = value;
        }

        #endregion

        #region Events

        private void OnSourceSessionChanged(object sender, EventArgs e)
        {
            SessionChanged?.Invoke(this, null);
        }

        public event EventHandler SessionChanged;

        #endregion Events
    }
}
