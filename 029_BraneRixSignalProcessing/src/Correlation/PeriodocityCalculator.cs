/*
 * Estimates a period from the data's autocorrelation: of the positions Maths.Locals reports, it
 * takes the one nearest data.Length and returns half the gap between its neighbours' samples
 * values, or 0 if it lacks a neighbour on either side.
 */
using System;
using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing.Correlation
{
	public static class PeriodocityCalculator
	{
		public static double Calculate(double[] data)
		{
			if(data.Length == 0)
				return 0;
			double[] correlation = IPP.Correlation.AutoCorrelation(data);
			int[] indexes;
			int[] sign;
			double[] samples;
			Maths.Locals(correlation, out indexes, out sign, out samples);
			if (indexes.Length < 2)
				return 0;
			int xMinDistance = Int32.MaxValue;
			var xIndex = 0;
			for (int i = 0; i < indexes.Length; i++)
			{
				int diff = Math.Abs(indexes[i] - data.Length);
				if (diff < xMinDistance)
				{
					xMinDistance = diff;
					xIndex = i;
				}
			}
			if (xIndex > 0 && xIndex < indexes.Length - 1)
			{
				return (samples[xIndex + 1] - samples[xIndex - 1]) / 2;
			}
			return 0;
		}
	}
}
