using System;
using System.Linq;
using BraneRix.DataEngine;
using Xunit;

namespace Tests
{
    public class DataEngineTests
    {
        [Fact]
        public void Resampler_turns_100_Hz_into_50_Hz()
        {
            // Expected 50 Hz, the device delivers 100 Hz: every second sample comes out, through the
            // anti-aliasing filter; a slow 1 Hz sine keeps its shape, delayed by the filter.
            var resampler = new Resampler(50);
            resampler.UpdateSamplingRate(100);
            double[] input = Enumerable.Range(0, 400).Select(i => Math.Sin(2 * Math.PI * i / 100.0)).ToArray();

            double[] output = resampler.GetResampledSamples(input);

            Assert.Equal(200, output.Length);
            double delay = resampler.Delay.TotalSeconds;
            for (int k = 50; k < 200; k += 7)
                Assert.InRange(output[k] - Math.Sin(2 * Math.PI * (k / 50.0 - delay)), -0.01, 0.01);
        }

        [Fact]
        public void SignalCache_merges_contiguous_data_and_drops_the_oldest()
        {
            var cache = new SignalCache(150);
            cache.InsertData(100, Enumerable.Range(100, 100).Select(i => (double)i).ToArray());
            cache.InsertData(200, Enumerable.Range(200, 100).Select(i => (double)i).ToArray());

            // 200 samples merged, only the newest 150 kept: 150..299.
            Assert.Equal(150, cache.StartIndex);
            Assert.Equal(299, cache.EndIndex);
            Assert.Equal(new double[] { 290, 291, 292, 293, 294, 295, 296, 297, 298, 299 }, cache.GetData(290, 50));
            Assert.Empty(cache.GetData(120, 5));
        }
    }
}
