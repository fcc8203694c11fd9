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
    /// <summary>075's theta and sleep-scoring phases, 076's spike-train phase and 073's large-animal staging. Their detectors check a licence when made (unlicensed here: they
    /// refuse), so the runs begin behind it: a protocol entry runs the phase through the engine in a detector of the test.</summary>
    [Collection("PluginLoader")]
    public class RodentPhasesTests
    {
        private static readonly DateTime T0 = new DateTime(2026, 1, 1, 22, 0, 0);

        // The settings' input names are hidden strings (no description is had): the test's settings name them plainly.
        public class Theta : ThetaSettings
        {
            protected override void CreateInputSources() => AddInputSource(new InputSourceDescription("Theta", "Theta", "", "Theta", "", true));
        }

        public class Scoring : RodentSleepScoringSettings
        {
            protected override void CreateInputSources()
            {
                foreach (var name in new[] { "EEG", "Theta", "EMG", "Activity" })
                    AddInputSource(new InputSourceDescription(name, name, "", name, "", name == "EEG"));
            }
        }

        public class Spikes : BraneRix.RodentEEGDetectors.SpikeTrainDetectorSettings
        {
            public Spikes() { UseFixedThreshold = true; }
            protected override void CreateInputSources() => AddInputSource(new InputSourceDescription("EEG", "EEG", "", "EEG", "", true));
        }

        public class Detector<T> : DetectorBase<T> where T : DetectorSettings
        {
            private static object Make(Type type, params object[] args) => Activator.CreateInstance(type,
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, args, null);
            private static readonly System.Reflection.Assembly Rodent = typeof(ThetaSettings).Assembly, Large = typeof(BraneRix.LargeAnimals.Analysis.LargeAnimalSleepDetectorSettings).Assembly;

            protected override void Initialize()
            {
                if (typeof(T) == typeof(Theta))
                    AddPhase((IAnalysisPhase)Make(Rodent.GetType("BraneRix.RodentDetectors.ThetaDetectionPhase"), Settings));
                else if (typeof(T) == typeof(Scoring))
                    AddPhase((IAnalysisPhase)Make(Rodent.GetType("BraneRix.RodentDetectors.RodentSleepScoringPhase"), Settings));
                else if (typeof(T) == typeof(Spikes))
                    AddPhase((IAnalysisPhase)Make(typeof(Spikes).BaseType.Assembly.GetType("SpikeTrainAnalysisPhase"), Settings));
                else
                {
                    // 073's SleepDetector's phases, in its order, over one shared state.
                    var state = Make(Large.GetType("SleepRecording"));
                    foreach (var phase in new[] { "PowerbandAnalysisPhase", "StatisticsPhase", "SleepStaging", "SleepScoringPhase" })
                        AddPhase((IAnalysisPhase)Make(Large.GetType(phase), Settings, state));
                }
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
        public void Theta_is_scored_where_theta_outweighs_delta_and_not_in_delta()
        {
            // 1 min at 200 Hz: a 2 Hz delta wave, 7 Hz theta from 20 s to 40 s.
            var marker = Assert.Single(Run<Theta>(60, ("Theta", 200, t => t >= 20 && t < 40 ? Sine(7, t) : Sine(2, t))));
            Assert.Equal(new Period(T0.AddSeconds(20), T0.AddSeconds(40)), marker.Period);
            Assert.Equal(FullTypes.Signal.Theta, marker.Key.Type);
            Assert.Empty(Run<Theta>(60, ("Theta", 200, t => Sine(2, t))));
        }

        [Fact]
        public void Each_10_s_epoch_is_staged_from_EMG_activity_delta_theta_and_artifact()
        {
            // Six epochs: moving (EMG and activity high), awake still (EMG high), delta EEG, theta, an EEG spike of 2 mV,
            // and a quiet epoch of neither delta nor theta (12 Hz).
            Func<double, int> epoch = t => (int)(t / 10);
            var stages = Run<Scoring>(60,
                ("EEG", 200, t => epoch(t) == 4 && t % 10 < 0.01 ? 2e-3 : 1e-4 * Sine(epoch(t) == 2 ? 2 : epoch(t) == 5 ? 12 : 7, t)),
                ("Theta", 200, t => 1e-4 * Sine(epoch(t) == 3 ? 7 : 2, t)),
                ("EMG", 200, t => (epoch(t) < 2 ? 1e-4 : 1e-6) * Sine(50, t)),
                ("Activity", 10, t => epoch(t) == 0 ? 1 : 0.01));
            Assert.Equal(Enumerable.Range(0, 6).Select(i => T0.AddSeconds(10 * i)), stages.Select(m => m.Period.From));
            Assert.Equal(new[] { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.Wake, FullTypes.Sleep.SWS, FullTypes.Sleep.Paradoxical,
                FullTypes.Sleep.Artifact, FullTypes.Sleep.Wake }, stages.Select(m => m.Key.Type));
        }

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

        [Fact]
        public void Large_animal_staging_runs_its_phases_over_a_made_night()
        {
            // 10 min at 100 Hz: EEG of 10 uV at 20 Hz with a busy EMG (awake), then 100 uV delta with a quiet EMG (asleep).
            var marks = Run<BraneRix.LargeAnimals.Analysis.LargeAnimalSleepDetectorSettings>(600,
                ("SomeEMGChannel1", 100, t => t < 300 ? 1e-5 * Sine(20, t) : 1e-4 * Sine(1.5, t)),
                ("SomeEMGChannel2", 100, t => (t < 300 ? 5e-5 : 1e-6) * Sine(40, t)));
            // Each 10 s epoch gets one stage. (Its fuzzy staging, whose weighed values were paired from the part's hidden
            // names, gives this made night Wake throughout.)
            Assert.Equal(Enumerable.Range(0, 60).Select(i => new Period(T0.AddSeconds(10 * i), TimeSpan.FromSeconds(10))), marks.Select(m => m.Period));
            Assert.All(marks, m => Assert.StartsWith("sleep-", m.Key.Type.ToString()));
        }

        [Fact]
        public void The_sleep_scoring_and_theta_detectors_cannot_be_made_with_their_hidden_input_names()
        {
            // Their settings' inputs are named by hidden strings, which KnownInputs can't describe: making the settings
            // (in the detector's base, before its licence check) fails, so the engine skips their protocol entries.
            foreach (DetectorPlugin plugin in new DetectorPlugin[] { new RodentSleepScoringDetectorPlugin(), new ThetaDetectorPlugin() })
                Assert.IsType<KeyNotFoundException>(Assert.ThrowsAny<Exception>(() => plugin.CreateDetector()).InnerException);
        }
    }
}
