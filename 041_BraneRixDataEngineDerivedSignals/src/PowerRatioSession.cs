/*
 * Produces one value per epoch: power in a numerator band divided by power in a denominator band,
 * both measured over the epoch by a DFTPowerbands calculator.
 */
using System;
using System.Collections.Generic;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DataEngine.DerivedSignals
{
    class PowerRatioSession : DerivedEpochSession
    {
        Powerbands _powerbands;
        double _bandwidth = 1;

        /// <summary>
        /// The upper frequency is half the sampling rate. The bands are added numerator first, and
        /// ReadSamples divides result 0 by result 1.
        /// </summary>
        public PowerRatioSession(ISession session, TimeSpan epochSize, PowerbandInfo numerator, PowerbandInfo denumerator, WindowType windowType, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
            _bandwidth = session.SamplingRate / 2;
            _powerbands = new DFTPowerbands(_bandwidth, windowType, true);
            _powerbands.AddPowerBand(numerator);
            _powerbands.AddPowerBand(denumerator);
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> spec = new List<double>();
            for (long i = index; i < index + length; i++)
            {
                double[] epoch = ReadEpochSamples(i, options);

                if (epoch.Length >= _powerbands.MinimumSampleSize)
                {
                    double[] processed = _powerbands.Calculate(epoch);

                    // A ratio is emitted only for exactly two results with a positive denominator;
                    // for example, 12 over 4 gives 3. Otherwise Cleansed reads get 0 and other
                    // reads get NaN, while epochs below MinimumSampleSize add no value at all.
                    if (processed.Length == 2 && processed[1] > 0)
                        spec.Add(processed[0] / processed[1]);
                    else if (options == ReadOptions.Cleansed)
                        spec.Add(0);
                    else
                        spec.Add(double.NaN);
                }
            }

            double[] result = new double[spec.Count];
            spec.CopyTo(result);
            return result;
        }
    }
}
