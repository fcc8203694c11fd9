using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using BraneRix.RodentDetectors;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;
using static Tests.MoreDetectorPluginsTests;   // its made signals

namespace Tests
{
    /// <summary>076's spike-train phase (075's and 073's detectors: OlderDetectorsThroughPluginsTests): a protocol entry runs the
    /// phase through the engine in a detector of the test.</summary>
    [Collection("PluginLoader")]
    public class RodentPhasesTests
    {
        private static readonly DateTime T0 = new DateTime(2026, 1, 1, 22, 0, 0);

        public class Spikes : BraneRix.RodentEEGDetectors.SpikeTrainDetectorSettings
        {
            public Spikes() { UseFixedThreshold = true; }
            protected override void CreateInputSources() => AddInputSource(new InputSourceDescription("EEG", "EEG", "", "EEG", "", true));
        }

        public class Detector<T> : DetectorBase<T> where T : DetectorSettings
        {
            private static object Make(Type type, params object[] args) => Activator.CreateInstance(type,
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, args, null);

            protected override void Initialize()
            {
                AddPhase((IAnalysisPhase)Make(typeof(Spikes).BaseType.Assembly.GetType("SpikeTrainAnalysisPhase"), Settings));
            }
        }

        public class Plugin<T> : DetectorPlugin where T : DetectorSettings, new()
        {
            public override string ID => typeof(T).Name;
            public override string Name => ID;
            public override Version Version => new Version(1, 0);
            public override string Category => "";
            public override IDetector CreateDetector() => new Detector<T>();
            public override DetectorSettings CreateSettings() => new T();
        }

        private static Marker[] Run<T>(int seconds, params (string input, double rate, Func<double, double> wave)[] made) where T : DetectorSettings, new()
        {
            var scorings = new Scorings();
            var plugin = new Plugin<T>();
            var entry = new Lorvitor.ComponentModel.AnalysisProtocolEntry(plugin.ID, plugin.Version);
            var settings = plugin.CreateSettings();
            foreach (var input in settings.InputSources)
                input.Type = input.Name;
            entry.ApplySettings(settings);
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Rodent");
            protocol.AddDetector(entry);
            var signals = made.Select(m => (ISignal)new MadeSignal(m.input, m.rate, Enumerable.Range(0, (int)(seconds * m.rate)).Select(i => m.wave(i / m.rate)).ToArray()));
            var analysis = new Analysis(new Recording(null, new Signals(signals.ToArray()), scorings, null, null), new SignalTypeManager(), new IPlugin[] { plugin }, false);
            analysis.Start(protocol, TimeSpan.FromSeconds(10), new Period(T0, TimeSpan.FromSeconds(seconds)), true);
            Assert.Equal(DetectorStatus.Finished, analysis.Entries.Single().Status);
            return scorings.Keys.SelectMany(k => scorings.Queries.Open(k).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers())
                .OrderBy(m => m.Period.From).ToArray();
        }

        private static double Sine(double hz, double t) => Math.Sin(2 * Math.PI * hz * t);

        [Fact]
        public void Spike_train_is_scored_over_a_run_of_spikes_and_not_in_quiet_EEG()
        {
            // 20 s at 1000 Hz: quiet EEG (10 uV), a spike of 0.5 mV and 10 ms every 0.1 s from 10 s to 13 s.
            var marks = Run<Spikes>(20, ("EEG", 1000, t => t >= 10 && t < 13 && t % 0.1 < 0.01 ? 5e-4 * Sine(50, t % 0.1) : 1e-5 * Sine(3, t)));
            var train = Assert.Single(marks, m => FullTypes.Spikes.Train.Equals(m.Key.Type));
            Assert.InRange((train.Period.From - T0).TotalSeconds, 9.9, 10.1);
            Assert.InRange((train.Period.To - T0).TotalSeconds, 12.9, 13.1);
            // 29 of the 30 spikes are marked: the first starts with the train (the scoring keeps one marker of that start).
            Assert.Equal(29, marks.Count(m => FullTypes.Spikes.Spike.Equals(m.Key.Type)));
            Assert.Empty(Run<Spikes>(20, ("EEG", 1000, t => 1e-5 * Sine(3, t))));
        }

    }
}
