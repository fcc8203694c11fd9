using System.Collections.Generic;
using System.Drawing;
using BraneRix.TXReportingSheets.Charts;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    /// <summary>154's report editor charts (found in its registry by a frame's definition) drawn through 083's drawing, over ReportPartsTests' made night.</summary>
    public class ReportChartsTests
    {
        [Fact]
        public void Position_chart_draws_the_supine_hour_and_the_left_hour_in_their_rows()
        {
            var night = ReportPartsTests.MadeNight();
            var types = new Lorvitor.DataManagementFW.EventTypes.EventTypes(new Dictionary<string, IEventType>());
            var events = Answering<IEventManager>.Make(new Dictionary<string, object> { ["get_Types"] = types });
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_Events"] = events }),
                ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics, ["get_Periods"] = night.Periods,
            });
            const string definition = "Charting;PositionChart;{\"ShowXAxis\":false,\"ShowYAxis\":false,\"DrawBorder\":false,\"HighlightSupine\":false,\"ShowTimeAxisGrid\":false}";
            using (var bmp = new Bitmap(400, 100))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                new TXCharts().FindChart(definition).DrawContents(g, bmp.Size, definition, workspace);
                // rows top to bottom: upright, supine, left, right, prone; the first hour (x < 200) supine, the second left
                int Line(int x) { for (int y = 0; y < bmp.Height; y++) if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) return y; return -1; }
                Assert.InRange(Line(100), 1 * bmp.Height / 5, 2 * bmp.Height / 5);
                Assert.InRange(Line(300), 2 * bmp.Height / 5 - 10, 3 * bmp.Height / 5);
                Assert.True(Line(100) < Line(300));
            }
        }
    }
}
