using System;
using System.IO;
using System.Linq;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using Lorvitor.CNNDetectorUtilities;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    /// <summary>The newer model's detector plugins not in DetectorPluginsTests, run by the analysis engine as a protocol names them.</summary>
    [Collection("PluginLoader")]
    public class MoreDetectorPluginsTests
    {
        private static readonly DateTime T0 = new DateTime(2026, 1, 1, 22, 0, 0);

        internal sealed class MadeSession : Session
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

        /// <summary>A signal whose label and type are the detector's input name, as a user sets an input's signal type.</summary>
        internal sealed class MadeSignal : Signal
        {
            public MadeSignal(string input, double rate, double[] samples)
                : base(new ChannelTemplate { Label = input, Type = new SignalType(input), SamplingRate = rate }) =>
                Sessions.Add(new MadeSession(rate, samples));
        }

        /// <summary>Runs the plugin's detector over a recording of the given 200 Hz signals as a protocol entry does; with
        /// <paramref name="group"/>, the signal types' group that the settings name as scoring location holds the first signal.</summary>
        private static Marker[] Run(DetectorPlugin plugin, string[] inputs, int seconds, bool group, out IAnalysisEntry run)
        {
            var scorings = new Scorings();
            var signals = inputs.Select(s => (ISignal)new MadeSignal(s, 200, Enumerable.Range(0, seconds * 200).Select(i => Math.Sin(i / 20.0)).ToArray())).ToArray();
            var recording = new Recording(null, new Signals(signals), scorings, null, null);
            var settings = plugin.CreateSettings();
            foreach (var input in settings.InputSources)
                input.Type = input.Name;
            var entry = new Lorvitor.ComponentModel.AnalysisProtocolEntry(plugin.ID, plugin.Version);
            entry.ApplySettings(settings);
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Detectors");
            protocol.AddDetector(entry);
            var types = new SignalTypeManager();
            if (group)
                types.Groups.Add(settings.ScoringLocationGroup, settings.ScoringLocationGroup).AddType(new SignalType(inputs[0]));

            var analysis = new Analysis(recording, types, new IPlugin[] { plugin }, false);
            analysis.Start(protocol, TimeSpan.FromSeconds(30), new Period(T0, TimeSpan.FromSeconds(seconds - 1)), true);
            Assert.Equal(AnalysisEngineStatus.Succeeded, analysis.Status);
            run = analysis.Entries.Single();
            return scorings.Keys
                .SelectMany(k => scorings.Queries.Open(k).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers())
                .OrderBy(m => m.Period.From).ToArray();
        }

        [Fact]
        public void The_programs_loader_lists_the_newer_detector_plugins_from_the_Plugins_folder()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(Lorvitor.PSGArousalDetector.PSGArousalDetectorPlugin), typeof(Lorvitor.BodySleepDetectorV1_2.BodySleepDetectorPlugin) })
            {
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }

            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.Detector, plugins).Select(p => p.GetType().Name).OrderBy(n => n).ToArray();

            Assert.Equal(new[] { "BodySleepDetectorPlugin", "PSGArousalDetectorPlugin" }, found);
        }

        [Fact]
        public void CNN_arousal_detector_runs_its_model_over_each_epoch_of_the_13_channels_and_scores_no_arousal_below_the_threshold()
        {
            // The plugin's 13 channels at 200 Hz for 5 min. The model is the stand-in (stubs/MicrosoftMLTensorFlow), which scores
            // each of an epoch's 30 seconds alike, 1/30: under the 0.305 threshold, so no second is an arousal.
            var plugin = new Lorvitor.PSGArousalDetector.PSGArousalDetectorPlugin();
            var inputs = plugin.CreateSettings().InputSources.Select(i => i.Name).ToArray();
            Assert.Equal(13, inputs.Length);
            Assert.Empty(Run(plugin, inputs, 301, true, out var run));
            Assert.Equal(DetectorStatus.Finished, run.Status);
            // a model prediction for each epoch
            Assert.Equal(1.0, run.Progress);

            // No signal in the scoring-location group, and no C3/C4/O1/O2 input to fall back on: the detector does not run.
            Run(plugin, inputs, 301, false, out run);
            Assert.Equal(DetectorStatus.Failed, run.Status);
        }

        [Fact]
        public void CNN_arousal_event_is_a_run_of_seconds_over_the_threshold_with_its_peak_as_quality()
        {
            var settings = (CNNArousalDetectorSettings)new Lorvitor.PSGArousalDetector.PSGArousalDetectorPlugin().CreateSettings();
            // Seconds 5..9 of an epoch over the 0.305 threshold (peak 0.9 at 7): one 5 s arousal from second 5.
            var prediction = Enumerable.Range(0, 30).Select(s => s >= 5 && s < 10 ? (s == 7 ? 0.9f : 0.5f) : 0.1f).ToArray();
            var arousal = Assert.Single(new CNNArousalPredictionPhase(settings).CreateEvents(prediction));
            Assert.Equal(FullTypes.Arousal.Default, arousal.Key.Type);
            Assert.Equal(TimeSpan.FromSeconds(5), arousal.Period.From - DateTime.MinValue);
            Assert.Equal(TimeSpan.FromSeconds(5), arousal.Period.Duration);
            Assert.Equal("0.90", arousal.Properties.Last().Value);
        }

        [Fact]
        public void CNN_arousal_run_shorter_than_the_minimum_is_dropped()
        {
            var settings = (CNNArousalDetectorSettings)new Lorvitor.PSGArousalDetector.PSGArousalDetectorPlugin().CreateSettings();
            // Only second 5 over the threshold: a 1 s run, under the 3 s minimum, followed by low seconds.
            var prediction = Enumerable.Range(0, 30).Select(s => s == 5 ? 0.9f : 0.1f).ToArray();
            Assert.Empty(new CNNArousalPredictionPhase(settings).CreateEvents(prediction));
        }
    }
}
