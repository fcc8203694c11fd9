using System;
using System.Linq;
using BraneRix.TrendViews;
using Lorvitor.ChartingLib.Settings;
using Xunit;

namespace Tests
{
    public class TrendViewsTests
    {
        [Fact]
        public void GetDays_SplitsARangeIntoNoonToNoonDays()
        {
            // A night from 22:00 to 07:00 next morning lies in one noon-to-noon day; a range
            // running past noon touches a second one, which Periods joins to the first.
            var from = new DateTime(2020, 3, 1, 22, 0, 0);
            var night = LorvitorUtilities.GetDays(from, new DateTime(2020, 3, 2, 7, 0, 0));
            Assert.Equal(1, night.Count);
            Assert.Equal(new DateTime(2020, 3, 1, 12, 0, 0), night[0].From);
            Assert.Equal(new DateTime(2020, 3, 2, 12, 0, 0), night[0].To);

            var longer = LorvitorUtilities.GetDays(from, new DateTime(2020, 3, 2, 15, 0, 0));
            Assert.Equal(1, longer.Count);
            Assert.Equal(new DateTime(2020, 3, 3, 12, 0, 0), longer[0].To);
        }

        [Fact]
        public void HexString_RoundTripsASixByteAddressOnly()
        {
            var mac = new byte[] { 0x00, 0x1A, 0x2B, 0xC3, 0xD4, 0xFF };
            Assert.Equal("001A2BC3D4FF", LorvitorUtilities.GetHexString(mac));
            Assert.Equal(mac, LorvitorUtilities.GetByteArray("001A2BC3D4FF"));
            Assert.Equal(string.Empty, LorvitorUtilities.GetHexString(new byte[] { 1, 2 }));
        }

        [Fact]
        public void ChartSettings_AreReadFromTheThirdPartOfARecord()
        {
            var deserializer = typeof(PositionChartData).Assembly.GetType("SettingsDeserializer", true);
            var method = deserializer.GetMethod("Deserialize", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .MakeGenericMethod(typeof(PositionChartData));

            var data = (PositionChartData)method.Invoke(null, new object[] { "Position;1;{\"MarkerGroup\":\"Body\",\"ShowXAxis\":true}" });
            Assert.Equal("Body", data.MarkerGroup);
            Assert.True(data.ShowXAxis);
            Assert.Null(method.Invoke(null, new object[] { "Position;1" }));
        }
    }
}
