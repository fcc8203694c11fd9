/*
 * Applies a notch filter to a source on demand and keeps the filter state between reads that
 * follow on from each other. A read that jumps elsewhere first replays one second of earlier input
 * to settle the filter. It then filters the requested range in blocks of up to 1000 samples, all
 * under a shared lock.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class PowerlineFilterSession : CustomDerivedSession
    {
        private IFilter _filter;
        private object _lockObject = new object();
        /// <summary>
        /// Index just past the last returned sample; a read starting anywhere else triggers the
        /// warm-up below.
        /// </summary>
        private long _lastStopIndex = long.MinValue;

        public PowerlineFilterSession(ISession sourceSession, IFilter filter)
            : base(sourceSession)
        {
            _filter = filter;
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            lock (_lockObject)
            {
                // Warm-up: the two-element delay line is zeroed and the filter reset, then one
                // second of input before index (SamplingRate samples) is filtered and its output
                // dropped, so the first returned samples come from a settled filter.
                if (_lastStopIndex != index)
                {
                    int delay = (int)SamplingRate;
                    double[] inputSamples = SourceSession.ReadSamples(index - delay, delay, options);

                    _filter.DelayLine = new double[] { 0, 0 };
                    _filter.Reset();
                    _filter.Process(inputSamples);
                }

                List<double> results = new List<double>((int)length);

                long maxBlockLength = 1000;
                // Blocks hold at most 1000 samples: index 2500 with length 2500 reads 1000, 1000
                // and 500. An empty read ends the loop early, so fewer than length samples can
                // come back.
                for (long i = index; i < index + length; i += maxBlockLength)
                {
                    long blockLength = Math.Min(maxBlockLength, (index + length - i));

                    double[] inputSamples = SourceSession.ReadSamples(i, blockLength, options);
                    if (inputSamples.Length == 0)
                        break;

                    double[] outputSamples = (double[])_filter.Process(inputSamples);
                    results.AddRange(outputSamples);
                }

                _lastStopIndex = Math.Max(0, index + results.Count);
                return results.ToArray();
            }
        }
    }
}
