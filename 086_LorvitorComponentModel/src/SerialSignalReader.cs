/*
 * Reads a signal as one continuous run of samples even though its data is held in separate
 * sessions. Sample indexes count from the reader's start time at the signal's sampling rate, which
 * is captured once at construction. DateToSampleIndex and SamplingIndexToDate convert between the
 * two in both directions. ReadSamples uses them to place each overlapping session's samples into a
 * pre-filled result array.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class SerialSignalReader
    {
        private readonly ISignal _signal;
        private DateTime _startTime;
        private readonly DateTime _stopTime;
        private readonly double _samplingRate;

        public SerialSignalReader(ISignal signal)
            : this(signal, signal.StartTime, signal.StopTime)
        { }

        public SerialSignalReader(ISignal signal, DateTime startTime)
            : this(signal, startTime, signal.StopTime)
        { }

        public SerialSignalReader(ISignal signal, Period period)
            : this(signal, period.From, period.To)
        { }

        public SerialSignalReader(ISignal signal, DateTime startTime, DateTime stopTime)
        {
            _signal = signal;
            _startTime = startTime;
            _stopTime = stopTime;
            _samplingRate = _signal.Info.SamplingRate;
        }

        public DateTime StartTime { get { return _startTime; } }
        public DateTime Stoptime { get { return _stopTime; } }
        public ISignal Signal { get { return _signal; } }
        public double SamplingRate { get { return _samplingRate; } }

        /// <summary>
        /// The cast truncates toward zero. At 256 Hz, a time 1.5 s after start gives 384, 1.999 ms
        /// after start gives 0, and times before the start give negative indexes.
        /// </summary>
        public long DateToSampleIndex(DateTime time)
        {
            return (long)((time - _startTime).TotalSeconds * _samplingRate);
        }

        public DateTime SamplingIndexToDate(long index)
        {
            return _startTime.AddSeconds(((double)index / (double)_samplingRate));
        }

        /// <summary>
        /// Gaps that no session covers keep the fill value: NaN by default, or 0 with
        /// ZeroFillInvalidData. For each session, the left bound is where its first sample lands in
        /// the result, the count is clipped to the window, and startWriting is the matching offset
        /// inside the session. Example: with index 100 and length 50, a session spanning samples 80
        /// to 200 gives left 0, count 50 and startWriting 20.
        /// </summary>
        public double[] ReadSamples(long index, int length, ReadOptions options)
        {
            var i = SamplingIndexToDate(index);
            var j = SamplingIndexToDate(index + length);
            double[] arrayOfSamples = new double[length];

            double fillValue = double.NaN;

            if (options == ReadOptions.ZeroFillInvalidData)
            {
                fillValue = 0;
            }

            for (int k = 0; k < length; k++)
            {
                arrayOfSamples[k] = fillValue;
            }

            var sessions = _signal.Sessions.FromTimeRange(i, j, false);

            foreach (var localSession in sessions)
            {
                var sessionIndex = DateToSampleIndex(localSession.StartTime);

                var resultArrayLeftBounds =
                    Math.Max(0, Math.Min(length, (int) (sessionIndex - index)));
                var resultArrayRightBounds =
                    Math.Max(0, Math.Min(length, (int) (DateToSampleIndex(localSession.StopTime) - index))) -
                    resultArrayLeftBounds;

                int startWriting = (int)(index + resultArrayLeftBounds - sessionIndex);

                var samples = localSession.ReadSamples(startWriting, resultArrayRightBounds, options);

                // Copies as many samples as the session returned, which may be fewer than the
                // count requested.
                for (int k = 0; k < samples.Length; k++)
                {
                    arrayOfSamples[k + resultArrayLeftBounds] = samples[k];
                }
            
            }

            return arrayOfSamples;
        }

        public override string ToString()
        {
            return string.Format("{0} {1}Hz {2}-{3}", Signal, SamplingRate, StartTime, Stoptime);
        }
    }
}
