/*
 * Turns a run of epochs into periodogram values, passing each epoch read from the source session,
 * one after another, to the shared Periodogram.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    class PeriodogramSession : DerivedEpochSession
    {
        Periodogram _periodogram;
        bool _normalize = true;
        public PeriodogramSession(ISession session, TimeSpan epochSize, Periodogram periodogram, bool normalize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
            _periodogram = periodogram;
            _normalize = normalize;
        }

        /// <summary>
        /// For index 3 and length 2, epochs 3 and 4 are processed and their outputs are joined end
        /// to end. An epoch shorter than MinimumSampleSize, or one whose calculation throws, adds
        /// nothing, so the result can be shorter than length times the per-epoch output.
        /// </summary>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> spec = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] epoch = ReadEpochSamples(i, options);

                if (epoch.Length >= _periodogram.MinimumSampleSize)
                {
                    try
                    {
                        double[] processed = _periodogram.Calculate(epoch, false);
                        spec.AddRange(processed);
                    }
                    catch
                    {
                    }
                }
            }

            return spec.ToArray();
        }
    }
}
