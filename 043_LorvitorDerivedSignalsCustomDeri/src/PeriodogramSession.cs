/*
 * Turns each epoch of the source session into periodogram values and appends them in epoch order,
 * one block per epoch.
 */
using System;
using System.Collections.Generic;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Spectral;

using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	internal class PeriodogramSession : DerivedEpochSession
	{
		private Periodogram _periodogram;
		private bool _normalize = true;

		public PeriodogramSession(ISession session, TimeSpan epochSize, Periodogram periodogram, bool normalize, bool hasInvalidValues) : base(session, epochSize, hasInvalidValues)
		{
			_periodogram = periodogram;
			_normalize = normalize;
		}

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			List<double> result = new List<double>();

			for(long i=index; i < index+length; i++)
			{
				double[] samples = ReadEpochSamples(i, options);
				// Epochs shorter than the periodogram's minimum add nothing, so the result has no
				// placeholder for them and can hold fewer than length blocks.
				if(samples.Length >= _periodogram.MinimumSampleSize)
				{
					// An epoch whose calculation throws is skipped in the same way.
					try
					{
						double[] values = _periodogram.Calculate(samples, false);
						result.AddRange(values);
					}
					catch
					{
					}
				}
			}
			return result.ToArray();
		}
	}
}
