/*
 * Checks that converting a signal from microvolts to volts rescales its physical minimum and
 * maximum by 1e-6, so the physical range stays the same.
 */
using BraneRix.DataEngine.LorvitorFileFormat;
using Xunit;

namespace Tests
{
    public class LorvitorFileFormatTests
    {
        [Fact]
        public void Signal_info_in_microvolts_moves_to_volts_with_the_same_physical_range()
        {
            var info = new LorvitorSignalInfo(1.0) { Unit = "uV", Scale = 0.5, Offset = 2 };
            var min = info.PhysicalMinimum;
            var max = info.PhysicalMaximum;

            info.UpdateUnit();

            Assert.Equal("V", info.Unit);
            Assert.Equal(min * 1e-6, info.PhysicalMinimum, 12);
            Assert.Equal(max * 1e-6, info.PhysicalMaximum, 12);
        }
    }
}
