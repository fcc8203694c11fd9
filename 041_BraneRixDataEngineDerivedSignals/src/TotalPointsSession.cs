using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals;
using System.Collections.Generic;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Provides a mechanism to read values from the derived points session.
    /// </summary>
    internal class TotalPointsSession : DerivedEpochSession
    {

        private bool _relative;
        private double _totalNumberOfSamples;

        public TotalPointsSession(ISession session, System.TimeSpan epochSize, bool relative, bool hasInvalidValues) : base(session, epochSize, hasInvalidValues)
        {
            _relative = relative;
            // Expected samples per epoch, used as the 100% mark; for example, 30 s at 256 Hz gives
            // 7680.
            _totalNumberOfSamples = epochSize.TotalSeconds * session.SamplingRate;

        }


        /// <summary>
        /// Reads all the samples in range (index..(index+length-1)).
        /// </summary>
        /// <param name="index">Starting index.</param>
        /// <param name="length">Number of samples to be read.</param>
        /// <param name="options">Indicates if the caller is interested in invalid samples.</param>
        /// <returns></returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> derivedValues = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                //read epoch values from original session
                double[] epochValues = ReadEpochSamples(i, options);
                // Empty epochs are skipped rather than written as 0, so the result can be shorter
                // than length.
                if (epochValues.Length > 0)
                {
                    if (_relative)
                    {
                        // The percentage is capped at 100; for example, 7000 of 7680 expected
                        // samples gives about 91.1.
                        derivedValues.Add(System.Math.Min(100, 100 * epochValues.Length / _totalNumberOfSamples));
                    }
                    else
                    {
                        derivedValues.Add((double)epochValues.Length);
                    }
                }
            }
            
            return derivedValues.ToArray();
        }
    }
}
