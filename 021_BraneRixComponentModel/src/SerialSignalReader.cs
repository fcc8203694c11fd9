/*
 * Reads a fixed-length window of samples from a signal, addressed by sample index counted from a
 * chosen start time, and builds it from every session of the signal that overlaps the window.
 * Index and time convert through the sampling rate captured at construction, and ReadSamples
 * prefills the buffer so gaps between sessions keep the fill value.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class SerialSignalReader
    {
        private ISignal _signal;
        private DateTime _startTime;
        private DateTime _stopTime;
        private double _samplingRate;

        public SerialSignalReader(ISignal signal) : this(signal, signal.StartTime, signal.StopTime)
        {
        }

        public SerialSignalReader(ISignal signal, DateTime startTime) : this(signal, startTime, signal.StopTime)
        {
        }

        public SerialSignalReader(ISignal signal, Period period) : this(signal, period.From, period.To)
        {
        }

        public SerialSignalReader(ISignal signal, DateTime startTime, DateTime stopTime)
        {
            _signal = signal;
            _startTime = startTime;
            _stopTime = stopTime;

            _samplingRate = _signal.SamplingRate;

        }

        public DateTime StartTime { get { return _startTime; } }
        public DateTime Stoptime { get { return _stopTime; } }
        public ISignal Signal { get { return _signal; } }

        public double SamplingRate
        {
            get { return _samplingRate; }
        }

        public long DateToSampleIndex(DateTime time)
        {
            // The cast truncates toward zero; with start 10:00:00 and rate 256, time 10:00:02.5
            // gives 2.5 * 256 = 640, and times before the start give negative indices.
            return (long)((time - _startTime).TotalSeconds * _samplingRate);
        }

        public DateTime SamplingIndexToDate(long index)
        {
            return _startTime.AddSeconds(index / _samplingRate);
        }

        public double[] ReadSamples(long index, int length, ReadOptions options)
        {

            DateTime fTime = SamplingIndexToDate(index);
            DateTime tTime = SamplingIndexToDate(index + length);

            long sIdx;
            int eIdx, sLen, sOff, rOff;
            double[] samples;

            double[] data = new double[length];
            double v = Double.NaN;
            // Stuffed reads fill gaps with 0; any other option leaves NaN.
            if (options == ReadOptions.Stuffed)
            {
                v = 0;
            }
            for (int i = 0; i < length; i++)
            {
                data[i] = v;
            }

            foreach (ISession s in _signal.Sessions.FromTimeRange(fTime, tTime, false))
            {

                sIdx = DateToSampleIndex(s.StartTime);
                
                // Session start and end are clamped into [0, length] of the window. With index
                // 1000, length 500 and a session spanning samples 1200 to 2000: sOff = 200, eIdx =
                // 500, sLen = 300 and rOff = 0. A session starting at sample 800 gives sOff = 0
                // and rOff = 200, an offset inside the session.
                sOff = (int)Math.Max(0, Math.Min(length, (sIdx - index)));
                eIdx = (int) Math.Max(0, Math.Min(length, DateToSampleIndex(s.StopTime) - index));
                
                sLen = eIdx - sOff;
                rOff = (int)(index + sOff - sIdx);

                samples = s.ReadSamples(rOff, sLen, options);

                for( int i = 0; i < samples.Length; i++)
                {
                    data[i + sOff] = samples[i];
                }

            }

            return data;
        }
    }
}
