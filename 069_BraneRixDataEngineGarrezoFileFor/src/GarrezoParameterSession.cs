using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents a session measing Garrezo parameters.
    /// </summary>
    public sealed class GarrezoParameterSession : Session
    {
        /// <summary>
        /// Represents the membership values.
        /// </summary>
        private List<double> values;

        /// <summary>
        /// The date/time of the last entry into the values described by the session.  This date
        /// indicates the end of the session.
        /// </summary>
        private DateTime endTime;

        /// <summary>
        /// Initializes a new instance of the GarrezoParameterSession class.
        /// </summary>
        public GarrezoParameterSession(DateTime startTime)
            : base(startTime, 1.0, false)
        {
            // The session starts empty, with its end time equal to its start time, until the first
            // Add.
            values = new List<double>();
            endTime = startTime;
        }

        /// <summary>
        /// Gets a double value indicating the number of samples per second.
        /// </summary>
        public override double SamplingRate
        {
            get
            {
                // With zero or one value there is no span to measure, so the rate falls back to 1
                // Hz.
                if (values.Count > 1)
                {
                    TimeSpan span = endTime - StartTime;
                    // The count, not the count minus one, is divided by the span. Example: 11
                    // values over 10 s give 1.1 Hz.
                    return (double)values.Count / span.TotalSeconds;
                }

                return 1;
            }
        }

        /// <summary>
        /// Gets the end time of the session.
        /// </summary>
        public override DateTime StopTime
        {
            get
            {
                // The end is pushed out by one sample period past the last timestamp; an empty
                // session ends at its start.
                if (values.Count > 0)
                    return endTime.AddSeconds(1.0 / SamplingRate);
                return endTime;
            }
        }

        /// <summary>
        /// Gets a value indicating if the session is ready to be added to the signal.
        /// </summary>
        internal bool IsReady()
        {
            // A session needs at least two values before its rate can be derived.
            return values.Count > 1;
        }

        /// <summary>
        /// Adds a new value to the session container.
        /// </summary>
        internal void Add(double value, DateTime timestamp)
        {
            // Timestamps are expected in rising order; the last one added sets the end time.
            endTime = timestamp;
            values.Add(value);
        }

        /// <summary>
        /// Returns a value indicating that the session needs to persist from the signal to
        /// defined the discontinuous segments.
        /// </summary>
        internal bool NeedPersist(DateTime dateTime)
        {
            if (values.Count > 1)
            {
                // A gap longer than 1.5 sample periods past StopTime starts a new session.
                // Example: at 1 Hz, a value 2 s after StopTime splits; one 1 s after does not.
                if ((dateTime - StopTime).TotalSeconds > (1.5 / SamplingRate))
                    return true;
                return false;
            }

            // With fewer than two values no rate is known, so nothing ever splits.
            return false;
        }

        /// <summary>
        /// Gets the number of samples in the database.
        /// </summary>
        public override long NumberOfSamples
        {
            // Always reports 0 even though values are held in memory.
            get { return 0; }
        }

        /// <summary>
        /// Reads samples from this session.
        /// </summary>
        /// <param name="index">The zero-based sample index on where to begin the reading.</param>
        /// <param name="length">The zero-based index on where to end the reading.</param>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            if (values.Count > 0)
            {
                // Both bounds are clamped to [0, Count], so reading out of range gives an empty
                // array rather than an exception.
                long indexStart = Math.Min(values.Count, Math.Max(0, index));
                long indexStop = Math.Min(values.Count, Math.Max(0, index + length));
                long havedLength = indexStop - indexStart;

                if (havedLength > 0)
                {
                    var selectedValues = new double[havedLength];
                    // The int casts are safe here because the clamped bounds never exceed the List
                    // count.
                    values.CopyTo((int)indexStart, selectedValues, 0, (int)havedLength);
                    return selectedValues;
                }
            }

            return new double[] { };
        }
    }
}
