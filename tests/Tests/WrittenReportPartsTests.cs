/*
 * Builds report parts through their plugins over workspaces made by ReportPartsTests and
 * ReportSheetsTests, runs each as an ActiveReport and reads label text by control name. Generate
 * is the shared path: it creates the part, hands periods providers the active statistics, sets a
 * context over the whole recording and runs it. Tests that vary settings fill a PropertyBag
 * through the plugin's editor (DataSource, change a control, Apply), then generate again with that
 * bag. TwoScorings builds a stubbed IWorkspace with two saved scoring groups for the comparison
 * parts. Expected texts are traced from the made night's counts in comments beside them.
 */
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
    /// <summary>The report parts written from their plugins, run over ReportPartsTests' made night.</summary>
    [Collection("PluginLoader")]
    public class WrittenReportPartsTests
    {
        /// <summary>
        /// Markers added here are offsets from T0 (23:00), and the TwoScorings stub counts epochs
        /// from it.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2020, 1, 1, 23, 0, 0);

        /// <summary>Creates the part through its plugin and runs it as the report sheet does for a recording.</summary>
        private static ActiveReport Generate(ReportPartPlugin plugin, IWorkspace workspace, PropertyBag properties = null)
        {
            IReportPart part = plugin.CreateReportPart(workspace);
            // Only parts implementing IReportPeriodsProvider get statistics. The cast requires the
            // workspace's active statistics to be a StatsInPeriod.
            if (part is IReportPeriodsProvider provider)
                provider.StatsInPeriod = (StatsInPeriod)workspace.Statistics.Active;
            // The context spans the whole recording. A null bag is replaced by an empty one, so
            // the part uses its defaults.
            part.Context = new ReportContext(workspace, RecordingPeriod.Recording(workspace.Recording), properties ?? new PropertyBag());
            var report = (ActiveReport)part;
            report.Run();
            return report;
        }

        /// <summary>
        /// Searches Label controls across all sections. Single throws when the name is missing or
        /// repeated, so a renamed label fails the test.
        /// </summary>
        private static string Field(ActiveReport report, string name) =>
            report.Sections.SelectMany(s => s.Controls).OfType<Label>().Single(c => c.Name == name).Text;

        [Fact]
        public void Respiratory_arousal_and_heart_rate_parts_count_and_index_the_made_nights_events()
        {
            var night = ReportPartsTests.MadeNight();
            var apneas = Generate(new BraneRix.PSGReportParts.ApneaStatisticsReportPartPlugin(), night);
            Assert.Equal("10", Field(apneas, "_countAH"));
            // 10 apneas in 2 hours
            Assert.Equal("5.0", Field(apneas, "_indexA"));
            Assert.Equal("10", Field(apneas, "_countOA"));
            Assert.Equal("0", Field(apneas, "_countCA"));
            Assert.Equal("20.0", Field(apneas, "_longestA"));

            var arousals = Generate(new BraneRix.PSGReportParts.ArousalSummaryPartPlugin(), night);
            Assert.Equal("6", Field(arousals, "_countAll"));
            // 6 arousals over 2 hours gives 3.0.
            Assert.Equal("3.0", Field(arousals, "_indexSpontaneous"));
            Assert.Equal("0", Field(arousals, "_countRespiratory"));

            var heart = Generate(new BraneRix.PSGReportParts.HeartRateReportPartPlugin(), night);
            Assert.Equal("2", Field(heart, "_countBrady"));
            // 2 bradycardias over 2 hours gives 1.0.
            Assert.Equal("1.0", Field(heart, "_indexBrady"));
            // the night has no heart rate or pulse signal
            Assert.Equal("-", Field(heart, "_hrAverage"));
        }

        [Fact]
        public void Large_animal_overview_gives_each_states_episodes_and_latency()
        {
            var overview = Generate(new BraneRix.LargeAnimals.Reports.LargeAnimalSleepOverviewReportPartPlugin(), ReportPartsTests.MadeNight());
            // 240 epochs of N2 merge into one episode
            Assert.Equal("1", Field(overview, "_episodesN2"));
            // 240 epochs of 30 s make 120 minutes.
            Assert.Equal("120.0", Field(overview, "_longestN2"));
            // The N2 episode starts with the recording, so its latency is 0.
            Assert.Equal("0", Field(overview, "_latencyN2"));
            Assert.Equal("0", Field(overview, "_episodesREM"));
            // "-" for a state that never occurs.
            Assert.Equal("-", Field(overview, "_latencyREM"));
        }

        [Fact]
        public void Position_parts_split_time_and_indices_between_the_supine_and_the_left_hour()
        {
            var night = ReportPartsTests.MadeNight();
            var position = Generate(new BraneRix.PSGReportParts.PositionPartPlugin(), night);
            Assert.Equal("60.0", Field(position, "_timeSupine"));
            // The left hour is half of the 2 hours.
            Assert.Equal("50.0", Field(position, "_percentLeft"));
            Assert.Equal("0", Field(position, "_countProne"));

            var byPosition = Generate(new BraneRix.PSGReportParts.SummaryByPositionReportPartPlugin(), night);
            // 5 apneas in the supine hour
            Assert.Equal("5.0", Field(byPosition, "_ahiSupine"));
            // The 5 desaturations outside the supine hour over that one hour.
            Assert.Equal("5.0", Field(byPosition, "_odiNonSupine"));
            // 6 arousals in 2 hours
            Assert.Equal("3.0", Field(byPosition, "_aiAll"));
        }

        [Fact]
        public void Breathing_and_oximetry_parts_give_times_counts_and_SpO2_bands()
        {
            var night = ReportPartsTests.MadeNight(scoring =>
            {
                // Two 10-minute Cheyne-Stokes periods, at 1200 s and 2400 s, give a count of 2 and
                // 20 minutes in total.
                foreach (int at in new[] { 1200, 2400 })
                    scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromMinutes(10)), FullTypes.Breathing.CheyneStokes));
                // 12 flow-limited breaths, all in the supine hour
                for (int at = 100; at < 3600; at += 300)
                    scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(5)), FullTypes.Breath.Limitation));
                // 20 snores, in the supine hour (none on a flow-limited breath)
                for (int at = 3006; at < 3200; at += 10)
                    scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(2)), FullTypes.Breath.Snore));
                // Integer division makes durations of 4000 / 200 = 20 and 600 / 200 = 3 minutes.
                // They are listed late-first so the sequence part must sort by time.
                foreach (int at in new[] { 4000, 600 })
                    scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromMinutes(at / 200)), FullTypes.Snore.Train));
            });
            var cheyneStokes = Generate(new BraneRix.PSGReportParts.PeriodicBreathingPartPlugin(), night);
            Assert.Equal("2", Field(cheyneStokes, "_countCheyneStokes"));
            Assert.Equal("20.0", Field(cheyneStokes, "_timeCheyneStokes"));
            Assert.Equal("0", Field(cheyneStokes, "_countPeriodic"));
            var sequence = Generate(new BraneRix.PSGReportParts.PeriodicBreathingSequenceReportPartPlugin(), night);
            // Each Cheyne-Stokes period is 10 minutes, 600 s.
            Assert.Equal("600.0", Field(sequence, "_duration_1"));

            var snoring = Generate(new BraneRix.PSGReportParts.SnoringAudioReportPartPlugin(), night);
            Assert.Equal("20", Field(snoring, "_snoresAll"));
            // 20 snores in the 1-hour supine window.
            Assert.Equal("20.0", Field(snoring, "_snoreIndexSupine"));
            // trains of 3 and 20 minutes
            Assert.Equal("23.0", Field(snoring, "_trainTimeAll"));
            // The 3-minute train starts at 600 s, before the one at 4000 s.
            var trains = Generate(new BraneRix.PSGReportParts.SnoreTrainSequenceReportPartPlugin(), night);
            // in time order: the 3-minute train first
            Assert.Equal("180.0", Field(trains, "_duration_0"));

            var flow = Generate(new BraneRix.PSGReportParts.FlowLimitationReportPartPlugin(), night);
            Assert.Equal("12", Field(flow, "_countAll"));
            Assert.Equal("6.0", Field(flow, "_indexAll"));
            Assert.Equal("12.0", Field(flow, "_indexSupine"));

            var histogram = Generate(new BraneRix.PSGReportParts.ApneaScreen.OximetryHistogramReportPartPlugin(), night);
            // 10 drops of 20 s at 84 %
            Assert.Equal("3.3", Field(histogram, "_time80"));
            // The other 120 − 3.3 = 116.7 minutes fall in this band.
            Assert.Equal("116.7", Field(histogram, "_time95"));
            Assert.Equal("0", Field(histogram, "_time90"));

            // no EtCO2 signal
            Assert.Equal("-", Field(Generate(new BraneRix.PSGReportParts.EtCO2ReportPartPlugin(), night), "_averageAll"));
        }

        [Fact]
        public void Patient_information_part_puts_the_last_name_first_when_its_editor_says_so()
        {
            var plugin = new BraneRix.PSGReportParts.PatientInformationReportPartPlugin();
            var night = ReportPartsTests.MadeNight();
            // By default the first name comes first.
            Assert.Equal("Ada Lovelace", Field(Generate(plugin, night), "_name"));

            var properties = new PropertyBag();
            using (var editor = plugin.CreateEditor())
            {
                ((ITaskControl)editor).DataSource = properties;
                // The editor holds one checkbox. Apply writes its state into the bag read by the
                // next Generate.
                editor.Controls.OfType<System.Windows.Forms.CheckBox>().Single().Checked = true;
                ((ITaskControl)editor).Apply();
            }
            var report = Generate(plugin, night, properties);
            Assert.Equal("Lovelace, Ada", Field(report, "_name"));
            // The subject id is shown either way.
            Assert.Equal("S-1", Field(report, "_id"));
        }

        [Fact]
        public void Rodent_epoch_breakdown_counts_state_episodes_at_least_its_editors_minimum_long()
        {
            var hour = ReportSheetsTests.MadeRodentHour();
            var plugin = new BraneRix.TordeRex.RodentEpochBreakdown2Plugin();
            var report = Generate(plugin, hour);
            // states: active wake, wake, paradoxical, SWS1 (with SWS), SWS2, artifact; one analysis period
            // 36 SWS1 episodes of 40 s
            Assert.Equal("24.0", Field(report, "_minutes_0_3"));
            Assert.Equal("40.0", Field(report, "_percent_0_3"));
            Assert.Equal("36", Field(report, "_episodes_0_3"));
            Assert.Equal("36", Field(report, "_episodes_0_1"));

            var properties = new PropertyBag();
            using (var editor = plugin.CreateEditor())
            {
                ((ITaskControl)editor).DataSource = properties;
                // The minimum episode length is set to 30 s through the editor.
                editor.Controls.Find("txtMinimumEpoch", true).Single().Text = "30";
                ((ITaskControl)editor).Apply();
            }
            // The combined part reads the bag filled by the Breakdown2 editor.
            report = Generate(new BraneRix.TordeRex.RodentEpochBreakdownCombinedPlugin(), hour, properties);
            // 40 s episodes stay
            Assert.Equal("36", Field(report, "_episodes_0_3"));
            // 20 s wake episodes are shorter
            Assert.Equal("0", Field(report, "_episodes_0_1"));
            Assert.Equal("24.0", Field(report, "_minutes_0_3"));
        }

        [Fact]
        public void CPAP_parts_split_the_night_by_pressure_rounded_to_the_editors_resolution()
        {
            // 8 cmH2O the first hour, 12 the second
            var night = ReportPartsTests.MadeNight();
            var sequence = Generate(new BraneRix.PSGReportParts.CPAPSequenceReportPartPlugin(), night);
            Assert.Equal("8.0", Field(sequence, "_pressure_0"));
            Assert.Equal("12.0", Field(sequence, "_pressure_1"));
            // The second pressure holds for the second hour.
            Assert.Equal("60.0", Field(sequence, "_time_1"));
            // 5 apneas in the second hour
            Assert.Equal("5.0", Field(sequence, "_ahi_1"));

            var plugin = new BraneRix.PSGReportParts.CPAPSummaryReportPart2Plugin();
            var properties = new PropertyBag();
            using (var editor = plugin.CreateEditor())
            {
                ((ITaskControl)editor).DataSource = properties;
                // A resolution of 5 rounds pressures to the nearest multiple of 5.
                editor.Controls.Find("_minimumResolutionTextBox", true).Single().Text = "5";
                ((ITaskControl)editor).Apply();
            }
            var summary = Generate(plugin, night, properties);
            // 8 and 12 both round to 10
            Assert.Equal("10.0", Field(summary, "_pressure_0"));
            // Both hours merge into the single 10.0 row: 120 minutes.
            Assert.Equal("120.0", Field(summary, "_time_0"));
            // 10 desaturations over 120 minutes gives 5.0.
            Assert.Equal("5.0", Field(summary, "_odi_0"));
            // Only one pressure row remains after rounding.
            Assert.Equal(1, summary.Sections.SelectMany(c => c.Controls).Count(c => c.Name.StartsWith("_pressure")));
        }

        [Fact]
        public void Sleep_overview_graph_and_respiration_parts_give_sleep_times_and_indices_by_state()
        {
            // two hours of N2
            var night = ReportPartsTests.MadeNight();
            var overview = Generate(new BraneRix.PSGReportParts.SleepOverviewReportPartPlugin(), night);
            Assert.Equal("120.0", Field(overview, "_tst"));
            Assert.Equal("0", Field(overview, "_sleepLatency"));
            // Sleep fills the whole recording, so efficiency is 100 %.
            Assert.Equal("100.0", Field(overview, "_efficiency"));
            Assert.Equal("0", Field(overview, "_awakenings"));

            var respiration = Generate(new BraneRix.PSGReportParts.RespirationPartPlugin(), night);
            Assert.Equal("10", Field(respiration, "_countNREM"));
            // 10 events over 2 hours of sleep gives 5.0.
            Assert.Equal("5.0", Field(respiration, "_indexSleep"));
            // no REM sleep
            Assert.Equal("-", Field(respiration, "_indexREM"));

            var graph = Generate(new BraneRix.PSGReportParts.SleepStatisticsGraphPlugin(), night);
            // The chart's first series has five points; one state takes all 100 % and the others
            // are 0.
            Assert.Equal(new double[] { 0, 0, 0, 100, 0 }, graph.Sections.SelectMany(c => c.Controls).OfType<ChartControl>().Single().Series[0].Points.Select(p => p.YValues[0]));

            var screen = Generate(new BraneRix.PSGReportParts.ApneaScreen.CPAPReportPartPlugin(), night);
            Assert.Equal("12.0", Field(screen, "_pressure_1"));
        }

        [Fact]
        public void Rodent_statistics_episodes_and_spike_train_parts_read_their_markers()
        {
            var hour = ReportSheetsTests.MadeRodentHour();
            var statistics = Generate(new BraneRix.TordeRex.RodentSleepStatisticsPlugin(), hour);
            // SWS1: 36 x 4 epochs of 10 s
            Assert.Equal("144", Field(statistics, "_epochs_3"));
            Assert.Equal("40.0", Field(statistics, "_percent_3"));
            var episodes = Generate(new BraneRix.TordeRex.RodentSleepEpisodesPlugin(), hour);
            // wake 20 s, then SWS1 40 s
            Assert.Equal("40.0", Field(episodes, "_duration_1"));
            // The episode table is expected to hold 144 rows whose controls start with "_from_".
            Assert.Equal(144, episodes.Sections.SelectMany(c => c.Controls).Count(c => c.Name.StartsWith("_from_")));

            var night = ReportPartsTests.MadeNight(scoring =>
            {
                // on the EEG channel, as the rodent EEG detector scores them
                foreach (int at in new[] { 100, 3000 })
                    scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(10)), FullTypes.Spikes.Train, new SignalType("EEG")));
                // apart from the trains (overlapping, the statistics cut the train)
                for (int at = 1001; at < 1006; at++)
                    scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromMilliseconds(100)), FullTypes.Spikes.Spike, new SignalType("EEG")));
            });
            var summary = Generate(new BraneRix.TordeRex.SpikeTrainSummaryPlugin(), night);
            Assert.Equal("2", Field(summary, "_trains"));
            Assert.Equal("1.0", Field(summary, "_trainIndex"));
            Assert.Equal("5", Field(summary, "_spikes"));
            var trains = Generate(new BraneRix.TordeRex.SpikeTrainEpisodesPlugin(), night);
            Assert.Equal("10.0", Field(trains, "_duration_1"));
            // The second train, at 3000 s, holds none of the spikes.
            Assert.Equal("0", Field(trains, "_spikes_1"));
        }

        [Fact]
        public void Comparison_header_names_the_scorings_the_viewer_keeps_in_the_workspace()
        {
            var night = ReportPartsTests.MadeNight();
            // Every GetStringValue call answers "tech", whatever key is asked.
            var chosen = Answering<IWorkspaceProperties>.Make(new System.Collections.Generic.Dictionary<string, object> { ["GetStringValue"] = "tech" });
            // A stub workspace exposes only the night's recording, statistics and properties,
            // keyed by member name.
            var workspace = Answering<IWorkspace>.Make(new System.Collections.Generic.Dictionary<string, object>
                { ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics, ["get_Properties"] = chosen });
            var plugin = new BraneRix.PSGReportParts.ComparisonHeaderReportPartPlugin();
            var header = Generate(plugin, workspace);
            Assert.True(plugin.ComparisonPart);
            Assert.Equal("Ada Lovelace (S-1)", Field(header, "_subject"));
            Assert.EndsWith(": tech", Field(header, "_referenceScoring"));
        }

        [Fact]
        public void Pulse_oximetry_part_counts_drops_below_its_editors_thresholds()
        {
            // 10 drops of 20 s to 84 %, 5 in the supine hour
            var night = ReportPartsTests.MadeNight();
            var plugin = new BraneRix.PSGReportParts.PulseOximetryPartPlugin();
            var report = Generate(plugin, night);
            Assert.Equal("10", Field(report, "_desatCount"));
            // 10 drops over 2 hours gives 5.0 an hour; 5 of them fall in the supine hour.
            Assert.Equal("5.0", Field(report, "_odiTextBox"));
            Assert.Equal("5", Field(report, "_desatCountSupine"));
            // Consistent with 95 % outside the drops: (95 × 7000 + 84 × 200) / 7200 ≈ 94.7.
            Assert.Equal("94.7", Field(report, "_averageSpO2TextBox"));
            // baseline: away from the drops
            Assert.Equal("95.0", Field(report, "textBox1"));
            // 200 s of 2 hours
            Assert.Equal("2.8", Field(report, "_spO2Below90All"));
            // 95 − 84 = 11 points per drop.
            Assert.Equal("11.0", Field(report, "_averageDesatDropAll"));
            // 84 % is below the default 85
            Assert.Equal("5.0", Field(report, "_desat85TextBox"));
            var properties = new PropertyBag();
            using (var editor = plugin.CreateEditor())
            {
                ((ITaskControl)editor).DataSource = properties;
                // Sets the second desaturation threshold to 80 through the editor.
                editor.Controls.Find("Desat.Threshold2", true).Single().Text = "80";
                ((ITaskControl)editor).Apply();
            }
            report = Generate(plugin, night, properties);
            // but not below 80
            Assert.Equal("0.0", Field(report, "_desat85TextBox"));
            // The 90 band still counts the 10 drops: 5.0 an hour.
            Assert.Equal("5.0", Field(report, "_desat90TextBox"));
        }

        [Fact]
        public void One_page_summary_gives_indices_by_position_oximetry_and_quality_with_its_editors_thresholds()
        {
            var night = ReportPartsTests.MadeNight();
            var plugin = new BraneRix.PSGReportParts.ApneaScreen.OnePageSummaryReportPartPlugin();
            var report = Generate(plugin, night);
            // 10 apneas and hypopneas over 2 hours.
            Assert.Equal("5.0", Field(report, "_indexAH"));
            Assert.Equal("5", Field(report, "_countAHSupine"));
            // 200 s of 2 hours
            Assert.Equal("2.8", Field(report, "_totalDurationAHPercentage"));
            Assert.Equal("95.0", Field(report, "_oximetryBasalO2"));
            // All 10 drops reach 84 %, below the default 85.
            Assert.Equal("10", Field(report, "_oximetryEventsLT85"));
            Assert.Equal("2", Field(report, "_totalEventsPulse"));
            // no artifacts
            Assert.Equal("QualityExcellent", Field(report, "_qualityOximeterLabel"));

            var properties = new PropertyBag();
            using (var editor = plugin.CreateEditor())
            {
                ((ITaskControl)editor).DataSource = properties;
                editor.Controls.Find("Desat.Threshold2", true).Single().Text = "80";
                ((ITaskControl)editor).Apply();
            }
            // With the threshold at 80, no drop to 84 % counts.
            Assert.Equal("0", Field(Generate(plugin, night, properties), "_oximetryEventsLT85"));
        }

        /// <summary>The made night scored twice, saved as the groups "tech" and "ref" (the reference lacks the 2 apneas of the
        /// last half hour), and a workspace whose properties name them as the comparison parts read them.</summary>
        private static IWorkspace TwoScorings()
        {
            var night = ReportPartsTests.MadeNight();
            var scorings = (Lorvitor.ScoringEngine.Scorings)night.Recording.Scorings;
            // The reference scoring's key, at T0.
            var key = new ScoringKey("ref", "manual", ScoringType.Manual, T0);
            var reference = (IAddMarkers)scorings.New(key);
            // Copies every marker from the active scoring except obstructive apneas that start
            // after 1.5 h.
            foreach (var marker in scorings.Active.Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers())
                if (!(marker.Key.Type.Equals(FullTypes.Apnea.Obstructive) && marker.Period.From > T0.AddHours(1.5)))
                    reference.Add(marker);
            // Group "tech" holds a new key named "tech".
            scorings.Groups.New("tech").Add(new ScoringKey("tech", "manual", ScoringType.Manual, T0));
            // saved as groups, as the scoring dialog does
            scorings.Groups.New("ref").Add(key);
            // The writer stub answers Add with true.
            scorings.Save(Answering<IScoringWriter>.Make(new System.Collections.Generic.Dictionary<string, object> { ["Add"] = true }));
            // Maps the property names the comparison parts ask for to the group names.
            var names = new System.Collections.Generic.Dictionary<string, object> { ["SubjectScoring"] = "tech", ["ReferenceScoring"] = "ref" };
            // Epoch conversion uses 30-second epochs from T0. For example, 6520 s gives (int)(6520
            // / 30) = 217, and epoch 217 gives T0 plus 6510 s.
            return Answering<IWorkspace>.Make(new System.Collections.Generic.Dictionary<string, object>
            {
                ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics, ["get_Periods"] = night.Periods, ["get_EpochSize"] = TimeSpan.FromSeconds(30), ["get_DeviceStatus"] = DeviceStatus.None,
                ["get_Properties"] = Answering<IWorkspaceProperties>.Make(new System.Collections.Generic.Dictionary<string, object> { ["GetStringValue"] = (Func<object[], object>)(a => names[(string)a[0]]) }),
                ["DateToEpoch"] = (Func<object[], object>)(a => (int)(((DateTime)a[0] - T0).TotalSeconds / 30)),
                ["EpochToDate"] = (Func<object[], object>)(a => T0.AddSeconds(30 * (int)a[0])),
            });
        }

        [Fact]
        public void Epoch_comparison_counts_the_epochs_whose_markers_differ_between_two_scorings()
        {
            var workspace = TwoScorings();
            var report = Generate(new BraneRix.PSGReportParts.EpochComparisonReportPartPlugin(), workspace);
            // 2 hours of 30-second epochs gives 240.
            Assert.Equal("240", Field(report, "_epochTotal"));
            // The 2 dropped apneas are the only respiratory differences.
            Assert.Equal("2", Field(report, "_incorrectRespiratory"));
            Assert.Equal("0", Field(report, "_incorrectDesaturations"));
            // 238 of 240 epochs agree
            Assert.StartsWith("99.2", Field(report, "_totalPercentCorrect"));
            var rows = report.Sections.SelectMany(x => x.Controls).OfType<SubReport>().Single().Report;
            // the apnea at 6520 s
            Assert.Equal("217", Field(rows, "Epoch_1"));
            Assert.Equal("OA", Field(rows, "Subj.Resp_1"));
            Assert.Equal("-", Field(rows, "Ref.Resp_1"));
        }

        [Fact]
        public void Marker_comparison_gives_each_counts_difference_and_marks_those_over_its_editors_threshold()
        {
            var workspace = TwoScorings();
            var plugin = new BraneRix.PSGReportParts.MarkerComparisonReportPartPlugin();
            // Each call generates the part again with the given bag and returns its one
            // sub-report.
            Func<PropertyBag, ActiveReport> rows = p => SubReportOf(Generate(plugin, workspace, p));
            var table = rows(null);
            Assert.Equal("Report_AplusH Count, Total", Field(table, "Description_2"));
            Assert.Equal("10", Field(table, "Subj_2"));
            Assert.Equal("8", Field(table, "Ref_2"));
            // (8 - 10) / 8
            Assert.Equal("-25.0", Field(table, "PDiff_2"));
            // over the default 20 %
            Assert.Equal(System.Drawing.Color.Red, Cell(table, "PDiff_2").ForeColor);
            // arousals agree
            Assert.Equal("0.0", Field(table, "PDiff_8"));

            var properties = new PropertyBag();
            using (var editor = plugin.CreateEditor())
            {
                ((ITaskControl)editor).DataSource = properties;
                // Raises the warning threshold to 30 and turns on details.
                editor.Controls.Find("_warningThresholdTextBox", true).Single().Text = "30";
                ((System.Windows.Forms.CheckBox)editor.Controls.Find("_showDetailsCheckBox", true).Single()).Checked = true;
                ((ITaskControl)editor).Apply();
            }
            table = rows(properties);
            // the details: 9 more times first
            Assert.Equal("Report_AplusH Count, Total", Field(table, "Description_11"));
            // 25 % is not over 30 %
            Assert.NotEqual(System.Drawing.Color.Red, Cell(table, "PDiff_11").ForeColor);
            Assert.Equal("Report_AplusH Count, NonSupine", Field(table, "Description_13"));
            // the 2 missing apneas are in the left hour
            Assert.Equal("3", Field(table, "Ref_13"));
        }

        /// <summary>
        /// Single throws unless the report has exactly one sub-report.
        /// </summary>
        private static ActiveReport SubReportOf(ActiveReport report) => report.Sections.SelectMany(x => x.Controls).OfType<SubReport>().Single().Report;

        /// <summary>
        /// Like Field, but returns the Label so its colour can be checked.
        /// </summary>
        private static Label Cell(ActiveReport report, string name) => report.Sections.SelectMany(s => s.Controls).OfType<Label>().Single(c => c.Name == name);
    }
}
