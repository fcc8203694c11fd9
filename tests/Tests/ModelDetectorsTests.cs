using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;
// its made signals
using static Tests.MoreDetectorPluginsTests;

namespace Tests
{
    /// <summary>Model-driven detectors (body sleep, sleep scoring V1) run by the analysis engine as a protocol names them.</summary>
    [Collection("PluginLoader")]
    public class ModelDetectorsTests
    {
        private static readonly DateTime T0 = new DateTime(2026, 1, 1, 22, 0, 0);

        /// <summary>Runs the plugin's detector over a recording of the given signals (label = type = input name, rate,
        /// seconds) as a protocol entry does, and returns the markers it scored.</summary>
        private static Marker[] Run(DetectorPlugin plugin, IEnumerable<(string input, double rate, int seconds, Func<double, double> wave)> made, int seconds,
            DetectorStatus status = DetectorStatus.Finished)
        {
            var scorings = new Scorings();
            var signals = made.Select(m => (ISignal)new MadeSignal(m.input, m.rate,
                Enumerable.Range(0, (int)(m.seconds * m.rate)).Select(i => m.wave(i / m.rate)).ToArray())).ToArray();
            var settings = plugin.CreateSettings();
            foreach (var input in settings.InputSources)
                input.Type = input.Name;
            var entry = new Lorvitor.ComponentModel.AnalysisProtocolEntry(plugin.ID, plugin.Version);
            entry.ApplySettings(settings);
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Detectors");
            protocol.AddDetector(entry);
            var analysis = new Analysis(new Recording(null, new Signals(signals), scorings, null, null), new SignalTypeManager(), new IPlugin[] { plugin }, false);
            analysis.Start(protocol, TimeSpan.FromSeconds(30), new Period(T0, TimeSpan.FromSeconds(seconds)), true);
            Assert.Equal(AnalysisEngineStatus.Succeeded, analysis.Status);
            Assert.Equal(status, analysis.Entries.Single().Status);
            return scorings.Keys.SelectMany(k => scorings.Queries.Open(k).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers())
                .OrderBy(m => m.Period.From).ToArray();
        }

        [Fact]
        public void Body_sleep_scores_a_stage_for_each_epoch_with_all_five_channels_and_none_where_an_axis_stops()
        {
            // Belts breathing at 15/min (25 Hz), the three accelerometer axes still (20 Hz), 5 min. The model is the
            // stand-in (stubs/MicrosoftMLTensorFlow): its 3 scores are alike, so each epoch is its first stage, Wake.
            Func<double, double> breath = t => Math.Sin(2 * Math.PI * t / 4), still = t => 0.01;
            var plugin = new Lorvitor.BodySleepDetectorV1_2.BodySleepDetectorPlugin();
            (string, double, int, Func<double, double>)[] Made(int zSeconds) => new[]
            {
                ("Abdomen", 25.0, 300, breath), ("Thorax", 25.0, 300, breath),
                ("X", 20.0, 300, still), ("Y", 20.0, 300, still), ("Z", 20.0, zSeconds, still),
            };
            var stages = Run(plugin, Made(300), 300);
            Assert.Equal(Enumerable.Range(0, 10).Select(i => T0.AddSeconds(30 * i)), stages.Select(m => m.Period.From));
            Assert.All(stages, m => Assert.Equal(FullTypes.Sleep.Wake, m.Key.Type));

            // Z stops after 2 min: from there the model's 5-epoch window can't be filled, and the epochs it would have
            // covered get no stage: only the first two are scored.
            Assert.Equal(new[] { T0, T0.AddSeconds(30) }, Run(plugin, Made(120), 300).Select(m => m.Period.From));
        }
    
        [Fact]
        public void The_programs_loader_lists_sleep_scoring_V1_from_the_Plugins_folder()
        {
            string plugins = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName(), "Plugins");
            System.IO.Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(Lorvitor.SleepScoringDetectorV1Plugin.SleepScoringDetectorPlugin).Assembly.CodeBase).LocalPath;
            System.IO.File.Copy(dll, System.IO.Path.Combine(plugins, System.IO.Path.GetFileName(dll)));
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            Assert.Equal("Lorvitor.SleepScoringDetectorV1Plugin", Assert.Single(PluginLoader.LoadPlugins(PluginType.Detector, plugins)).ID);
        }

        [Fact]
        public void Sleep_scoring_V1_stages_each_epoch_of_a_recording_with_its_channels_and_none_without_the_chin()
        {
            // Its 11 inputs (EEG, EOG, ECG and chin at 256 Hz, belts 25 Hz, activity 10 Hz, SpO2 1 Hz) for 5 min. The
            // model is the stand-in (stubs/Keras2cpp): its 5 scores are alike, so each epoch is its first stage, Wake.
            var plugin = new Lorvitor.SleepScoringDetectorV1Plugin.SleepScoringDetectorPlugin();
            // xunit runs a shadow copy of the plugin: the keras2cpp stand-in goes beside it, as it lies beside it in Plugins/ (where
            // the host runs the plugin itself, loaded by a window test's scan of out/Plugins, it is there)
            var dll = plugin.GetType().Assembly;
            var beside = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(dll.Location), "libkeras2cpp.so");
            if (!System.IO.File.Exists(beside))
                System.IO.File.Copy(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(dll.CodeBase).LocalPath), "libkeras2cpp.so"), beside);
            var rnd = new Random(1);
            (string, double, int, Func<double, double>)[] Made(params string[] without) => plugin.CreateSettings().InputSources
                .Where(i => !without.Contains(i.Name)).Select(i => (i.Name, i.Name == "Saturation" ? 1.0 : i.Name == "Activity" ? 10.0
                    : i.Name == "Thorax" || i.Name == "Abdomen" ? 25.0 : 256.0, 300, (Func<double, double>)(t => 20 * Math.Sin(2 * Math.PI * 10 * t) + 10 * rnd.NextDouble()))).ToArray();
            var stages = Run(plugin, Made(), 300);
            Assert.Equal(Enumerable.Range(0, 10).Select(i => T0.AddSeconds(30 * i)), stages.Select(m => m.Period.From));
            Assert.All(stages, m => Assert.Equal(FullTypes.Sleep.Wake, m.Key.Type));

            // Without the right chin the calculator gives no feature row: no epoch is staged. Without SpO2 the phase's
            // checks stop it before reading.
            Assert.Empty(Run(plugin, Made("RChin_M1"), 300, DetectorStatus.Failed));
            Assert.Empty(Run(plugin, Made("Saturation"), 300, DetectorStatus.Failed));
        }
    }
}
