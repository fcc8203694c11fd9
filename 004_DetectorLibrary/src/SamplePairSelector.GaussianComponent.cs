internal sealed partial class SamplePairSelector
{
    // The rest of GaussianComponent that SamplePairSelector calls: the mean and standard
    // deviation it was made with.
    private sealed partial class GaussianComponent
    {
        public double GetMean()
        {
            return mean;
        }

        public double GetSD()
        {
            return sd;
        }
    }
}
