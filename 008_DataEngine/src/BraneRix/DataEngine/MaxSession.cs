using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Derived epoch session session that will return the max value of each epoch.
    /// </summary>
    public class MaxSession : DerivedEpochSession
    {
        /// <summary>
        /// Creates a new Max session.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="epochSize"></param>
        /// <param name="hasInvalidValues"></param>
        public MaxSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
        }

        /// <summary>
        /// Reads the Max values for the requested epochs.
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
				// Epochs with no samples yield NaN, so the result holds one value per epoch
				// and every value matches its epoch index; a read past the last epoch stays short.
				if (samples.Length > 0)
					ret.Add(Maths.Max(new DoubleVector(samples)));
				else if (i < NumberOfSamples)
					ret.Add(double.NaN);
			}

            double[] retarray = new double[ret.Count];
            ret.CopyTo(retarray);
            return retarray;
        }
    }
}
