using BraneRix.Licensing;
using Sentinel.SuperPro;
using Xunit;

namespace Tests
{
    public class LicensingTests
    {
        [Fact]
        public void Dongle_scan_without_a_dongle_finds_none_and_reports_it()
        {
            var scanner = new SuperProScanner(SuperProOwner.BraneRix);

            Assert.False(scanner.IsConnected("34d3"));
            var results = scanner.Scan();
            Assert.Single(results);
            Assert.True(results[0].HasErrors);
        }

        [Fact]
        public void Mac_addresses_match_with_wildcards_either_way_round()
        {
            var licensed = new MacAddresses("00-1A-2B-*");
            Assert.True(licensed.Matches(new MacAddresses("AA-BB-CC-00-00-00", "00-1a-2b-3c-4d-5e")));
            Assert.False(licensed.Matches(new MacAddresses("00-1A-2C-3C-4D-5E")));
        }
    }
}
