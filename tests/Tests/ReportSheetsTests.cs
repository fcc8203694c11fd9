using System;
using System.Linq;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    /// <summary>The report parts of 040 and 042 (and 071), run over ReportPartsTests' made night (10 apneas in 2 hours).</summary>
    [Collection("PluginLoader")]
    public class ReportSheetsTests
    {
        private static readonly DateTime T0 = new DateTime(2020, 1, 1, 23, 0, 0);

        /// <summary>Creates the part through its plugin and runs it as the report sheet does for a recording.</summary>
        private static ActiveReport Generate(ReportPartPlugin plugin, IWorkspace workspace)
        {
            IReportPart part = plugin.CreateReportPart(workspace);
            if (part is IReportPeriodsProvider provider)
                provider.StatsInPeriod = (StatsInPeriod)workspace.Statistics.Active;
            part.Context = new ReportContext(workspace, RecordingPeriod.Recording(workspace.Recording), new PropertyBag());
            var report = (ActiveReport)part;
            report.Run();
            return report;
        }

        private static string Field(ActiveReport report, string name) =>
            report.Sections.SelectMany(s => s.Controls).OfType<TextBox>().Single(c => c.Name == name).Text;

        [Fact]
        public void Pediatric_part_gives_apnea_and_desaturation_counts_and_indices()
        {
            var report = Generate(new BraneRix.PSGPediatrics.PediatricReportPartPlugin(), ReportPartsTests.MadeNight());

            Assert.Equal("10", Field(report, "_countApnea"));
            Assert.Equal("10", Field(report, "_countOA"));
            Assert.Equal("0", Field(report, "_countCA"));
            Assert.Equal("5.0", Field(report, "_indexApnea"));
            Assert.Equal("10", Field(report, "_countDesat"));
            Assert.Equal("10", Field(report, "_countdesat92"));    // each drop dips to 84 %, below 92 %
            Assert.Equal("5.0", Field(report, "_indexDesat92"));
            Assert.Equal("84", Field(report, "_lowestSpO2All"));
        }

        [Fact]
        public void PTT_part_counts_drops_and_those_near_apneas()
        {
            // 6 PTT drops: 4 just after the first four apneas (inside their 10 s margin), 2 far from any event
            var night = ReportPartsTests.MadeNight(scoring =>
            {
                foreach (int at in new[] { 62, 782, 1502, 2222, 3300, 6900 })
                    scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(5)), FullTypes.PTT.PTTDrop));
            });
            var report = Generate(new BraneRix.PSGPTT.PTTReportPartPlugin(), night);

            Assert.Equal("6", Field(report, "pttDropsCount"));
            Assert.Equal("3.0", Field(report, "pttDropsIndex"));
            Assert.Equal("4", Field(report, "pttDropsApneaCount"));
        }
    }
}
