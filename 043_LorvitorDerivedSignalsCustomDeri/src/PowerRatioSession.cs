/*
 * Computes one value per epoch: the power in a numerator band divided by the power in a
 * denominator band. The constructor adds the numerator first and the denominator second, and
 * ReadSamples depends on that order when it divides index 0 by index 1.
 */
using System;
using System.Collections.Generic;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    internal class PowerRatioSession : DerivedEpochSession
    {
		private Powerbands _powerbands;
		private double _bandwidth = 1;

		public PowerRatioSession(ISession session, TimeSpan epochSize, PowerbandInfo numerator, PowerbandInfo denumerator, WindowType windowType, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
			// Half the sampling rate is the bandwidth, so a 256 Hz session gives 128.
			_bandwidth = session.SamplingRate / 2;
			_powerbands = new FFTPowerbands(_bandwidth, windowType, true);
			_powerbands.AddPowerBand(numerator);
			_powerbands.AddPowerBand(denumerator);
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
			List<double> samples = new List<double>();

			for(long i=index; i < index+length; i++)
			{
				double[] epochSamples = ReadEpochSamples(i, options);
				// Too-short epochs add no value at all.
				if(epochSamples.Length >= _powerbands.MinimumSampleSize)
				{
					double[] pbs = _powerbands.Calculate(epochSamples);

					// Without both band values or a positive denominator, the epoch still gets one
					// value: 0 when missing values are omitted, NaN otherwise.
					if(pbs.Length == 2 && pbs[1] > 0)
						samples.Add(pbs[0] / pbs[1]);
					else
                    {
                        if (options == ReadOptions.OmitMissingValues)
                            samples.Add(0);
                        else
                            samples.Add(double.NaN);
                    }
				}
			}

			double[] result = new double[samples.Count];
			samples.CopyTo(result);
			return result;        
        }
    }
}
