using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;
using static Tests.MoreDetectorPluginsTests;   // its made signals

namespace Tests
{
    /// <summary>Model-driven detectors (023 body sleep, 120 sleep scoring V1) run by the analysis engine as a protocol names them.</summary>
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
        public void Sleep_scoring_V1_asks_for_the_signals_its_checks_name_and_scores_nothing_without_them()
        {
            // Its 8 inputs at 256 Hz for 5 min. Its checks ask for streams named EKG+/EKG1, EEG+/EEG4, ACT, Breath-L and
            // SpO2, none of which its inputs are: the phase logs each and does not start.
            var plugin = new Lorvitor.SleepScoringDetectorV1Plugin.SleepScoringDetectorPlugin();
            var made = plugin.CreateSettings().InputSources.Select(i => (i.Name, 256.0, 300, (Func<double, double>)(t => Math.Sin(2 * Math.PI * 10 * t))));
            Assert.Empty(Run(plugin, made, 300, DetectorStatus.Failed));
        }
    }
}
