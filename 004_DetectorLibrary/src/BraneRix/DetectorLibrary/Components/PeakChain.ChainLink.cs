namespace BraneRix.DetectorLibrary.Components
{
    public partial class PeakChain
    {
        // The rest of ChainLink that PeakChain calls: a link is a run of same-sign samples
        // (its SamplesInRange) plus the sum of the weights given with them.
        private sealed partial class ChainLink
        {
            public SamplesInRange GetRange()
            {
                return range;
            }

            public double GetWeight()
            {
                return weight;
            }

            public void Add(double value, double sampleWeight)
            {
                range.Add(value);
                weight += sampleWeight;
            }
        }
    }
}
