/*
 * Builds workspaces, runs report parts on them the way a report sheet does, and checks the text of
 * named controls or the rows of the part's data table. Most tests use ReportPartsTests' made
 * night; the rodent tests use an hour built here. Generate sets the part's period statistics
 * first, then gives it a context over the whole recording, then runs it. The loader test copies
 * the plugin assemblies into a fresh temp folder and clears PluginLoader's static field, so it
 * shares state with the other tests in the "PluginLoader" collection, which xUnit does not run in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.Statistics.Periods;
using Lorvitor.ScoringEngine;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    /// <summary>The pediatric and PTT report parts (and the TordeRex ones), run over ReportPartsTests' made night (10 apneas in 2 hours).</summary>
    [Collection("PluginLoader")]
    public class ReportSheetsTests
    {
        /// <summary>
        /// Start of the made rodent hour; the PTT drops and the technician note are also placed at
        /// offsets from it.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2020, 1, 1, 23, 0, 0);

        /// <summary>Creates the part through its plugin and runs it as the report sheet does for a recording.</summary>
        private static ActiveReport Generate(ReportPartPlugin plugin, IWorkspace workspace)
        {
            IReportPart part = plugin.CreateReportPart(workspace);
            // Parts that report over periods get the workspace's active statistics; the cast
            // throws InvalidCastException if Active is not a StatsInPeriod.
            if (part is IReportPeriodsProvider provider)
                provider.StatsInPeriod = (StatsInPeriod)workspace.Statistics.Active;
            // The context covers the whole recording and carries an empty property bag, so the
            // part runs with no saved properties.
            part.Context = new ReportContext(workspace, RecordingPeriod.Recording(workspace.Recording), new PropertyBag());
            // Every part plugin used here must yield an ActiveReport; Run lays out the sections so
            // the controls' texts can be read afterwards.
            var report = (ActiveReport)part;
            report.Run();
            return report;
        }

        /// <summary>
        /// Searches the TextBoxes of every section; Single throws if the name is missing or appears
        /// twice, so a renamed control fails the test rather than passing silently.
        /// </summary>
        private static string Field(ActiveReport report, string name) =>
            report.Sections.SelectMany(s => s.Controls).OfType<TextBox>().Single(c => c.Name == name).Text;

        [Fact]
        public void Pediatric_part_gives_apnea_and_desaturation_counts_and_indices()
        {
            var report = Generate(new BraneRix.PSGPediatrics.PediatricReportPartPlugin(), ReportPartsTests.MadeNight());

            Assert.Equal("10", Field(report, "_countApnea"));
            Assert.Equal("10", Field(report, "_countOA"));
            Assert.Equal("0", Field(report, "_countCA"));
            // The index is count per hour: 10 apneas over 2 hours gives 5.0.
            Assert.Equal("5.0", Field(report, "_indexApnea"));
            Assert.Equal("10", Field(report, "_countDesat"));
            // each drop dips to 84 %, below 92 %
            Assert.Equal("10", Field(report, "_countdesat92"));
            // Same rate as the apneas: 10 desaturations below 92 % over 2 hours gives 5.0.
            Assert.Equal("5.0", Field(report, "_indexDesat92"));
            Assert.Equal("84", Field(report, "_lowestSpO2All"));
        }

        [Fact]
        public void Pediatric_part_leaves_SpO2_dropouts_out_of_the_whole_night_figures()
        {
            // the oximeter reads 0 for 30 s in the second hour, away from every desaturation
            var report = Generate(new BraneRix.PSGPediatrics.PediatricReportPartPlugin(), ReportPartsTests.MadeNight(dropout: s => s >= 5000 && s < 5030));
            // The same night without the dropout, used as the reference for the whole-night
            // figures.
            var clean = Generate(new BraneRix.PSGPediatrics.PediatricReportPartPlugin(), ReportPartsTests.MadeNight());

            // Had the zero readings been counted, the lowest value would be 0 rather than 84, and
            // the average and time-below-85 % figures would differ from the clean night's.
            Assert.Equal("84", Field(report, "_lowestSpO2All"));
            Assert.Equal(Field(clean, "_spO2AverageAll"), Field(report, "_spO2AverageAll"));
            Assert.Equal(Field(clean, "_spO2Time85All"), Field(report, "_spO2Time85All"));
        }

        [Fact]
        public void PTT_part_counts_drops_and_those_near_apneas()
        {
            // 6 PTT drops: 4 just after the first four apneas (inside their 10 s margin), 2 far from any event
            var night = ReportPartsTests.MadeNight(scoring =>
            {
                // Offsets in seconds from T0, each drop lasting 5 s.
                foreach (int at in new[] { 62, 782, 1502, 2222, 3300, 6900 })
                    scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(5)), FullTypes.PTT.PTTDrop));
            });
            var report = Generate(new BraneRix.PSGPTT.PTTReportPartPlugin(), night);

            Assert.Equal("6", Field(report, "pttDropsCount"));
            // 6 drops over 2 hours gives 3.0 an hour.
            Assert.Equal("3.0", Field(report, "pttDropsIndex"));
            // Only the drops within an apnea's margin are counted here: the ones at 3300 s and
            // 6900 s are left out, giving 4.
            Assert.Equal("4", Field(report, "pttDropsApneaCount"));
        }

        /// <summary>A made signal at 1 Hz over the hour, only there to give the recording its span.</summary>
        private sealed class FlatSession : Session
        {
            public FlatSession() : base(T0, 1, false) { }
            public override DateTime StopTime => StartTime.AddHours(1);
            /// <summary>
            /// 3600 samples at 1 Hz span exactly the hour that StopTime reports.
            /// </summary>
            public override long NumberOfSamples => 3600;
            /// <summary>
            /// Returns zeros for the part of the request that overlaps samples 0 to 3599. For
            /// example, index 3590 with length 20 gives Min(3600, 3610) - 3590 = 10 zeros; a
            /// request that misses the range entirely gives Max(0, negative) = 0, an empty array.
            /// </summary>
            public override double[] ReadSamples(long index, long length, ReadOptions options) => new double[Math.Max(0, Math.Min(3600, index + length) - Math.Max(0, index))];
        }

        private sealed class FlatSignal : Signal
        {
            /// <summary>
            /// A single EEG channel at 1 Hz with one session.
            /// </summary>
            public FlatSignal() : base(new ChannelTemplate { Label = "EEG", Type = new SignalType("EEG"), SamplingRate = 1 }) { Sessions.Add(new FlatSession()); }
        }

        /// <summary>
        /// A made rodent hour, scored in 10 s epochs: 36 cycles of wake 20 s, SWS1 40 s, SWS2 20 s, paradoxical sleep 20 s,
        /// so 36 episodes of each and 35 paradoxical-to-wake transitions.
        /// </summary>
        internal static IWorkspace MadeRodentHour()
        {
            var scorings = new Scorings();
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, T0));
            // Ten 10 s epochs make a 100 s cycle: wake 2, SWS1 4, SWS2 2, paradoxical 2.
            var cycle = new[] { FullTypes.Sleep.Wake, FullTypes.Sleep.Wake, FullTypes.Sleep.SWS1, FullTypes.Sleep.SWS1, FullTypes.Sleep.SWS1, FullTypes.Sleep.SWS1,
                FullTypes.Sleep.SWS2, FullTypes.Sleep.SWS2, FullTypes.Sleep.Paradoxical, FullTypes.Sleep.Paradoxical };
            // 360 epochs of 10 s fill 3600 s, giving 36 cycles; e % 10 picks each epoch's stage.
            for (int e = 0; e < 360; e++)
                scoring.Add(new Marker(new Period(T0.AddSeconds(10 * e), TimeSpan.FromSeconds(10)), cycle[e % cycle.Length]));
            var signal = new FlatSignal();
            var recording = new Recording(new RecordingInfo { SubjectInfo = new SubjectInfo { ID = "R-1" } }, new Signals(new ISignal[] { signal }), scorings, null, null);
            // Statistics and periods both cover the same one-hour active period.
            var active = new PeriodInfo(new Period(T0, TimeSpan.FromHours(1)), null);
            var statistics = new StatisticsManager(active);
            statistics.Initialize(recording, location => signal);
            var periods = new PeriodsManager(active);
            // Blocks until the periods are computed, so the parts run against finished periods.
            periods.Initialize(recording, statistics).Wait();
            var events = Answering<IEventManager>.Make(new Dictionary<string, object> { ["get_Types"] = Answering<IEventTypes>.Make(new Dictionary<string, object>()) });
            var application = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_Events"] = events });
            // The workspace proxy answers only the accessors listed here, keyed by names such as
            // get_Recording.
            return Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = application, ["get_IsLoaded"] = true, ["get_Recording"] = recording, ["get_Statistics"] = statistics,
                ["get_Periods"] = periods, ["get_EpochSize"] = TimeSpan.FromSeconds(10),
            });
        }

        [Fact]
        public void Rodent_parts_count_sleep_transitions_and_episodes_of_a_made_hour()
        {
            var hour = MadeRodentHour();
            var transitions = Generate(new BraneRix.TordeRex.RodentSleepTransition2Plugin(), hour);
            // Transition_from_to names the label for the count of changes from one row's stage to
            // a column's stage.
            string Cell(int from, int to) => transitions.Sections.SelectMany(s => s.Controls).OfType<Label>().Single(c => c.Name == $"Transition_{from}_{to}").Text;
            // rows and columns: wake, active wake, paradoxical, SWS1|SWS, SWS2, artifact
            // wake -> SWS1
            Assert.Equal("36", Cell(0, 3));
            // SWS1 -> SWS2
            Assert.Equal("36", Cell(3, 4));
            // SWS2 -> paradoxical
            Assert.Equal("36", Cell(4, 2));
            // paradoxical -> wake, the last cycle ends the hour
            Assert.Equal("35", Cell(2, 0));
            // The cycle never goes straight from wake to paradoxical sleep.
            Assert.Equal("0", Cell(0, 2));

            var episodes = Generate(new BraneRix.TordeRex.RodentSleepEpisodeSummary2Plugin(), hour);
            // The part's data source is a DataSet; the first table holds one row per state.
            var rows = ((DataSet)episodes.DataSource).Tables[0].Rows.Cast<DataRow>().ToArray();
            // rows: active wake, wake, paradoxical, SWS1 (with SWS), SWS2, artifact; columns: state, count, mean, SD, shortest, longest
            Assert.Equal("36", rows[1][1]);
            Assert.Equal("36", rows[3][1]);
            // Each SWS1 episode is 4 epochs of 10 s, so mean 40.0, SD 0, shortest and longest
            // 40.0.
            Assert.Equal(new object[] { "40.0", "0", "40.0", "40.0" }, rows[3].ItemArray.Skip(2).ToArray());
            // Active wake is never scored in the made hour.
            Assert.Equal("0", rows[0][1]);
        }

        // The episode summary's count cell takes its text from the table column its DataField names.
        [Fact]
        public void Rodent_episode_summary_names_its_count_column_as_the_count_cell_binds_it()
        {
            var episodes = Generate(new BraneRix.TordeRex.RodentSleepEpisodeSummary2Plugin(), MadeRodentHour());
            var number = episodes.Sections.SelectMany(s => s.Controls).OfType<TextBox>().Single(c => c.Name == "txtNumber");
            var columns = ((DataSet)episodes.DataSource).Tables[0].Columns.Cast<DataColumn>().Select(c => c.ColumnName);
            // The second column, the count, must carry the name the txtNumber box binds through
            // its DataField.
            Assert.Equal(number.DataField, columns.ElementAt(1));
        }

        [Fact]
        public void The_programs_loader_lists_the_pediatric_PTT_and_rodent_report_parts()
        {
            // A random folder keeps runs from colliding with each other's copied files.
            string plugins = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName(), "Plugins");
            System.IO.Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(BraneRix.PSGPediatrics.PediatricReportPartPlugin), typeof(BraneRix.PSGPTT.PTTReportPartPlugin), typeof(BraneRix.TordeRex.RodentSleepTransition2Plugin) })
            {
                // CodeBase is a file URI; LocalPath turns it into a path that File.Copy accepts.
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                System.IO.File.Copy(dll, System.IO.Path.Combine(plugins, System.IO.Path.GetFileName(dll)));
            }

            // Resets the loader's private static field to null so that this folder is the one that
            // gets read.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // The default culture-aware sort puts "PediatricReportPartPlugin" before
            // "PTTReportPartPlugin"; an ordinal sort would reverse them, because 'T' sorts before
            // 'e'.
            var found = PluginLoader.LoadPlugins(PluginType.ReportPart, plugins).Select(p => p.GetType().Name).OrderBy(n => n);

            // Lists every report-part plugin found in the three copied assemblies, which is more
            // than the three types named above.
            Assert.Equal(new[] { "PediatricReportPartPlugin", "PTTReportPartPlugin", "RodentEpochBreakdown2CombinedPlugin", "RodentEpochBreakdown2Plugin",
                "RodentEpochBreakdownCombinedPlugin", "RodentEpochBreakdownPlugin", "RodentSleepEpisodesPlugin", "RodentSleepEpisodeSummary2Plugin",
                "RodentSleepStatistics2Plugin", "RodentSleepStatisticsPlugin", "RodentSleepTransition2Plugin", "SpikeTrainEpisodesPlugin", "SpikeTrainSummaryPlugin" }, found);
        }

        [Fact]
        public void General_parameters_give_the_technician_notes_and_the_active_period()
        {
            // The note sits 30 minutes after T0.
            var at = T0.AddMinutes(30);
            var night = ReportPartsTests.MadeNight(scoring =>
            {
                var properties = new MarkerProperties();
                properties.Add("notes", "loud snoring");
                // The note's text is carried in its "notes" property.
                scoring.Add(new Marker(new Period(at, TimeSpan.FromSeconds(1)), FullTypes.Technician.Note, null, properties));
            });
            var parameters = new Parameters(Answering<IApplication>.Make(new Dictionary<string, object>()), null);
            // Registers the general parameters into a set whose application proxy answers nothing.
            Lorvitor.DynamicParameters.GeneralParameters.RegisterParameters(parameters);

            string notes = ApplicationParameterTranslator.GetValueAsString(parameters.Get("TechnicianNotes"), night, null, null);
            // The note is rendered as its report-formatted time, " - ", then its text; Trim drops
            // the surrounding whitespace.
            Assert.Equal(BraneRix.ComponentModel.ReportFormat.Time(at) + " - loud snoring", notes.Trim());
            Assert.Equal(night.Periods.Active, ApplicationParameterTranslator.GetValue(parameters.Get("ActivePeriod"), night, null, null));
        }
    }
}
