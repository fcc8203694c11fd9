/*
 * Extension methods that compute descriptive statistics over a sequence of doubles: the mean, the
 * population variance, the standard deviation, the lowest value and the highest value.
 * CalculateStats gathers all of these into a StatCalcResults object that callers can read but not
 * change. On empty input CalculateStats returns null, while Mean, Variance and StandardDeviation
 * return NaN.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
	public static class CalcExtensions
	{
		public static StatCalcResults CalculateStats(this IEnumerable<double> values)
		{
			// An empty sequence yields null rather than a result. The sequence is enumerated
			// several times (Any, the loop, Mean and the variance pass), so a lazily generated
			// source runs once per pass.
			if (!values.Any())
				return null;

			double val;
			// These seeds let the first value replace both bounds; for {2, 4, 6} the loop ends
			// with lowest 2 and highest 6.
			double lowest = double.MaxValue;
			double highest = double.MinValue;
			double sum = 0;
			foreach (double d in values)
			{
				val = (double)d;
				sum += val;
				if (val < lowest)
					lowest = val;
				if (val > highest)
					highest = val;
			}

			double mean = values.Mean();
			// The mean is passed in so internalVariance does not recompute it; for {2, 4, 6} the
			// mean is 4 and the variance is (4 + 0 + 4) / 3 ≈ 2.667.
			double variance = values.internalVariance(mean);

			return new StatCalcResults(mean, variance, lowest, highest);
		}

		public static double Mean(this IEnumerable<double> values)
		{
			if (!values.Any())
				return double.NaN;

			return values.Average();
		}

		public static double Variance(this IEnumerable<double> values)
		{
			double avg = values.Mean();
			// A NaN mean means the input was empty, so NaN is returned without running the
			// squared-deviation pass.
			if (double.IsNaN(avg))
				return avg;

			return values.internalVariance(avg);
		}

		public static double StandardDeviation(this IEnumerable<double> values)
		{
			// Empty input gives Math.Sqrt(NaN), which is NaN.
			return Math.Sqrt(values.Variance());
		}

		private static double internalVariance(this IEnumerable<double> values, double mean)
		{
			// This is the population variance, because it divides by n and not by n − 1.
			return values.Sum(d => Math.Pow(d - mean, 2)) / values.Count();  //Sum of squares divided by number of values
		}

		public class StatCalcResults
		{
			private double _lowest = 0;
			private double _highest = 0;
			private double _mean = 0;
			private double _variance = 0;

			/// <summary>
			/// The constructor is internal and every setter is private, so the values can be filled
			/// in only here and are read-only to callers.
			/// </summary>
			internal StatCalcResults(double mean, double variance, double lowest, double highest)
			{
				Lowest = lowest;
				Highest = highest;
				Mean = mean;
				Variance = variance;
			}

			public double Lowest
			{
				get { return _lowest; }
				private set { _lowest = value; }
			}
			public double Highest
			{
				get { return _highest; }
				private set { _highest = value; }
			}
			public double Mean
			{
				get { return _mean; }
				private set { _mean = value; }
			}
			public double Variance
			{
				get { return _variance; }
				private set { _variance = value; }
			}
			public double StandardDeviation
			{
				// The standard deviation is derived from Variance on each read instead of being
				// stored.
				get { return Math.Sqrt(Variance); }
			}
		}
	}
}
