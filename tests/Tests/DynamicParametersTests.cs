using System.Linq;
using Lorvitor.DynamicParameters.HypoxicBurden;
using Xunit;

namespace Tests
{
    public class DynamicParametersTests
    {
        [Fact]
        public void Hypoxic_burden_search_window_runs_from_the_peak_before_the_nadir_to_the_peak_after_it()
        {
            // An averaged SpO2 curve of 120 samples centred on the event end (60): 96 %, a 97 % peak
            // at 40, down to 86 % at 75, back up to 98 % at 100, then 95 %.
            double[] curve = Enumerable.Range(0, 120).Select(i =>
                i < 40 ? 96.0 :
                i <= 75 ? 97.0 - (i - 40) * 11.0 / 35 :
                i <= 100 ? 86.0 + (i - 75) * 12.0 / 25 :
                95.0).ToArray();

            var window = HypoxicBurdenUtilities.ComputeSearchWindow(curve);

            Assert.Equal(40, window.Item1);
            Assert.Equal(100, window.Item2);
        }
    }
}
