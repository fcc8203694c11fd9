using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using BraneRix.TXReportingSheets;
using BraneRix.TXReportingSheets.Charts;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using TXTextControl;
using Xunit;

namespace Tests
{
    /// <summary>154's report editor charts drawn through 083's drawing when a template is generated, over ReportPartsTests' made night.</summary>
    public class ReportChartsTests
    {
        [Fact]
        public void A_templates_position_chart_is_generated_into_a_picture_of_the_supine_hour_and_the_left_hour()
        {
            var night = ReportPartsTests.MadeNight();
            var types = new Lorvitor.DataManagementFW.EventTypes.EventTypes(new Dictionary<string, IEventType>());
            var events = Answering<IEventManager>.Make(new Dictionary<string, object> { ["get_Types"] = types });
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_Events"] = events }),
                ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics, ["get_Periods"] = night.Periods,
            });
            byte[] template, report;
            using (var tx = new ServerTextControl())
            {
                tx.Create();
                tx.Charts.Add(new TXTextControl.DataVisualization.ChartFrame(null) { Size = new Size(8000, 2000),
                    Name = "Charting;PositionChart;{\"ShowXAxis\":false,\"ShowYAxis\":false,\"DrawBorder\":false,\"HighlightSupine\":false,\"ShowTimeAxisGrid\":false}" });
                tx.Save(out template, BinaryStreamType.InternalUnicodeFormat);
            }
            report = WordReportEditorControl.GenerateReport(template, workspace, new TXCharts(), new System.Threading.CancellationTokenSource());
            using (var tx = new ServerTextControl())
            {
                tx.Create();
                tx.Load(report, BinaryStreamType.InternalUnicodeFormat, null);
                Assert.Empty(tx.Charts);
                using (var bmp = new Bitmap(new MemoryStream(tx.Images.Single().Data)))
                {
                    // rows top to bottom: upright, supine, left, right, prone; the first hour (left half) supine, the second left
                    int Line(int x) { for (int y = 0; y < bmp.Height; y++) if (bmp.GetPixel(x, y).A > 0 && bmp.GetPixel(x, y).GetBrightness() < 0.5f) return y; return -1; }
                    int quarter = bmp.Width / 4, fifth = bmp.Height / 5;
                    Assert.InRange(Line(quarter), fifth, 2 * fifth);
                    Assert.InRange(Line(3 * quarter), 2 * fifth, 3 * fifth);
                }
            }
        }
    }
}
