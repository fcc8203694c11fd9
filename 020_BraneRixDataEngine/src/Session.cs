/*
 * Maps a block of samples onto wall-clock time. It stores the original start time plus an offset
 * and caches their sum as StartTime, and converts between sample indexes and dates with the
 * sampling rate. Subclasses supply StopTime, NumberOfSamples and ReadSamples, and may refresh
 * their stop time in CalculateStopTime when the offset or rate changes. The start-time, offset and
 * rate setters raise SessionChanged whenever they change the timing.
 */
using System;
using log4net;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public abstract class Session : ISession
    {
        private TimeSpan _offset;
        private DateTime _startTime;
        /// <summary>
        /// Cached _startTime + _offset; it is recomputed wherever either part changes.
        /// </summary>
        private DateTime _actualStartTime;
        private double _samplingRate;
        private static readonly ILog Logger = log4net.LogManager.GetLogger(typeof(Session));

        public event EventHandler SessionChanged;
        /// <summary>
        /// Assigned once per instance; Sessions looks sessions up by this value.
        /// </summary>
        public Guid Guid { get; } = Guid.NewGuid();

        public abstract DateTime StopTime { get; }

        protected Session(DateTime startTime, TimeSpan offset, double samplingRate, bool isPreview)
        {
            _startTime = startTime;
            _offset = offset;
            _actualStartTime = _startTime + _offset;
            _samplingRate = samplingRate;
            IsPreview = isPreview;
        }

        protected Session(DateTime startTime, double samplingRate, bool isPreview) : this(startTime, TimeSpan.Zero, samplingRate, isPreview)
        {
        }

        public virtual DateTime StartTime => _actualStartTime;

        /// <summary>
        /// Sets the start time of this session, and NOT the actual data file.
        /// </summary>
        public virtual void SetStartTime(DateTime startTime)
        {
            // The current offset is kept, so a new start of 10:00 with an offset of +5 minutes
            // gives a StartTime of 10:05, while OriginalStartTime returns 10:00.
            _startTime = startTime;
            _actualStartTime = _startTime + _offset;
            SessionChanged?.Invoke(this, null);
        }

        /// <summary>
        /// This start time represents the real date that this recording was started at.
        /// </summary>
        public DateTime OriginalStartTime => _startTime;

        public TimeSpan Duration
        {
            get
            {
                // Clamped so that a stop time earlier than the start never yields a negative
                // duration.
                TimeSpan span = StopTime - StartTime;
                if (span < TimeSpan.Zero)
                    return TimeSpan.Zero;
                return span;
            }
        }

        public TimeSpan TimeOffset
        {
            get => _offset;
            set
            {
                // Setting the same value does nothing: no log, no recomputation and no event.
                if (value != _offset)
                {
                    Logger.DebugFormat("Setting session TimeOffset to : {0} (was {1}), startTime before : {2:yyyy-MM-dd HH:mm:ss.fff}, original start time : {3:yyyy-MM-dd HH:mm:ss.fff}",
                        value, _offset, StartTime, _startTime);
                    _offset = value;
                    _actualStartTime = _startTime + _offset;
                    Logger.DebugFormat("Setting session TimeOffset startTime after : {0:yyyy-MM-dd HH:mm:ss.fff}", StartTime);
                    // Called after _actualStartTime is updated, so a subclass sees the shifted
                    // start.
                    CalculateStopTime();
                    SessionChanged?.Invoke(this, null);
                }
            }
        }

        protected virtual void CalculateStopTime()
        {
            
        }

        public virtual double SamplingRate => _samplingRate;

        public void SetSamplingRate(double samplingRate)
        {
            // Only a rate of exactly 0.0 is rejected here.
            if (samplingRate == 0.0)
                throw new ArgumentOutOfRangeException("samplingRate", "Sampling rate must greater than 0");

            _samplingRate = samplingRate;
            // The order is stop time first, then the subclass hook, then the event, so listeners
            // see the updated stop time.
            CalculateStopTime();
            OnSamplingRateSet();
            SessionChanged?.Invoke(this, null);
        }

        public virtual bool IsOnline => false;
        public bool IsPreview { get; set; }

        protected virtual void OnSamplingRateSet()
        {
        }
        public abstract double[] ReadSamples(long index, long length, ReadOptions options);
        public abstract long NumberOfSamples { get; }

        public long DateToIndex(DateTime time)
        {
            // With StartTime 10:00:00 and 256 Hz, the time 10:00:01.5 gives 1.5 × 256 = 384.
            // Math.Round rounds halves to even, and times before StartTime give negative indexes.
            return (long)Math.Round((time - StartTime).TotalSeconds * SamplingRate);
        }

        public DateTime IndexToDate(long index)
        {
            // Uses floating-point division because SamplingRate is a double, so index 384 at 256
            // Hz maps back to 1.5 s after StartTime.
            return StartTime.AddSeconds(index / SamplingRate);
        }

        public override string ToString()
        {
            return $"{StartTime} - {StopTime} ({Duration}), Number of samples : {NumberOfSamples}";
        }
    }
}
