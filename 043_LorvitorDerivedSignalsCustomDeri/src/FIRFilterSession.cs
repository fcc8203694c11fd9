/*
 * Produces filtered samples on demand. It reads the source ahead by the filter's delay and runs
 * the samples through a FIR filter whose delay line is rebuilt whenever a read does not continue
 * the previous one. Every read shares the filter state and the last stop index, so each read runs
 * under one lock.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    class FIRFilterSession : CustomDerivedSession
    {
        private IFilter _filter;
        private object _lockObject = new object();

        /// <summary>
        /// Index just past the last returned sample; a read that starts here keeps the filter's
        /// state without reloading it. The MinValue start forces a reload on the first read.
        /// </summary>
        private long _lastStopIndex = long.MinValue;

        public FIRFilterSession(ISession sourceSession, IFilter filter)
            : base(sourceSession)
        {
            _filter = filter;
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            lock (_lockObject)
            {
                // A negative start is trimmed: index -5 with length 20 becomes index 0 with length
                // 15.
                if (index < 0)
                {
                    length += index;
                    index = 0;
                }

                if (length <= 0)
                    return new double[0];

                // Reading Delay samples ahead lines the output up with the input, offsetting the
                // filter's delay.
                double[] inputSamples = SourceSession.ReadSamples(index + _filter.Delay, length, options);
                double[] outputSamples;

                if (_lastStopIndex != index)
                {
                    double[] filterState;

                    int shiftIndex = (int)(index - _filter.Delay);
                    // Near the start there are too few earlier samples, so the delay line is
                    // padded with a mirror of the first samples. With Delay 3 and Size 7 at index
                    // 0, the lead-in s0..s2 is reversed into slots 0..2 and s0..s3 fills slots
                    // 3..6, giving s2 s1 s0 s0 s1 s2 s3.
                    if (shiftIndex < 0)
                    {
                        filterState = new double[_filter.Size];
                        double[] leadIn = SourceSession.ReadSamples(0, -shiftIndex, options);

                        for (int i = 0; i < leadIn.Length; i++)
                        {
                            filterState[i] = leadIn[leadIn.Length - i - 1];
                        }

                        double[] signal = SourceSession.ReadSamples(0, _filter.Size + shiftIndex, options);

                        for (int i = 0; i < signal.Length; i++)
                        {
                            filterState[i - shiftIndex] = signal[i];
                        }

                    }
                    else
                    {
                        filterState = SourceSession.ReadSamples(Math.Max(index - _filter.Delay, 0), _filter.Size, options);
                    }

                    // A short read, such as near the end of the record, leaves the current delay
                    // line in place.
                    if (filterState.Length == _filter.Size)
                        _filter.DelayLine = filterState;
                }

                outputSamples = (double[])_filter.Process(inputSamples);

                _lastStopIndex = Math.Max(0, index + outputSamples.Length);
                return outputSamples;
            }
        }
    }
}
