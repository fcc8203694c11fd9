/*
 * Reads a time window from a signal made of separate sessions into one contiguous sample array,
 * clipping each session to the window and padding any gap before a session with a fill value (zero
 * by default).
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public class LinearSignalReader
    {
        public LinearSignalReader(ISignal source) : this(source, 0) { }

        public LinearSignalReader(ISignal source, double fillValue)
        {
            _source = source;
            _fillValue = fillValue;
        }

        public DateTime StartTime { get { return _source.StartTime; } }
        /// <summary>
        /// Built from Duration, so this works out to the source's own StopTime.
        /// </summary>
        public DateTime StopTime { get { return _source.StartTime + Duration; } }
        public TimeSpan Duration { get { return _source.StopTime - _source.StartTime; } }

        public double[] Read(DateTime timeStamp, TimeSpan duration)
        {
            // A negative duration yields an empty array; a zero duration still goes through the
            // session query.
            if (duration.TotalSeconds < 0)
                return new double[0];

            // The capacity is only a size hint: 10 s at 256 Hz reserves 2560 slots.
            List<double> result = new List<double>((int)Math.Ceiling(duration.TotalSeconds * _source.Info.SamplingRate));
            foreach (ISession session in _source.Sessions.FromTimeRange(timeStamp, timeStamp + duration, false))
            {
                // Each session is clipped to the part that overlaps the requested window.
                DateTime start = session.StartTime < timeStamp ? timeStamp : session.StartTime;
                DateTime stop = session.StopTime < (timeStamp + duration) ? session.StopTime : (timeStamp + duration);

                long startIndex = session.DateToIndex(start);
                long length = session.DateToIndex(stop) - startIndex;
                double[] samples = session.ReadSamples(startIndex, length, ReadOptions.Interpolate);

                // Gaps before each session are padded with the fill value so that samples keep
                // their position in the window.
                long offset = (long)Math.Round((start - timeStamp).TotalSeconds * _source.Info.SamplingRate);
                // For a session starting 2 s into the window at 100 Hz the offset is 200, so the
                // list is padded up to 200 entries. No padding is added after the last session, so
                // the array can be shorter than the window.
                while (result.Count < offset)
                    result.Add(_fillValue);
                result.AddRange(samples);
            }

            return result.ToArray();
        }

        private double _fillValue;
        private ISignal _source;
    }
}
