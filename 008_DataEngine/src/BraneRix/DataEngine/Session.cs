/*
 * Base for one block of samples taken at a fixed rate, whose visible StartTime is the raw start
 * plus a time offset. Every member that changes the start or the offset recomputes
 * _actualStartTime, and both the index and the date conversions measure from it.
 */
using System;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    public abstract class Session : ISession
    {
        private TimeSpan _timeOffset;

        private DateTime _start;
        /// <summary>
        /// Cached raw start plus offset; StartTime returns this value.
        /// </summary>
        protected DateTime _actualStartTime;
        protected double _samplingRate;

        public Session(DateTime startTime, TimeSpan offset, double samplingRate)
        {
            _start = startTime;

            _timeOffset = offset;
            _actualStartTime = _start + _timeOffset;

            _samplingRate = samplingRate;
        }

        public Session(DateTime startTime, double samplingRate)
            : this(startTime, TimeSpan.Zero, samplingRate)
        {
        }

        public virtual DateTime StartTime
        {
            get
            {
                return _actualStartTime;
            }
        }

        /// <summary>
        /// Does not consider the time offset
        /// </summary>
        public void SetStartTime(DateTime startTime)
        {
            _start = startTime;
            _actualStartTime = _start + _timeOffset;
        }

        public abstract DateTime StopTime
        {
            get;
        }

        /// <summary>
        /// Clamped so that a stop before the start yields zero rather than a negative span.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                TimeSpan duration = this.StopTime - this.StartTime;
                if (duration < TimeSpan.Zero)
                {
                    return TimeSpan.Zero;
                }
                return duration;
            }
        }

        public TimeSpan TimeOffset
        {
            get
            {
                return _timeOffset;
            }
            set
            {
                _timeOffset = value;
                _actualStartTime = _start + _timeOffset;
            }
        }

        public virtual double SamplingRate
        {
            get
            {
                return _samplingRate;
            }
        }

        /// <summary>
        /// Does not move StartTime; it only changes how later index and date conversions scale.
        /// </summary>
        public void SetSamplingRate(double samplingRate)
        {
            _samplingRate = samplingRate;
        }

        public virtual bool IsOnline
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Rounds to the nearest sample: at 256 Hz, a time 2.001 s after StartTime gives 512.256,
        /// so the index is 512. Times before StartTime give negative indices.
        /// </summary>
        public long DateToIndex(DateTime time)
        {
            TimeSpan delta = time - this.StartTime;
            return (long)Math.Round(delta.TotalSeconds * this.SamplingRate);
        }

        /// <summary>
        /// Inverse of DateToIndex, without rounding; index 512 at 256 Hz maps to 2 s after
        /// StartTime.
        /// </summary>
        public DateTime IndexToDate(long index)
        {
            return this.StartTime.AddSeconds(index / this.SamplingRate);
        }

        public abstract double[] ReadSamples(long index, long length, ReadOptions options);

        public abstract long NumberOfSamples { get; }
    }
}
