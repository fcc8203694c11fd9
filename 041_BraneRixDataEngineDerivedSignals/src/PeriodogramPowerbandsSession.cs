/*
 * Computes several periodogram band powers for each epoch, using a PeriodogramPowerbands built by
 * the caller, so the bands and FFT settings are chosen outside this session. ReadSamples appends
 * every band value of each epoch in turn, so the output interleaves the bands. For example, with
 * bands A and B over two epochs, the result is A1, B1, A2, B2.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DataEngine.DerivedSignals
{
    class PeriodogramPowerbandsSession : DerivedEpochSession
    {
        PeriodogramPowerbands _powerbands;

        public PeriodogramPowerbandsSession(ISession session, TimeSpan epochSize, PeriodogramPowerbands powerbands, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
            _powerbands = powerbands;
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> output = new List<double>();

            for (long n = index; n < index + length; n++)
            {
                // Read epoch of data
                double[] samples = this.ReadEpochSamples(n, options);

                // Epochs shorter than MinimumSampleSize are skipped and add nothing to the output.
                if (samples.Length >= _powerbands.MinimumSampleSize)
                {
                    // An epoch whose calculation throws adds nothing, unlike the single-band
                    // session, which adds NaN.
                    try
                    {
                        double[] result = _powerbands.Calculate(samples);

                        PowerbandInfo[] list = _powerbands.PowerbandInfos;
                        for (int i = 0; i < list.Length; i++)
                        {
                            // NaN becomes 0 before scaling. A relative value such as 0.25 becomes
                            // 25.
                            if (double.IsNaN(result[i])) result[i] = 0;
                            if (list[i].Relative)
                                result[i] *= 100;
                        }

                        output.AddRange(result);
                    }
                    catch
                    {
                    }
                }
            }

            return output.ToArray();
        }
    }
}
