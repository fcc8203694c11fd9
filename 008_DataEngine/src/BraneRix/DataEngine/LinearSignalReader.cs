using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Reads an ISignal into a double array that represents a range of time of
    /// the signal from start to end.
    /// </summary>
    public class LinearSignalReader
    {
        private double _fillValue;
        ISignal _source;

        /// <summary>
        /// Creates an instance of the Linear Signal Reader with a fill value of 0.
        /// </summary>
        /// <param name="source"></param>
        public LinearSignalReader(ISignal source) : this(source, 0)
        {
        }

        /// <summary>
        /// Creates an instance of the Linear Signal Reader.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="fillValue">The fill value.</param>
        public LinearSignalReader(ISignal source, double fillValue)
        {
            _source = source;
            _fillValue = fillValue;
        }

        /// <summary>
        /// The start time of the underlying signal.
        /// </summary>
        public DateTime StartTime
        {
            get{ return _source.StartTime; }
        }

        /// <summary>
        /// The stop time of the underlying signal.
        /// </summary>
        public DateTime StopTime
        {
            get { return _source.StartTime + Duration; }
        }

        /// <summary>
        /// The total duration of the underlying signal.
        /// </summary>
        public TimeSpan Duration
        {
            get { return _source.StopTime - _source.StartTime; }
        }

        /// <summary>
        /// Reads the values of the sessions within a specific range of time and returns them as a linear array.
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        public double[] Read(DateTime timeStamp, TimeSpan duration)
        {
            if (duration.TotalSeconds < 0)
                return new double[0];

            // The capacity is only a hint: the result ends with the last session's data, so it
            // is shorter than the requested duration when the data ends earlier.
            List<double> buffer = new List<double>((int)Math.Ceiling(duration.TotalSeconds * _source.SamplingRate));
            // Samples from each session overlapping the range are placed at their time position,
            // and gaps before a session are padded with the fill value.
            ISession[] sessions = _source.Sessions.FromTimeRange(timeStamp, timeStamp + duration, false);

            foreach (var s in sessions)
            {
                // Each session's span is clipped to the requested window before it is converted to
                // sample indexes.
                DateTime start = s.StartTime >= timeStamp ? s.StartTime : timeStamp;
                DateTime stop = s.StopTime < timeStamp + duration ? s.StopTime : timeStamp + duration;

                long index = s.DateToIndex(start);
                long end = s.DateToIndex(stop);
                // The stop index is exclusive, so the sample at the stop time itself is not read.
                long count = (end - index);

                double[] samples = s.ReadSamples(index, count, ReadOptions.None);

                long offset = (long)Math.Round((start - timeStamp).TotalSeconds * _source.SamplingRate);
                while (buffer.Count < offset)
                    buffer.Add(_fillValue);

                buffer.AddRange(samples);
            }

            return buffer.ToArray();
        }
    }
}
