/*
 * Produces one value per epoch by taking the mean of the samples that the base derived-epoch
 * session returns for that epoch.
 */
namespace BraneRix.DataEngine
{
    using BraneRix.ComponentModel;
    using BraneRix.DataEngine.DerivedSignals;
    using System;
    using System.Collections.Generic;
    using BraneRix.SignalProcessing;
    /// <summary>
    /// A Session that generates Average values on the fly.
    /// </summary>
    public class AverageSession : DerivedEpochSession
    {
        public AverageSession(ISession session, TimeSpan epochSize, bool hasInvalidValues) :
            base(session, epochSize, hasInvalidValues)
        {

        }

        /// <summary>
        /// Here index and length count epochs, not raw samples. Empty epochs are skipped without a
        /// placeholder, so the result can be shorter than length and later means shift down: index
        /// 10 and length 3 with epoch 11 empty give two values, for epochs 10 and 12.
        /// </summary>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> values = new List<double>();

            long currEpoch;
            double[] epochSamples;
            for (currEpoch = index; currEpoch < index + length; currEpoch++)
            {
                epochSamples = ReadEpochSamples(currEpoch, options);
                if (epochSamples.Length > 0)
                {
                    values.Add(Maths.Mean(new DoubleVector(epochSamples)));
                }
            }

            double[] ret = new double[values.Count];
            values.CopyTo(ret);
            return ret;
        }
    }
}
