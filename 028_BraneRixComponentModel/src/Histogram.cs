/*
 * Sorts values into a fixed array of 2048 equal-width buckets so percentiles can be read by
 * walking cumulative bucket counts. The constructor sizes the range from the batch's statistics
 * and fills the buckets. AddValue then takes single values and calls Widen when a value falls
 * outside the range. Widen doubles the bucket width until the value fits and merges the old
 * buckets into the centre. When the data would shrink below one bucket, Collapse pools everything
 * instead. The lowest edge, the bucket width and the buckets array must stay consistent, because
 * BucketIndex is derived from the first two.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Sorts a collection of doubles into buckets to approximate percentiles without sorting the entire collection.
    /// </summary>
    sealed partial class Histogram
    {
        private const int BucketCount = 2048;

        private StatBucket[] buckets;
        private int count;
        private double lowest;
        private double bucketWidth;

        /// <summary>
        /// Constructor filling the buckets with a collection of values.
        /// </summary>
        /// <param name="measurements">Collection of values.</param>
        public Histogram(IEnumerable<double> measurements)
        {
            // Every slot gets its own bucket up front, so later code can call Add and Clear on any
            // index without null checks.
            this.buckets = new StatBucket[BucketCount];
            this.count = 0;
            for (int i = 0; i < BucketCount; i++)
            {
                this.buckets[i] = new StatBucket();
            }

            // The measurements are enumerated twice, once for the statistics and once for filling
            // the buckets.
            CalcExtensions.StatCalcResults stats = CalcExtensions.CalculateStats(measurements);
            this.InitializeRange(stats);
            foreach (double value in measurements)
            {
                int index = this.BucketIndex(value);
                this.buckets[index].AddValue(value);
                this.count++;
            }
        }

        private int BucketIndex(double value)
        {
            return BucketIndex(value, this.lowest, this.bucketWidth);
        }

        private static int BucketIndex(double value, double lowest, double bucketWidth)
        {
            // Truncation toward zero means values just below lowest land in index 0 rather than
            // -1, while larger offsets give negative indices that IsOutOfRange rejects.
            return (int)((value - lowest) / bucketWidth);
        }

        private bool IsOutOfRange(int index)
        {
            return index < 0 || index >= this.buckets.Length;
        }

        private void InitializeRange(CalcExtensions.StatCalcResults stats)
        {
            double deviation = stats.StandardDeviation;
            // Takes the wider of the sample extremes padded by one deviation and mean plus or
            // minus four deviations. For example, lowest 10, highest 20, mean 15 and deviation 2
            // give a range of 7 to 23, so the width is 16/2048 = 0.0078125.
            this.lowest = Math.Min(stats.Lowest - deviation, stats.Mean - 4.0 * deviation);
            double highest = Math.Max(stats.Highest + deviation, stats.Mean + 4.0 * deviation);
            this.bucketWidth = (highest - this.lowest) / BucketCount;
            // Identical samples give zero deviation and zero width, which would divide by zero in
            // BucketIndex.
            if (this.bucketWidth == 0.0)
            {
                this.bucketWidth = 1e-09;
            }
        }

        /// <summary>
        /// Adds a value, widening the range of the buckets if the value lies outside it.
        /// </summary>
        /// <param name="value">Value to be added.</param>
        internal void AddValue(double value)
        {
            int index = this.BucketIndex(value);
            if (this.IsOutOfRange(index))
            {
                this.Widen(value);
                index = this.BucketIndex(value);
            }
            this.buckets[index].AddValue(value);
            this.count++;
        }

        private void Widen(double value)
        {
            int doublings = 0;
            int index;
            do
            {
                doublings++;
                this.bucketWidth = 2.0 * this.bucketWidth;
                // Moving lowest down by a quarter of the doubled range keeps the old range centred
                // in the new one.
                this.lowest -= this.bucketWidth * BucketCount / 4.0;
                index = this.BucketIndex(value);
            } while (this.IsOutOfRange(index));

            // The factor is 2 raised to the number of doublings, capped for huge shifts. Once it
            // reaches 2048, every old bucket would merge into less than one new bucket.
            long factor = doublings >= 64 ? long.MaxValue : (long)Math.Pow(2.0, doublings);
            if (factor >= BucketCount)
            {
                this.Collapse(doublings);
                return;
            }

            // With one doubling, the factor is 2, so pairs of old buckets merge into 1024 buckets.
            // These are copied from offset 512, matching the lowest shift of half the old range.
            StatBucket[] merged = new StatBucket[BucketCount / factor];
            for (int i = 0; i < merged.Length; i++)
            {
                merged[i] = new StatBucket();
            }
            for (int i = 0; i < BucketCount; i++)
            {
                merged[i / factor].Add(this.buckets[i]);
                this.buckets[i].Clear();
            }

            int offset = (BucketCount - merged.Length) / 2;
            for (int i = 0; i < merged.Length; i++)
            {
                this.buckets[i + offset] = merged[i];
            }
        }

        private void Collapse(int doublings)
        {
            StatBucket total = new StatBucket();
            for (int i = 0; i < BucketCount; i++)
            {
                total.Add(this.buckets[i]);
                this.buckets[i].Clear();
            }

            // Width and lowest are already updated by Widen's loop.
            // The single bucket is placed by its Value, which is assumed to be its mean.
            this.buckets[this.BucketIndex(total.Value)] = total;
        }

        /// <summary>
        /// Calculates an approximated percentile of the values.
        /// </summary>
        /// <param name="percent">Given percentile.</param>
        /// <returns>Value of the bucket holding the percentile.</returns>
        internal double CalculatePercentile(double percent)
        {
            if (percent < 0.0 || percent > 1.0)
            {
                throw new System.ArgumentException("percent is not within range[0..1]");
            }

            if (this.count == 0)
            {
                return Double.NaN;
            }

            // This is the zero-based rank of the wanted value. For 10 values at 0.5, the rank is
            // ceil(4) = 4, which is the fifth smallest, and a percent of 0 gives rank 0.
            int index = (int)Math.Ceiling(Math.Max(percent * this.count - 1.0, 0.0));

            int count = 0;
            foreach (StatBucket bucket in buckets)
            {
                count += bucket.Count;
                // Because percent is at most 1, the rank is below count, so the cumulative total
                // always passes it before the loop ends.
                if (count > index)
                {
                    return bucket.Value;
                }
            }

            throw new Exception("unreachable");
        }

        private sealed partial class StatBucket
        {
            private double sum;
            private int count;

            public StatBucket()
            {
                sum = 0.0;
                this.Count = 0;
            }

            private StatBucket(double sum, int count)
            {
                this.sum = sum;
                this.Count = count;
            }

            public static StatBucket operator +(StatBucket a, StatBucket b)
            {
                return new StatBucket(a.sum + b.sum, a.Count + b.Count);
            }
        }
    }

}
