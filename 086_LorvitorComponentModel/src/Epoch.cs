/*
 * Accumulates the count, sum, minimum and maximum of values passed to Add for a caller-set Period,
 * and derives peak-to-peak and average from them.
 */
namespace Lorvitor.ComponentModel
{
    class Epoch : IEpoch
    {
        /// <summary>
        /// Min starts at double.MaxValue and Max at double.MinValue, so the first Add replaces
        /// both. With no values, PeakToPeak is negative infinity.
        /// </summary>
        public Epoch()
            : this(0, 0, double.MaxValue, double.MinValue)
        {
        }

        public Epoch(int count, double sum, double min, double max)
        {
            Count = count;
            Sum = sum;
            Max = max;
            Min = min;
        }

        public void Add(double value)
        {
            Count++;
            Sum += value;
            if (value > Max)
                Max = value;
            if (value < Min)
                Min = value;
        }

        #region IEpoch Members 

        public Period Period
        {
            get;
            set;
        }

        public int Count
        {
            get;
            internal set;
        }

        public double Sum
        {
            get;
            internal set;
        }

        public double Max
        {
            get;
            internal set;
        }

        public double Min
        {
            get;
            internal set;
        }

        public double PeakToPeak
        {
            get { return Max - Min; }
        }

        public double Average
        {
            // Values 2, 4 and 9 give Average 5 and PeakToPeak 7. With Count 0 the double division
            // yields NaN instead of throwing.
            get { return Sum / Count; }
        }

        #endregion
    }
}
