/*
 * Produces the display-filtered samples of one source session by applying optional HF, LF and
 * powerline filters in that order, followed by thresholding and optional inversion. The filters
 * keep state between calls. ReadSamplesInternal therefore continues them directly when a read
 * starts where the previous one stopped. Otherwise it resets them and warms them up on a stretch
 * of samples ahead of the requested range, whose length GetDelay derives from the filter ratio.
 * ReadSamples adds an optional cache of recent results, and the timing and identity members
 * forward to the source session.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;

namespace BraneRix.DataEngine
{
    public class SignalDisplayFilterSession : IDerivedSession
    {
        #region Private Members

        private readonly object _lockObject = new object();
        private readonly IFilter _hfffilter;
        private readonly IFilter _lfffilter;
        private readonly IFilter _powerlineFilter;
        private readonly ISession _session;
        private readonly bool _invert;
        /// <summary>
        /// The index just past the last returned sample; a read starting here skips the warm-up.
        /// The initial long.MinValue never equals a clamped index, so the first filtered read
        /// always warms up.
        /// </summary>
        private long _lastStopIndex = long.MinValue;
        private readonly int _sampleDelay;
        private readonly List<ReadCache> _readCache = new List<ReadCache>();
        private readonly double _filterRatio;
        private readonly bool _enableCache;
        /// <summary>
        /// Magnitude below which output samples are set to zero in InvertAndThresholdData.
        /// </summary>
        private readonly double _minimumValue;

        private class ReadCache
        {
            public double[] Samples;
            public long Index;
            public long Length;
        }

        #endregion

        #region Constructor

        public SignalDisplayFilterSession(ISession session, IFilter hfFilter, IFilter lfFilter, IFilter powerlineFilter, bool invert, double filterRatio, bool enableCache, double minimumValue)
        {
            if (session == null)
                throw new ArgumentNullException(nameof(session));

            _hfffilter = hfFilter;
            _lfffilter = lfFilter;
            _powerlineFilter = powerlineFilter;
            _invert = invert;
            _session = session;
            _session.SessionChanged += OnSourceSessionChanged;
            _filterRatio = filterRatio;
            _sampleDelay = GetDelay();
            _enableCache = enableCache;
            _minimumValue = minimumValue;
        }

        #endregion Constructor

        #region IReadable

        public long NumberOfSamples => _session.NumberOfSamples;

        /// <summary>
        /// The cache is keyed by exact index and length. It holds at most 51 entries and is cleared
        /// wholesale when it grows past that. Access to it is guarded by its own lock, separate
        /// from the filter lock.
        /// </summary>
        public double[] ReadSamples(long index, long length, ReadOptions options)
        {
            if (_enableCache)
            {
                lock (_readCache)
                {
                    if (_readCache.Count > 50)
                        _readCache.Clear();

                    foreach (var cache in _readCache) // inefficient but should be small enough so no prob
                        if (cache.Index == index && cache.Length == length)
                            return cache.Samples;
                }
            }

            var samples = ReadSamplesInternal(index, length, options);

            // Results longer than 10000 samples are returned uncached. Only results with the full
            // requested length are stored, so reads clipped at the end of the session are
            // recomputed. A cache hit returns the stored array itself, not a copy.
            if (samples.Length > 10000) // direct read, ignore cache
                return samples;

            if (_enableCache)
            {
                if (samples.Length == length)
                    lock (_readCache)
                        _readCache.Add(new ReadCache {Index = index, Length = length, Samples = samples});
            }

            return samples;
        }

        private double[] ReadSamplesInternal(long index, long length, ReadOptions options)
        {
            lock (_lockObject)
            {
                // Clamps the request to the session and drops any part before index 0. Example:
                // with 1000 samples, index 990 and length 50 become length 10, while index -20 and
                // length 100 become index 0 and length 80.
                length = Math.Max(0, Math.Min(_session.NumberOfSamples - index, length));

                // take padding into account following shift
                if (index < 0)
                {
                    length += index;
                    index = 0;
                }

                if (length <= 0 || index >= NumberOfSamples)
                    return new double[0];

                double[] signal;
                // A warm-up is needed only when some filter exists and the read does not continue
                // from _lastStopIndex.
                bool reinitialize = (_lfffilter != null || _powerlineFilter != null || _hfffilter != null) && _lastStopIndex != index;

                if (reinitialize)
                {
                    // When there is not enough history before index, the read from 0 to the end of
                    // the range is prefixed with _sampleDelay copies of its first sample. Example:
                    // delay 5120, index 1000 and length 500 read 1500 samples into a 6620-sample
                    // buffer.
                    if (index - _sampleDelay < 0)
                    {
                        double[] shortSignal = _session.ReadSamples(0, length + index, ReadOptions.ExcludeDerivations);
                        if (shortSignal.Length == 0)
                            return new double[0];

                        signal = new double[_sampleDelay + shortSignal.Length];

                        for (int i = 0; i < _sampleDelay; i++)
                            signal[i] = shortSignal[0];

                        var offset = _sampleDelay * sizeof(double);
                        Buffer.BlockCopy(shortSignal, 0, signal, offset, shortSignal.Length * sizeof(double));
                    }
                    else
                        signal = _session.ReadSamples(index - _sampleDelay, length + _sampleDelay, ReadOptions.ExcludeDerivations);

                    // The filters are reset after fetching and before processing, so the warm-up
                    // starts from a clean state.
                    _hfffilter?.Reset();
                    _lfffilter?.Reset();
                    _powerlineFilter?.Reset();
                }
                else
                {
                    // For a contiguous read only the requested range is fetched, with the caller's
                    // options, and the filters carry their state over from the previous call.
                    signal = _session.ReadSamples(index, length, options);
                }

                if (signal.Length == 0)
                    return signal;

                if (_hfffilter != null)
                    signal = (double[])_hfffilter.Process(signal);
                if (_lfffilter != null)
                    signal = (double[])_lfffilter.Process(signal);
                if (_powerlineFilter != null)
                    signal = (double[])_powerlineFilter.Process(signal);

                InvertAndThresholdData(signal, _invert, _minimumValue);

                // handle data extraction according to previously created padding
                double[] filtered;
                // After a warm-up only the last length samples are kept, which cover the requested
                // range: in the example above, the last 500 of 6620.
                if (reinitialize) 
                {
                    length = Math.Min(signal.Length, length);
                    filtered = new double[length];
                    for (int i = 0; i < length; i++)
                        filtered[i] = i;

                    Buffer.BlockCopy(signal, (int)(signal.Length - length) * sizeof(double), filtered, 0, (int)length * sizeof(double));
                }
                else
                    filtered = signal;

                // Records where this read ended, so the next contiguous read skips the warm-up.
                _lastStopIndex = Math.Max(0, index + filtered.Length);

                return filtered;
            }
        }

        /// <summary>
        /// Works in place through a pointer, which needs unsafe code enabled. A sample whose
        /// magnitude is below minimumValue becomes 0; any other sample is multiplied by -1 when
        /// invert is set.
        /// </summary>
        unsafe private void InvertAndThresholdData(double[] samples, bool invert, double minimumValue)
        {
            double d = invert ? -1 : 1;

            fixed (double* p = samples)
            {
                double* cp = p;
                double* end = p + samples.Length;

                while (cp != end)
                {
                    if (Math.Abs(*cp) < minimumValue)
                        *cp = 0.0;
                    else
                        *cp = *cp * d;

                    cp++;
                }
            }
        }

        /// <summary>
        /// The warm-up length in samples is the larger of 20 seconds of signal and 12 / ratio.
        /// Example: at 256 Hz with ratio 0.1/128, 12 / 0.00078 ≈ 15360, which exceeds the 5120
        /// samples of 20 seconds. With no filters the ratio stays 0.5, so the 20 seconds win.
        /// </summary>
        private int GetDelay()
        {
            const int padding = 2; // seconds

            double ratio = padding / _filterRatio;
            return (int)Math.Max((20 * _session.SamplingRate), (6 * ratio));
        }

        public virtual bool IsOnline => _session.IsOnline;
        public bool IsPreview => _session.IsPreview;

        #endregion

        #region ISession

        public Guid Guid { get; }=Guid.NewGuid();
        /// <summary>
        /// Walks down chained derived sessions, so a match on any deeper source counts; the owning
        /// signal uses this to find sessions to remove.
        /// </summary>
        public bool HasSourceSession(Guid sourceSessionGuid) => _session.Guid == sourceSessionGuid ||(_session is IDerivedSession derivedSession && derivedSession.HasSourceSession(sourceSessionGuid));
        
        public double SamplingRate => _session.SamplingRate;
        public DateTime StartTime => _session.StartTime;
        public DateTime OriginalStartTime => _session.OriginalStartTime;
        public DateTime StopTime => _session.StopTime;
        /// <summary>
        /// Clamped to zero when the source reports a stop time before its start time.
        /// </summary>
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

        /// <summary>
        /// Re-raises source changes with this session as sender and null event data.
        /// </summary>
        private void OnSourceSessionChanged(object sender, EventArgs e)
        {
            SessionChanged?.Invoke(this, null);
        }

        public event EventHandler SessionChanged;

        #endregion Events
    }
}
