using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Statistics of the values sampled during a reporting interval.
    /// </summary>
    internal sealed class Epoch : IEpoch
    {
        /// <summary>
        /// Carried for the caller only; no statistic in this class reads it.
        /// </summary>
        private Period period;          // Reporting interval.
        private int count;              // Number of samples in this epoch.
        private double sum;             // Sum of the samples in seconds.
        private double max;             // Longest time in seconds.
        private double min;             // Minimum time in seconds.

        /// <summary>
        /// Epoch contructor.
        /// </summary>
        public Epoch() : this(0, 0.0, Double.MaxValue, Double.MinValue)
        {
        }

        /// <summary>
        /// Epoch contructor with default values.
        /// </summary>
        public Epoch(int count, double sum, double min, double max)
        {
            // Min starts at Double.MaxValue and Max at Double.MinValue so the first AddValue
            // replaces both. Until then PeakToPeak is hugely negative.
            this.Count = count;
            this.Sum = sum;
            this.max = max;
            // The constructor takes min before max, so callers passing positional arguments must
            // follow that order.
            this.min = min;
        }

        /// <summary>
        /// Adds a value to the epoch.
        /// </summary>
        /// <param name="value">Value to be added.</param>
        public void AddValue(double value)
        {
            // Count is an int and overflows after int.MaxValue samples.
            this.Count = this.Count + 1;
            this.Sum = this.Sum + value;
            // These are separate ifs, not else-if, so the first sample can set both Max and Min.
            if (value > this.Max)
            {
                this.Max = value;
            }
            if (value < this.Min)
            {
                this.Min = value;
            }
        }

        /// <summary>
        /// Reporting interval.
        /// </summary>
        public Period Period
        {
            get { return this.period; }
            set { this.period = value; }
        }

        /// <summary>
        /// Number of samples in this epoch.
        /// </summary>
        public int Count
        {
            get { return this.count; }
            internal set { this.count = value; }
        }

        /// <summary>
        /// Sum of the samples in seconds.
        /// </summary>
        public double Sum
        {
            get { return this.sum; }
            internal set { this.sum = value; }
        }

        /// <summary>
        /// Longest time in seconds.
        /// </summary>
        public double Max
        {
            get { return this.max; }
            internal set { this.max = value; }
        }

        /// <summary>
        /// Minimum time in seconds.
        /// </summary>
        public double Min
        {
            get { return this.min; }
            internal set { this.min = value; }
        }

        /// <summary>
        /// Amount value varies (max-min) in seconds.
        /// </summary>
        public double PeakToPeak
        {
            get { return this.Max - this.Min; }
        }

        /// <summary>
        /// Average value in seconds.
        /// </summary>
        public double Average
        {
            // With no samples this is 0.0 / 0, which gives NaN rather than throwing.
            get { return this.Sum / this.Count; }
        }
    }
}
