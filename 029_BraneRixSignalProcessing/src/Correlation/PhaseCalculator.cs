/*
 * Estimates a phase angle between two signals from their cross-correlation, using the same
 * nearest-position search as PeriodocityCalculator and the offset of that position from
 * data1.Length.
 */
using System;
using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing.Correlation
{
	public static class PhaseCalculator
	{
		public static double Calculate(double[] data1, double[] data2)
		{
			if(data1.Length == 0 || data2.Length == 0)
				return 0;
			double previous1 = data1[0];
			double previous2 = data2[0];
			int averagedCount = Math.Min(data1.Length, data2.Length) - 1;
			// Smooths both inputs in place with a two-point average, so the caller's arrays
			// change; samples from the shorter length onward are left as they were.
			for (int i = 0; i < averagedCount; i++)
			{
				double next1 = data1[i + 1];
				double next2 = data2[i + 1];
				data1[i] = (previous1 + next1)/2;
				data2[i] = (previous2 + next2)/2;
				previous1 = next1;
				previous2 = next2;
			}
			double[] correlation = IPP.Correlation.CrossCorrelation(data1, data2, -data1.Length);
			int[] indexes;
			int[] signs;
			double[] samples;
			Maths.Locals(correlation, out indexes, out signs, out samples);
			if (indexes.Length < 2)
				return 0;
			int xMinDistance = Int32.MaxValue;
			int xIndex = 0;
			for (int j = 0; j < indexes.Length; j++)
			{
				int distance = Math.Abs(indexes[j] - data1.Length);
				if (distance < xMinDistance)
				{
					xMinDistance = distance;
					xIndex = j;
				}
			}
			if (xIndex <= 0 || xIndex >= indexes.Length - 1)
				return 0;
			int sign = signs[xIndex];
			var period = (samples[xIndex + 1] - samples[xIndex - 1])/2;
			// Scales the offset so one period maps to 180: offset 5 with period 20 gives 45, and a
			// negative sign turns it into 135.
			var angle = Math.Abs((180*xMinDistance)/period);
			if (sign < 0)
			{
				if (angle > 0)
					angle = 180 - angle;
				else
					angle = 180 + angle;
			}
			return angle;
		}
	}
}
