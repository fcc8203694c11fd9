using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    /// <summary>The newer model's detector plugins (092…), run by the analysis engine as an analysis protocol names them.</summary>
    [Collection("PluginLoader")]
    public class DetectorPluginsTests
    {
        private static readonly DateTime T0 = new DateTime(2026, 1, 1, 22, 0, 0);

        private sealed class MadeSession : Session
        {
            private readonly double[] _samples;
            public MadeSession(double rate, double[] samples) : base(T0, rate, false) { _samples = samples; }
            public override DateTime StopTime => StartTime.AddSeconds(_samples.Length / SamplingRate);
            public override long NumberOfSamples => _samples.Length;
            public override double[] ReadSamples(long index, long length, ReadOptions options)
            {
                long from = Math.Max(0, index), to = Math.Min(_samples.Length, index + length);
                return to <= from ? new double[0] : _samples.Skip((int)from).Take((int)(to - from)).ToArray();
            }
        }

        /// <summary>A signal whose label and type are the detector's input name.</summary>
        private sealed class MadeSignal : Signal
        {
            public MadeSignal(string input, double rate, double[] samples)
                : base(new ChannelTemplate { Label = input, Type = new SignalType(input), SamplingRate = rate })
            {
                Sessions.Add(new MadeSession(rate, samples));
            }
        }

        /// <summary>
        /// Runs the plugin's detector over a recording of the given signals as a protocol entry does: its settings'
        /// inputs are each given the signal type of their own name, as a user picks the signal for an input.
        /// </summary>
        private static Marker[] Run(DetectorPlugin plugin, params (string input, double rate, double[] samples)[] signals)
        {
            var scorings = new Scorings();
            var recording = new Recording(null, new Signals(signals.Select(s => (ISignal)new MadeSignal(s.input, s.rate, s.samples)).ToArray()),
                scorings, null, null);
            var settings = plugin.CreateSettings();
            foreach (var input in settings.InputSources)
            {
                input.ManualInputSelection = true;
                input.Type = input.Name;
            }
            var entry = new Lorvitor.ComponentModel.AnalysisProtocolEntry(plugin.ID, plugin.Version);
            entry.ApplySettings(settings);
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Detectors");
            protocol.AddDetector(entry);

            var analysis = new Analysis(recording, new SignalTypeManager(), new IPlugin[] { plugin }, false);
            double seconds = signals.Max(s => s.samples.Length / s.rate);
            analysis.Start(protocol, TimeSpan.FromSeconds(30), new Period(T0, TimeSpan.FromSeconds(seconds)), true);
            Assert.Equal(AnalysisEngineStatus.Succeeded, analysis.Status);
            return scorings.Keys.Where(k => k.Type == ScoringType.Automatic)
                .SelectMany(k => scorings.Queries.Open(k).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers())
                .OrderBy(m => m.Period.From).ToArray();
        }

        private static double[] Samples(int count, Func<int, double> value) => Enumerable.Range(0, count).Select(value).ToArray();

        private static void AssertNear(DateTime expected, DateTime actual, double seconds) =>
            Assert.InRange((actual - expected).TotalSeconds, -seconds, seconds);

        [Fact]
        public void The_programs_loader_lists_the_detector_plugins_from_the_Plugins_folder()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(Lorvitor.Detectors.Activity.ActivityDetectorPlugin) })
            {
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }

            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.Detector, plugins).Select(p => p.GetType().Name).OrderBy(n => n).ToArray();

            Assert.Equal(new[] { "ActivityDetectorPlugin", "BradyTachiCardiaDetectorPlugin", "DesaturationDetectorPlugin", "PositionDetectorPlugin",
                "PulseArtifactDetectorPlugin", "RipDetectorPlugin", "SingleBodySourceDetectorPlugin", "XpneaDetectorPlugin" }, found);
        }

        [Fact]
        public void Desaturation_detector_scores_a_4_percent_dip_in_SpO2_and_nothing_in_a_steady_one()
        {
            // SpO2 at 1 Hz: 96 % for 60 s, down to 92 % over 15 s, back up over 10 s, 96 % to 180 s.
            var dip = Samples(180, i => i < 60 ? 96 : i < 75 ? 96 - 4.0 * (i - 59) / 15 : i < 85 ? 92 + 4.0 * (i - 74) / 10 : 96);
            var found = Run(new Lorvitor.Detectors.Desaturation.DesaturationDetectorPlugin(), ("Saturation", 1, dip));
            var desaturation = Assert.Single(found, m => FullTypes.OxygenSaturation.Drop.Equals(m.Key.Type));
            AssertNear(T0.AddSeconds(60), desaturation.Period.From, 3);
            AssertNear(T0.AddSeconds(75), desaturation.Period.To, 3);

            Assert.DoesNotContain(Run(new Lorvitor.Detectors.Desaturation.DesaturationDetectorPlugin(), ("Saturation", 1, Samples(180, i => 96))),
                m => FullTypes.OxygenSaturation.Drop.Equals(m.Key.Type));
        }

        [Fact]
        public void Brady_tachycardia_detector_scores_a_slow_and_a_fast_stretch_of_the_heart_rate()
        {
            // Heart rate at 1 Hz: 60 bpm, 35 bpm from 60 s to 120 s, 120 bpm from 180 s to 240 s; out-of-range values are ignored.
            var rate = Samples(300, i => i >= 60 && i < 120 ? 35 : i >= 180 && i < 240 ? 120 : i == 270 ? 250 : 60);
            var found = Run(new Lorvitor.Detectors.BradyTachiCardia.BradyTachiCardiaDetectorPlugin(), ("Heart Rate", 1, rate));

            Assert.Equal(2, found.Length);
            Assert.Equal(FullTypes.Arrhythmia.Bradycardia, found[0].Key.Type);
            AssertNear(T0.AddSeconds(60), found[0].Period.From, 1);
            AssertNear(T0.AddSeconds(119), found[0].Period.To, 1);
            Assert.Equal(FullTypes.Arrhythmia.Tachycardia, found[1].Key.Type);
            AssertNear(T0.AddSeconds(180), found[1].Period.From, 1);

            // A 20 s slow stretch is shorter than the 30 s minimum.
            Assert.Empty(Run(new Lorvitor.Detectors.BradyTachiCardia.BradyTachiCardiaDetectorPlugin(), ("Heart Rate", 1, Samples(300, i => i >= 60 && i < 80 ? 35 : 60))));
        }

        [Fact]
        public void Activity_detector_scores_movement_above_the_threshold()
        {
            // Activity at 10 Hz: still, with a 3 s burst at 40 s and a 0.5 s one (shorter than the 1 s minimum) at 100 s.
            var activity = Samples(1500, i => i >= 400 && i < 430 ? 1.0 : i >= 1000 && i < 1005 ? 1.0 : 0.0);
            var movement = Assert.Single(Run(new Lorvitor.Detectors.Activity.ActivityDetectorPlugin(), ("Activity", 10, activity)));
            Assert.Equal(FullTypes.Activity.Movement, movement.Key.Type);
            AssertNear(T0.AddSeconds(40), movement.Period.From, 0.2);
            AssertNear(T0.AddSeconds(43), movement.Period.To, 0.2);

            Assert.Empty(Run(new Lorvitor.Detectors.Activity.ActivityDetectorPlugin(), ("Activity", 10, Samples(1500, i => 0.05))));
        }
    }
}
