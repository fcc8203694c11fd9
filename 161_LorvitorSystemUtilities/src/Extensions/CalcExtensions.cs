/*
 * Computes descriptive statistics over sequences of doubles: mean, population variance (squared
 * deviations divided by the count), standard deviation, lowest and highest. CalculateStats returns
 * them together in a StatCalcResults, while Mean, Variance and StandardDeviation return single
 * values; all paths compute variance through the same private helper. Empty input gives null from
 * CalculateStats and NaN from the single-value methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.SystemUtilities.Extensions
{
    public static class CalcExtensions
    {
        public class StatCalcResults
        {
            internal StatCalcResults(double mean, double variance, double lowest, double highest)
            {
                Lowest = lowest;
                Highest = highest;
                Mean = mean;
                Variance = variance;
            }
            public double Lowest { get; private set; }
            public double Highest { get; private set; }

            public double Mean { get; private set; }
            public double Variance { get; private set; }
            /// <summary>
            /// Computed from the stored variance on every read rather than stored.
            /// </summary>
            public double StandardDeviation => Math.Sqrt(Variance);
        }



        public static StatCalcResults CalculateStats(
            this IEnumerable<double> values)
        {
            // The sequence is enumerated several times (Any, the loop, Mean and the variance
            // helper), so a lazily built sequence is evaluated again on each pass.
            if (!values.Any()) return null;

            // Starting lowest at double.MaxValue and highest at double.MinValue lets the first
            // value replace both.
            double runningTotal = 0, lowest = double.MaxValue, highest = double.MinValue;

            foreach (var val in values)
            {
                runningTotal += val;

                if (val < lowest)
                    lowest = val;
                if (val > highest)
                    highest = val;
            }

            var average = Mean(values);
            var variance = InternalCalcVariance(values, average);


            return new StatCalcResults(average, variance, lowest, highest);
        }


        public static double Mean(
            this IEnumerable<double> values)
        {
            return !values.Any()
                ? double.NaN
                : values.Average();
        }

        public static double Variance(this IEnumerable<double> values)
        {
            var average = Mean(values);
            return double.IsNaN(average)
                ? average
                : InternalCalcVariance(values, average);
        }

        public static double StandardDeviation(this IEnumerable<double> values)
        {
            return Math.Sqrt(Variance(values));
        }

        /// <summary>
        /// Population variance, divided by the count and not count minus one. Example: values 1, 2,
        /// 3 with average 2 give (1 + 0 + 1) / 3 ≈ 0.667.
        /// </summary>
        private static double InternalCalcVariance(IEnumerable<double> values, double average)
        {
            return values
                .Select(val => Math.Pow((val - average), 2.0))
                .Sum() / values.Count();
        }
    }
}
