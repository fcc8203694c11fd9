/*
 * Turns each epoch of a source session into one Z-ratio value. The constructor builds a
 * cosine-windowed DFT powerband calculator from half the source sampling rate, with a low band of
 * 0.5–7 and a high band of 7–20. ReadSamples reads each requested epoch, gets both band powers and
 * returns their normalized difference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DataEngine.DerivedSignals
{
    public class ZRatioSession : DerivedEpochSession
    {
        private Powerbands _powerbands;

        public ZRatioSession(ISession session,TimeSpan epochSize, bool hasInvalidValues) : base (session,epochSize,hasInvalidValues)
        {
            _powerbands = new DFTPowerbands(session.SamplingRate / 2, WindowType.Cosine);
            PowerbandInfo low = new PowerbandInfo();
            low.Name = "Low";
            low.Low = 0.5;
            low.High = 7;

            PowerbandInfo high = new PowerbandInfo();
            high.Name = "High";
            high.Low = 7;
            high.High = 20;

            _powerbands.AddPowerBand(low);
            _powerbands.AddPowerBand(high);
            
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> results = new List<double>();
            for (long i = index; i < index + length; i++)
            {
                double[] epoch = ReadEpochSamples(i, options);
                // Epochs shorter than the calculator's minimum add no value at all, so the
                // returned array can hold fewer than length entries and indexes may no longer line
                // up with epochs.
                if (epoch.Length >= _powerbands.MinimumSampleSize)
                {
                    var r = _powerbands.Calculate(epoch);
                    // With low added before high, r[0] and r[1] are used as low and high; for
                    // example 3 and 1 give (3−1)/(3+1) = 0.5. Any result that is not exactly two
                    // values yields 0.
                    if (r.Length == 2)
                        results.Add((r[0] - r[1]) / (r[0] + r[1]));
                    else
                        results.Add(0);
                }
               
            }
            return results.ToArray();
        }
    }
}
