using BraneRix.ComponentModel;
using Xunit;

namespace Tests
{
    // AppUtilities.LoadPlugins (021) is not in the build yet (needs IWorkspace, Expression), so its
    // test waits for it; these test the parts of the model that are in.
    public class BraneRixComponentModelTests
    {
        [Fact]
        public void Histogram_rounds_the_bin_count_up_and_drops_samples_outside_its_range()
        {
            var histogram = new Histogram(0, 10, 3);   // bins 0-3, 3-6, 6-9, 9-12

            histogram.Add(new[] { 1.0, 4.0, 4.5, 11.0, -5.0, 12.5 });

            Assert.Equal(4, histogram.Bins.Length);
            Assert.Equal(4, histogram.TotalCount);      // -5 and 12.5 are dropped
            Assert.Equal(new[] { 1, 2, 0, 1 }, System.Array.ConvertAll(histogram.Bins, b => b.Count));
            Assert.Equal(4, histogram.Bins[3].CumulativeCount);
        }

        [Fact]
        public void Histogram_CountAbove_counts_from_the_bin_holding_the_value()
        {
            var histogram = new Histogram(0, 10, 1);
            histogram.Add(new[] { 0.5, 2.5, 2.7, 7.2, 9.9 });

            Assert.Equal(4, histogram.CountAbove(2.0));
            Assert.Equal(2, histogram.CountAbove(7.0));
            Assert.False(histogram.IsEmpty);
        }
    }
}
