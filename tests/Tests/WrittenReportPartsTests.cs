using System.Linq;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    /// <summary>The report parts written from their plugins (059, 073), run over ReportPartsTests' made night.</summary>
    [Collection("PluginLoader")]
    public class WrittenReportPartsTests
    {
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
        public void Respiratory_arousal_and_heart_rate_parts_count_and_index_the_made_nights_events()
        {
            var night = ReportPartsTests.MadeNight();
            var apneas = Generate(new BraneRix.PSGReportParts.ApneaStatisticsReportPartPlugin(), night);
            Assert.Equal("10", Field(apneas, "_countAH"));
            Assert.Equal("5.0", Field(apneas, "_indexA"));        // 10 apneas in 2 hours
            Assert.Equal("10", Field(apneas, "_countOA"));
            Assert.Equal("0", Field(apneas, "_countCA"));
            Assert.Equal("20.0", Field(apneas, "_longestA"));

            var arousals = Generate(new BraneRix.PSGReportParts.ArousalSummaryPartPlugin(), night);
            Assert.Equal("6", Field(arousals, "_countAll"));
            Assert.Equal("3.0", Field(arousals, "_indexSpontaneous"));
            Assert.Equal("0", Field(arousals, "_countRespiratory"));

            var heart = Generate(new BraneRix.PSGReportParts.HeartRateReportPartPlugin(), night);
            Assert.Equal("2", Field(heart, "_countBrady"));
            Assert.Equal("1.0", Field(heart, "_indexBrady"));
            Assert.Equal("-", Field(heart, "_hrAverage"));          // the night has no heart rate or pulse signal
        }

        [Fact]
        public void Large_animal_overview_gives_each_states_episodes_and_latency()
        {
            var overview = Generate(new BraneRix.LargeAnimals.Reports.LargeAnimalSleepOverviewReportPartPlugin(), ReportPartsTests.MadeNight());
            Assert.Equal("1", Field(overview, "_episodesN2"));     // 240 epochs of N2 merge into one episode
            Assert.Equal("120.0", Field(overview, "_longestN2"));
            Assert.Equal("0", Field(overview, "_latencyN2"));
            Assert.Equal("0", Field(overview, "_episodesREM"));
            Assert.Equal("-", Field(overview, "_latencyREM"));
        }
    }
}
