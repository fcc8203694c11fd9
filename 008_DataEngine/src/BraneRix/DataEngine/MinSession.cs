using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Derived epoch session session that will return the min value of each epoch.
    /// </summary>
    public class MinSession : DerivedEpochSession
    {
        /// <summary>
        /// Creates a new Min session.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="epochSize"></param>
        /// <param name="hasInvalidValues"></param>
        public MinSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues) {
		}

        /// <summary>
        /// Reads the Min values for the requested epochs.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="length"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> ret = new List<double>();
            for(long i= index; i < index + length; i++)
            {
                double[] samples = ReadEpochSamples(i, options);
                if (samples.Length > 0)
                    ret.Add(Maths.Min(new DoubleVector(samples)));
            }

            double[] retarray = new double[ret.Count];
            ret.CopyTo(retarray);
            return retarray;
        }
    }
}
