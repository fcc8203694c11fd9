namespace BraneRix.ComponentModel
{
    // The rest of the partial StatBucket that Histogram's percentile code uses: a running sum and
    // count of the values that fell into one bucket; its Value is their mean.
    partial class Histogram
    {
        private sealed partial class StatBucket
        {
            public int Count { get; private set; }

            public double Value
            {
                get { return Count == 0 ? 0.0 : sum / Count; }
            }

            public void AddValue(double value)
            {
                sum += value;
                Count++;
            }

            public void Add(StatBucket other)
            {
                sum += other.sum;
                Count += other.Count;
            }

            public void Clear()
            {
                sum = 0.0;
                Count = 0;
            }
        }
    }
}
