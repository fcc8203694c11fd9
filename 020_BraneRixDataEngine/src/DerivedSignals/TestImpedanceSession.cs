/*
 * Produces synthetic data at one sample per second over the session's duration: a sawtooth that
 * rises from 0 towards 20000 and wraps every 60 samples.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.DataEngine.DerivedSignals
{
    public class TestImpedanceSession : CustomDerivedSession
    {
        private const double MaxAmplitude = 20000;

        public TestImpedanceSession(ISession sourceSession) : base(sourceSession) { }

        public override double SamplingRate
        {
            get { return 1; }
        }

        public override long NumberOfSamples
        {
            get
            {
                return (long)(Duration.TotalSeconds * SamplingRate);
            }
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Limits the read to the samples remaining after index and never goes below zero.
            // Example: index 59 gives 59 × 20000 / 60 ≈ 19666.7, and index 60 drops back to 0.
            length = Math.Max(0, Math.Min(length, NumberOfSamples - index));
            var result = new double[length];
            for (int i=0; i<length; i++)
            {
                result[i] = MaxAmplitude * ((i + index) % 60) / 60;
            }
            return result;
        }

        public override long DateToIndex(DateTime time)
        {
            var index = (time - StartTime).TotalSeconds * SamplingRate;
            // Rounds to seven decimals before truncating, so a value such as 4.99999999 becomes
            // index 5 instead of 4.
            return (long)Math.Round(index, 7);
        }

        public override DateTime IndexToDate(long index)
        {
            return StartTime.AddSeconds(index / SamplingRate);
        } 
    }
}
