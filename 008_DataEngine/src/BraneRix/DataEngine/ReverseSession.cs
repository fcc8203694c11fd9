using System;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Represents a reverse session from a forward playing session.
    /// </summary>
    public class ReverseSession : ISession
    {
        /// <summary>
        /// Wraps one session of a forward signal and mirrors its samples and times about the
        /// signal's start and stop times.
        /// </summary>
        ISession _session;

        DateTime _startTime;

        DateTime _stopTime;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="session"></param>
        /// <param name="signal"></param>
        public ReverseSession(ISession session, ISignal signal)
        {
            _session = session;
            // The signal's times are captured once, so later changes to the signal's start or stop
            // are not reflected.
            _startTime = signal.StartTime;
            _stopTime = signal.StopTime;
        }

        /// <summary>
        /// Gets the number of samples in the session.
        /// </summary>
        public long NumberOfSamples
        {
            get { return _session.NumberOfSamples; }
        }

        /// <summary>
        /// Reads signal samples.
        /// </summary>
        /// <param name="index">Index at which to start reading signal samples.</param>
        /// <param name="length">Number of samples to read.</param>
        /// <param name="options">Signal reading options</param>
        /// <returns>Samples array</returns>
        public double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Mirrors the requested window, e.g. 1000 samples, index 0, length 100 reads forward
            // samples 900 to 999; an index plus length above the total gives a negative start.
            long start = NumberOfSamples - index - length;

            // The caller's read options are not passed on; every read uses ReadOptions.None.
            double[] samples = _session.ReadSamples(start, length, ReadOptions.None);

            // Reversed in place so the sample at the requested reverse index comes first.
            Array.Reverse(samples);

            return samples;
        }

        /// <summary>
        /// Gets the session's sampling rate.
        /// </summary>
        public double SamplingRate
        {
            get { return _session.SamplingRate; }
        }

        /// <summary>
        /// Gets the recording start time.
        /// </summary>
        public DateTime StartTime
        {
            // The forward session's end becomes the reverse start: signal 0 to 60 s with the
            // session ending at 50 s gives a reverse start at 10 s.
            get { return _startTime.Add(_stopTime - _session.StopTime); }
        }

        /// <summary>
        /// Gets the recording stop time.
        /// </summary>
        public DateTime StopTime
        {
            // The forward session's start becomes the reverse stop: a session starting at 20 s in
            // a 0 to 60 s signal stops at 40 s in reverse.
            get { return _startTime.Add(_stopTime - _session.StartTime); }
        }

        /// <summary>
        /// Gets the length of the session.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                TimeSpan duration = StopTime - StartTime;

                // Clamped so an inconsistent session never reports a negative duration.
                if (duration < TimeSpan.Zero)
                    duration = TimeSpan.Zero;

                return duration;
            }
        }

        /// <summary>
        /// Gets or sets the session time offset.
        /// </summary>
        public TimeSpan TimeOffset
        {
            get { return _session.TimeOffset; }
            set { _session.TimeOffset = value; }
        }

        /// <summary>
        /// Converts a date time to the appropriate sample position.
        /// </summary>
        /// <param name="time">The DateTime to convert.</param>
        /// <returns>Index representing the date time.</returns>
        public long DateToIndex(DateTime time)
        {
            // Measured from the reverse start time, so that time maps to index 0;
            // fractional samples are truncated toward zero.
            return (long)((time - StartTime).TotalSeconds * this.SamplingRate);
        }

        /// <summary>
        /// Converts an index to the appropriate date time.
        /// </summary>
        /// <param name="index">Index to be converted.</param>
        /// <returns>DateTime representing the index.</returns>
        public DateTime IndexToDate(long index)
        {
            // Counts forward from the reverse start, so index 0 maps to
            // StartTime itself.
            return StartTime.AddSeconds(index / this.SamplingRate);
        }

        /// <summary>
        /// Gets a value that indicates whether it is okay to interact with this session.
        /// </summary>
        public bool IsOnline
        {
            get { return _session.IsOnline; }
        }
    }
}
