/*
 * Builds a synthetic two-hour night, with a manual scoring, two 1 Hz signals, and initialized
 * statistics and period managers, then runs report parts over it to check the text they print.
 * MadeNight assembles the workspace and takes hooks to add markers, blank out SpO2 seconds or add
 * a heart-rate signal. Generate creates a part through its plugin, sets its context and runs it,
 * and Field then reads one label's text by control name. Every expected value follows from the
 * marker times set in MadeNight, so changing those times or counts changes the asserted indices.
 * One test also loads report-part plugins from a copied Plugins folder through the program's
 * loader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using BraneRix.Statistics.Periods;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another; the loader test below resets the
    /// loader's static _plugins field, so it must not run alongside other tests that use the
    /// loader.
    /// </summary>
    [Collection("PluginLoader")]
    public class ReportPartsTests
    {
        /// <summary>
        /// The start of every made signal and marker; it is internal so that other test classes can
        /// place their own markers on the same night.
        /// </summary>
        internal static readonly DateTime T0 = new DateTime(2020, 1, 1, 23, 0, 0);
        // two hours of sleep
        private const int Seconds = 7200;

        /// <summary>A made signal at 1 Hz, its samples given by the second.</summary>
        private sealed class MadeSession : Session
        {
            /// <summary>
            /// Maps a sample index, which at 1 Hz is the second since T0, to that sample's value.
            /// </summary>
            private readonly Func<int, double> _at;
            public MadeSession(Func<int, double> at) : base(T0, 1, false) { _at = at; }
            /// <summary>
            /// Both the stop time and the sample count derive from Seconds, so the session covers
            /// exactly the two hours.
            /// </summary>
            public override DateTime StopTime => StartTime.AddSeconds(Seconds);
            public override long NumberOfSamples => Seconds;
            public override double[] ReadSamples(long index, long length, ReadOptions options)
            {
                // The requested range is clamped to 0..Seconds. For example, index 7190 with
                // length 20 yields 10 samples (7190 to 7199), and a read lying wholly outside the
                // range yields an empty array instead of throwing.
                long from = Math.Max(0, index), to = Math.Min(Seconds, index + length);
                return Enumerable.Range((int)from, (int)Math.Max(0, to - from)).Select(_at).ToArray();
            }
        }

        /// <summary>
        /// A one-channel signal whose only session is a MadeSession; the channel template's rate of
        /// 1 Hz matches that session.
        /// </summary>
        private sealed class MadeSignal : Signal
        {
            public MadeSignal(string label, SignalType type, Func<int, double> at) : base(new ChannelTemplate { Label = label, Type = type, SamplingRate = 1 })
            {
                Sessions.Add(new MadeSession(at));
            }
        }

        /// <summary>
        /// A made recording: two hours of N2 sleep, supine the first hour; 10 apneas and 10 desaturations (20 s each,
        /// every 12 minutes, the first five while supine), the SpO2 dropping to 84 % in each; 4 bruxism episodes; a CPAP
        /// mask pressure of 8 cmH2O the first hour and 12 the second; 6 spontaneous arousals (3 supine); 2 bradycardias.
        /// </summary>
        internal static IWorkspace MadeNight(Action<IAddMarkers> more = null, Func<int, bool> dropout = null, Func<int, double> heartRate = null)
        {
            var scorings = new Scorings();
            // One manual scoring receives every marker, so every part reads the same events.
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, T0));
            // 240 epochs of 30 s fill the two hours with N2, which is why the parts report 240
            // epochs and 120.0 minutes of N2.
            for (int e = 0; e < Seconds / 30; e++)
                scoring.Add(new Marker(new Period(T0.AddSeconds(30 * e), TimeSpan.FromSeconds(30)), FullTypes.Sleep.N2));
            // The position markers split the night at one hour, so events before 3600 s count as
            // supine.
            scoring.Add(new Marker(new Period(T0, TimeSpan.FromHours(1)), FullTypes.Position.Supine));
            scoring.Add(new Marker(new Period(T0.AddHours(1), TimeSpan.FromHours(1)), FullTypes.Position.Left));
            // The drops fall at 60, 780, 1500, … 6540 s; the first five, up to 2940 s, fall in the
            // supine hour.
            var drops = Enumerable.Range(0, 10).Select(i => 60 + 720 * i).ToArray();
            foreach (int at in drops)
            {
                // Each 20 s apnea ends exactly when its desaturation begins, which gives the
                // longest event of 20 s.
                scoring.Add(new Marker(new Period(T0.AddSeconds(at - 20), TimeSpan.FromSeconds(20)), FullTypes.Apnea.Obstructive));
                scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(20)), FullTypes.OxygenSaturation.Drop));
            }
            // Phasic episodes of 10 s come every 1800 s, and none lies within 10 s of an arousal
            // (300, 1500, 2700 s and so on).
            foreach (int at in new[] { 600, 2400, 4200, 6000 })
                scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(10)), FullTypes.Bruxism.Phasic));
            // The arousals at 300, 1500 and 2700 s fall in the supine hour, so three of the six
            // count as supine.
            foreach (int at in new[] { 300, 1500, 2700, 3900, 5100, 6300 })
                scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(5)), FullTypes.Arousal.Spontaneous));
            // One bradycardia falls in each hour.
            foreach (int at in new[] { 1000, 5000 })
                scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(30)), FullTypes.Arrhythmia.Bradycardia));
            // The caller's extra markers go into the same scoring before the recording and
            // statistics are built, so the statistics include them.
            more?.Invoke(scoring);
            // SpO2 reads 84 during each 20 s drop and 95 otherwise, so the largest drop is 95 − 84
            // = 11; a dropout second reads 0, even inside a drop.
            var spo2 = new MadeSignal("SpO2", new SignalType("SpO2"), s => dropout?.Invoke(s) == true ? 0 : drops.Any(d => s >= d && s < d + 20) ? 84.0 : 95.0);
            // Pressure is 8 for the first 3600 samples and 12 after that, so the time-weighted
            // mean is 10 and the maximum 12.
            var pressure = new MadeSignal("Mask", SignalTypes.MaskPressure, s => s < 3600 ? 8.0 : 12.0);
            var info = new RecordingInfo { SubjectInfo = new SubjectInfo { FirstName = "Ada", LastName = "Lovelace", ID = "S-1" } };
            // The heart-rate signal is added only when a function is passed; otherwise the
            // recording holds just SpO2 and pressure.
            var signals = heartRate == null ? new ISignal[] { spo2, pressure } : new ISignal[] { spo2, pressure, new MadeSignal("HR", SignalTypes.HeartRate, heartRate) };
            var recording = new Recording(info, new Signals(signals), scorings, null, null);

            // The active period is the whole recording, so indices divide counts by two hours: 10
            // events give 5.0/h.
            var active = new PeriodInfo(new Period(T0, TimeSpan.FromSeconds(Seconds)), null);
            var statistics = new StatisticsManager(active);
            // Every signal location that the statistics ask for resolves to the SpO2 signal.
            statistics.Initialize(recording, location => spo2);
            var periods = new PeriodsManager(active);
            // Waiting here makes the parts run against fully initialized periods.
            periods.Initialize(recording, statistics).Wait();
            // the application's signal types: no configured signal groups, so signals are found by their types
            var signalTypes = Answering<ISignalTypeManager>.Make(new Dictionary<string, object> { ["get_Groups"] = Answering<ISignalGroups>.Make(new Dictionary<string, object>()) });
            // metric units
            var settings = Answering<IAppSettings>.Make(new Dictionary<string, object> { ["GetIntValue"] = 0 });
            // The application answers only signal types and settings.
            var application = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_SignalTypes"] = signalTypes, ["get_Settings"] = settings });
            // The workspace reports a loaded recording with 30 s epochs and no device status.
            return Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = application,
                ["get_IsLoaded"] = true, ["get_Recording"] = recording, ["get_Statistics"] = statistics, ["get_Periods"] = periods,
                ["get_EpochSize"] = TimeSpan.FromSeconds(30), ["get_DeviceStatus"] = DeviceStatus.None,
            });
        }

        /// <summary>Creates the part through its plugin and runs it as the report sheet does for a recording.</summary>
        private static ActiveReport Generate(ReportPartPlugin plugin, IWorkspace workspace)
        {
            // Parts that need a statistics period get the active one, cast to StatsInPeriod,
            // before their context is set.
            IReportPart part = plugin.CreateReportPart(workspace);
            if (part is IReportPeriodsProvider provider)
                provider.StatsInPeriod = (StatsInPeriod)workspace.Statistics.Active;
            // The context covers the whole recording with an empty property bag, so each part runs
            // with its default settings.
            part.Context = new ReportContext(workspace, RecordingPeriod.Recording(workspace.Recording), new PropertyBag());
            var report = (ActiveReport)part;
            // a user's UI culture has a name (the recording-information part reads its language from it)
            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // The previous UI culture is restored in finally, so a failed run does not leave the
            // thread changed for later tests.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            try { report.Run(); }
            finally { System.Threading.Thread.CurrentThread.CurrentUICulture = culture; }
            return report;
        }

        /// <summary>
        /// Single throws when no label, or more than one label, has the name, so a renamed control
        /// fails the test at once.
        /// </summary>
        private static string Field(ActiveReport report, string name) =>
            report.Sections.SelectMany(s => s.Controls).OfType<DataDynamics.ActiveReports.Label>().Single(c => c.Name == name).Text;

        [Fact]
        public void The_programs_loader_lists_the_report_part_plugins_from_the_Plugins_folder()
        {
            // A random folder keeps the copied assemblies apart from the test's own output folder.
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(BraneRix.PSGReportParts.DesaturationReportPartPlugin), typeof(BraneRix.LargeAnimals.Reports.LargeAnimalSleepSummaryReportPartPlugin) })
            {
                // CodeBase gives the assembly's location as a URI, and LocalPath turns it into a
                // file path that File.Copy accepts.
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }

            // Setting the private static _plugins field to null through reflection makes this load
            // start from a cleared loader state.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var loaded = PluginLoader.LoadPlugins(PluginType.ReportPart, plugins);
            var found = loaded.Select(p => p.GetType().Name).OrderBy(n => n).ToArray();
            // the report editor lists each part with its thumbnail (eleven plugins give none)
            Assert.Equal(33, loaded.Count(p => ((ReportPartPlugin)p).Thumbnail != null));

            // Comparing the sorted arrays checks both which types were found and that no type
            // appears twice.
            Assert.Equal(new[] { "AasmArousalEventsPlugin", "AasmCardiacEventsPlugin", "AasmMovementEventsPlugin", "AasmRespiratoryEventsReportPartPlugin", "ApneaDaysReportPartPlugin", "ApneaStatisticsReportPartPlugin", "ArousalSummaryPartPlugin", "BruxismAssociationPartPlugin",
                "BruxismOverviewPartPlugin", "BruxismSummaryPartPlugin", "ComparisonHeaderReportPartPlugin", "CPAPOverviewReportPartPlugin", "CPAPReportPartPlugin", "CPAPSequenceReportPart2Plugin", "CPAPSequenceReportPartPlugin", "CPAPSummaryReportPart2Plugin", "CPAPSummaryReportPartPlugin", "DesaturationReportPartPlugin", "EpochComparisonReportPartPlugin", "EtCO2ReportPartPlugin", "FlowLimitationReportPartPlugin", "HeartRateReportPartPlugin", "LargeAnimalSleepOverviewReportPartPlugin", "LargeAnimalSleepStatisticsGraphPlugin", "LargeAnimalSleepSummaryReportPartPlugin", "LargeAnimalSleepTransitionReportPartPlugin", "MarkerComparisonReportPartPlugin", "OnePageSummaryReportPartPlugin", "OximetryHistogramReportPartPlugin", "OximetryReportPartPlugin",
                "PatientInformationReportPartPlugin", "PatientInfoSubReportPlugin", "PeriodicBreathingPartPlugin", "PeriodicBreathingSequenceReportPartPlugin", "PositionPartPlugin", "PSGSummaryPlugin", "PulseOximetryPartPlugin", "RecordingInformationReportPartPlugin", "RespirationOverviewPartPlugin",
                "RespirationPartPlugin", "RespiratoryReportPartPlugin", "SleepOverviewReportPartPlugin", "SleepStatisticsGraphPlugin", "SleepSummaryReportPartPlugin", "SnoreTrainSequenceReportPartPlugin", "SnoringAudioReportPartPlugin", "SummaryByPositionReportPartPlugin", "SummaryReportPartPlugin" }, found);
        }

        [Fact]
        public void Oximetry_parts_give_the_desaturation_index_counts_and_SpO2_of_a_made_night()
        {
            // Each Generate call here gets a fresh MadeNight, so the two parts share no state.
            var report = Generate(new BraneRix.PSGReportParts.DesaturationReportPartPlugin(), MadeNight());

            // 10 desaturations over 2 h give 5.0/h, and the 5 in the single supine hour also give
            // 5.0.
            Assert.Equal("5.0", Field(report, "desatIndexAll"));
            Assert.Equal("10", Field(report, "desatCountAll"));
            // 5 in the supine hour
            Assert.Equal("5.0", Field(report, "desatIndexSupine"));
            // Every drop reaches 84 %, below 90, so all 10 count: 5.0/h, with the count in
            // brackets.
            Assert.Equal("5.0 (10)", Field(report, "desatCountBelow90All"));
            Assert.Equal("11", Field(report, "desatLargestDropAll"));

            var oximetry = Generate(new BraneRix.PSGReportParts.ApneaScreen.OximetryReportPartPlugin(), MadeNight());
            Assert.Equal("10", Field(oximetry, "_totalEventsDesat"));
            Assert.Equal("5", Field(oximetry, "_indexDesats"));
            Assert.Equal("84", Field(oximetry, "_oximetryMinimumO2"));
        }

        [Fact]
        public void Summary_parts_give_the_indices_stages_and_pressures_of_a_made_night()
        {
            // One night is shared by every part run in this test.
            var night = MadeNight();

            var respiratory = Generate(new BraneRix.PSGReportParts.ApneaScreen.RespiratoryReportPartPlugin(), night);
            Assert.Equal("10", Field(respiratory, "_totalEventsA"));
            // whole events per hour
            Assert.Equal("5", Field(respiratory, "_indexA"));
            // All ten apneas are obstructive, so the split reads 10/0/0.
            Assert.Equal("(10/0/0)", Field(respiratory, "_totalEventsOMC"));
            Assert.Equal("20", Field(respiratory, "_longestEventA"));
            // The last name comes from the subject information set on the recording in MadeNight.
            Assert.Equal("Lovelace", Field(respiratory, "_lastNameLabel"));

            var screen = Generate(new BraneRix.PSGReportParts.ApneaScreen.SummaryReportPartPlugin(), night);
            // No hypopneas are scored, so the split reads 10/0.
            Assert.Equal("(10/0)", Field(screen, "_totalEventsAorH"));
            Assert.Equal("10", Field(screen, "_totalEventsDesat"));
            Assert.Equal("5", Field(screen, "_indexAandH"));

            var psg = Generate(new BraneRix.PSGReportParts.PSGSummaryPlugin(), night);
            Assert.Equal("10", Field(psg, "_oa"));
            Assert.Equal("5.0/h", Field(psg, "_oaI"));

            var patient = Generate(new BraneRix.PSGReportParts.PatientInfoSubReportPlugin(), night);
            Assert.Equal("S-1", Field(patient, "_idTextBox"));

            var overview = Generate(new BraneRix.PSGReportParts.RespirationOverviewPartPlugin(), night);
            // 10 apneas in 2 hours
            Assert.Equal("5.0", Field(overview, "_ahiTextBox"));
            Assert.Equal("5.0", Field(overview, "_odiTextBox"));

            var sleep = Generate(new BraneRix.PSGReportParts.SleepSummaryReportPartPlugin(), night);
            // 240 epochs of 30 s, all N2: 240 × 0.5 min = 120.0 minutes.
            Assert.Equal("240", Field(sleep, "_epochsTST"));
            Assert.Equal("120.0", Field(sleep, "_minutesN2"));
            var animal = Generate(new BraneRix.LargeAnimals.Reports.LargeAnimalSleepSummaryReportPartPlugin(), night);
            Assert.Equal("240", Field(animal, "_tbTotalSleepTimeEpochs"));
            Assert.Equal("240", Field(animal, "_tbN2Epochs"));

            var bruxism = Generate(new BraneRix.PSGReportParts.BruxismSummaryPartPlugin(), night);
            // 4 episodes in 2 hours
            Assert.Equal("2.0", Field(bruxism, "_BEI"));
            var episodes = Generate(new BraneRix.PSGReportParts.BruxismOverviewPartPlugin(), night);
            Assert.Equal("4", Field(episodes, "_episodesPhasicCount"));
            // Each phasic episode lasts 10 s, so the longest is 10.0.
            Assert.Equal("10.0", Field(episodes, "_episodesPhasicLongest"));
            var association = Generate(new BraneRix.PSGReportParts.BruxismAssociationPartPlugin(), night);
            // no episode near an arousal
            Assert.Equal("0", Field(association, "_arousalAssociationCount"));

            var days = Generate(new BraneRix.PSGReportParts.ApneaDaysReportPartPlugin(), night);
            Assert.Equal("10", Field(days, "_obstructiveCountDay1"));
            Assert.Equal("5.0", Field(days, "_obstructiveIndexDay1"));

            var cpap = Generate(new BraneRix.PSGReportParts.CPAPOverviewReportPartPlugin(), night);
            // An hour at 8 and an hour at 12 average to 10.0.
            Assert.Equal("10.0", Field(cpap, "_averagePressure"));
            Assert.Equal("12.0", Field(cpap, "_maximumPressure"));

            var info = Generate(new BraneRix.PSGReportParts.RecordingInformationReportPartPlugin(), night);
            Assert.Equal(T0.ToShortDateString(), Field(info, "_recordingDateTextBox"));
            // time in bed
            Assert.Equal("2h (120.0m)", Field(info, "_dibTextBox"));
        }

        [Fact]
        public void The_CPAP_overview_formatted_again_after_the_recording_was_unloaded_shows_no_pressures()
        {
            var night = MadeNight();
            var cpap = Generate(new BraneRix.PSGReportParts.CPAPOverviewReportPartPlugin(), night);
            Assert.Equal("12.0", Field(cpap, "_maximumPressure"));

            // This workspace answers only IsLoaded, with false; running the same report object
            // again must not reuse the pressures from the first run.
            var unloaded = Answering<IWorkspace>.Make(new Dictionary<string, object> { ["get_IsLoaded"] = false });
            ((IReportPart)cpap).Context = new ReportContext(unloaded, RecordingPeriod.Recording(night.Recording), new PropertyBag());
            cpap.Run();
            // A dash replaces each pressure value.
            Assert.Equal("-", Field(cpap, "_averagePressure"));
            Assert.Equal("-", Field(cpap, "_maximumPressure"));
        }

        [Fact]
        public void Bruxism_episodes_without_an_event_and_the_sleep_onset_after_a_movement_are_counted()
        {
            // no event within 10 s of any of the 4 bruxism episodes
            var association = Generate(new BraneRix.PSGReportParts.BruxismAssociationPartPlugin(), MadeNight());
            Assert.Equal("4", Field(association, "_noAssociationCount"));
            // two arousals around the episode at 600 s: 3 episodes are left without an event
            association = Generate(new BraneRix.PSGReportParts.BruxismAssociationPartPlugin(), MadeNight(scoring =>
            {
                // These arousals, at 594 to 597 s and 612 to 615 s, end 3 s before and start 2 s
                // after the episode at 600 to 610 s.
                scoring.Add(new Marker(new Period(T0.AddSeconds(594), TimeSpan.FromSeconds(3)), FullTypes.Arousal.Spontaneous));
                scoring.Add(new Marker(new Period(T0.AddSeconds(612), TimeSpan.FromSeconds(3)), FullTypes.Arousal.Spontaneous));
            }));
            Assert.Equal("3", Field(association, "_noAssociationCount"));

            // moving the first 10 minutes in bed
            var screen = Generate(new BraneRix.PSGReportParts.ApneaScreen.SummaryReportPartPlugin(),
                MadeNight(scoring => scoring.Add(new Marker(new Period(T0, TimeSpan.FromMinutes(10)), FullTypes.Activity.Movement))));
            // A movement over the first 10 minutes puts the activity-based sleep onset at 10.
            Assert.Equal("10", Field(screen, "_activitySleepOnset"));
        }

        [Fact]
        public void AASM_event_tables_count_apneas_arousals_arrhythmias_and_limb_movements_of_a_made_night()
        {
            // 4 periodic limb movements of 2 s; the arousals at 300 and 1500 s start 2 s after the first two end
            var night = MadeNight(scoring =>
            {
                // The movements at 296 to 298 s and 1496 to 1498 s end 2 s before the arousals at
                // 300 and 1500 s; those at 2000 and 4000 s have no arousal near them.
                foreach (int at in new[] { 296, 1496, 2000, 4000 })
                    scoring.Add(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(2)), FullTypes.LimbMovement.Periodic));
            });

            var respiratory = Generate(new BraneRix.PSGReportParts.AASM.AasmRespiratoryEventsReportPartPlugin(), night);
            Assert.Equal("10", Field(respiratory, "_aCount"));
            // Five apneas fall in the supine first hour.
            Assert.Equal("5", Field(respiratory, "_aCountSup"));
            Assert.Equal("5.0/h", Field(respiratory, "_ahIndex"));

            var arousals = Generate(new BraneRix.PSGReportParts.AASM.AasmArousalEventsPlugin(), night);
            Assert.Equal("6", Field(arousals, "_spontaneousCount"));
            Assert.Equal("3", Field(arousals, "_spontaneousCountSup"));
            // 6 arousals over 2 h give 3.0/h.
            Assert.Equal("3.0", Field(arousals, "_totalIndex"));

            var cardiac = Generate(new BraneRix.PSGReportParts.AASM.AasmCardiacEventsPlugin(), night);
            Assert.Equal("2", Field(cardiac, "_bradycardiaCount"));
            // No asystole markers are scored, so that count is 0.
            Assert.Equal("0", Field(cardiac, "_asystoleCount"));
            // a heart rate of 60 the first hour and 70 the second
            cardiac = Generate(new BraneRix.PSGReportParts.AASM.AasmCardiacEventsPlugin(), MadeNight(heartRate: s => s < 3600 ? 60.0 : 70.0));
            // Sleep covers the whole night, so one hour at 60 and one at 70 average to 65.0, and
            // the highest in sleep and overall is 70.
            Assert.Equal("65.0 bpm", Field(cardiac, "_averageHeartRateInSleep"));
            Assert.Equal("70.0 bpm", Field(cardiac, "_highestHeartRateInSleep"));
            Assert.Equal("70.0 bpm", Field(cardiac, "_highestHeartRate"));

            var movements = Generate(new BraneRix.PSGReportParts.AASM.AasmMovementEventsPlugin(), night);
            Assert.Equal("4", Field(movements, "_plmsCount"));
            // 4 movements over 2 h give 2.0/h, and the two followed by arousals give 2 / 2 h =
            // 1.0/h.
            Assert.Equal("2.0", Field(movements, "_plmsIndex"));
            // an arousal within 6 s of the movement's end
            Assert.Equal("2", Field(movements, "_plmsWithArousalsCount"));
            Assert.Equal("1.0", Field(movements, "_plmsWithArousalsIndex"));
        }
    }
}
