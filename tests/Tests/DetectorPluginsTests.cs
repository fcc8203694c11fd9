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
    /// <summary>The newer model's detector plugins, run by the analysis engine as an analysis protocol names them.</summary>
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

        /// <summary>The signal type of an input that a phase checks; any other input's signal type is its name.</summary>
        private static SignalType TypeOf(string input) =>
            input == "flow_press.flow_press" ? SignalTypes.CannulaFlow : new SignalType(input);

        /// <summary>A signal labelled with the detector's input name, of that input's type.</summary>
        private sealed class MadeSignal : Signal
        {
            public MadeSignal(string input, double rate, double[] samples)
                : base(new ChannelTemplate { Label = input, Type = TypeOf(input), SamplingRate = rate })
            {
                // An EMG channel in volts stored as 16-bit samples of 10 nV: the display filter zeroes what is under half a step.
                if (input == "AMG" || input == "LM")
                {
                    ((ChannelTemplate)Info).Format = DataFormat.Int16;
                    ((ChannelTemplate)Info).Scale = 1e-8;
                }
                Sessions.Add(new MadeSession(rate, samples));
            }
        }

        /// <summary>
        /// Runs the plugin's detector over a recording of the given signals as a protocol entry does: its settings'
        /// inputs are each given the signal type of their own name, as a user sets an input's signal type.
        /// </summary>
        private static Marker[] Run(DetectorPlugin plugin, params (string input, double rate, double[] samples)[] signals) =>
            Run(plugin, null, signals);

        private static Marker[] Run(DetectorPlugin plugin, Action<DetectorSettings> configure, params (string input, double rate, double[] samples)[] signals) =>
            Run(plugin, configure, null, signals);

        private static Marker[] Run(DetectorPlugin plugin, Action<DetectorSettings> configure, IRecordingInfo info, params (string input, double rate, double[] samples)[] signals)
        {
            var scorings = new Scorings();
            var recording = new Recording(info, new Signals(signals.Select(s => (ISignal)new MadeSignal(s.input, s.rate, s.samples)).ToArray()),
                scorings, null, null);
            var settings = plugin.CreateSettings();
            foreach (var input in settings.InputSources)
                input.Type = TypeOf(input.Name).ToString();
            configure?.Invoke(settings);
            var entry = new Lorvitor.ComponentModel.AnalysisProtocolEntry(plugin.ID, plugin.Version);
            entry.ApplySettings(settings);
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Detectors");
            protocol.AddDetector(entry);

            var analysis = new Analysis(recording, new SignalTypeManager(), new IPlugin[] { plugin }, false);
            // The period stops a second short of the recording's end: the ECG artifact filter (the limb-movement phase's)
            // reads its reference 50 ms behind the signal and fails on a read that runs to the end.
            double seconds = signals.Max(s => s.samples.Length / s.rate) - 1;
            analysis.Start(protocol, TimeSpan.FromSeconds(30), new Period(T0, TimeSpan.FromSeconds(seconds)), true);
            Assert.Equal(AnalysisEngineStatus.Succeeded, analysis.Status);
            return scorings.Keys
                .SelectMany(k => scorings.Queries.Open(k).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers())
                .OrderBy(m => m.Period.From).ToArray();
        }

        private static readonly Random Noise = new Random(7);

        private static double[] Samples(int count, Func<int, double> value) => Enumerable.Range(0, count).Select(value).ToArray();

        private static void AssertNear(DateTime expected, DateTime actual, double seconds) =>
            Assert.InRange((actual - expected).TotalSeconds, -seconds, seconds);

        [Fact]
        public void The_programs_loader_lists_the_detector_plugins_from_the_Plugins_folder()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(Lorvitor.Detectors.Activity.ActivityDetectorPlugin), typeof(Lorvitor.Detectors.CheyneStokes.CheyneStokesDetectorPlugin),
                typeof(Lorvitor.Detectors.ParadoxicalBreathingDetector.ParadoxicalBreathingDetectorPlugin), typeof(Lorvitor.Detectors.PWA.PulseWaveDetectorPlugin),
                typeof(Lorvitor.DetectorUI.BradyTachyCardia.BradyTachyCardiaAppDetectorPlugin), typeof(Lorvitor.DetectorUI.Position.ManualPositionAppDetectorPlugin),
                typeof(Lorvitor.PSGSleepStageDetector.SleepScoringDetectorPlugin), typeof(Lorvitor.SASSleepStageDetector.SASSleepDetectorPlugin) })
            {
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }

            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.Detector, plugins).Select(p => p.GetType().Name).OrderBy(n => n).ToArray();

            Assert.Equal(new[] { "ActivityDetectorPlugin", "AdvancedSnoringAppDetectorPlugin", "AdvancedSnoringDetectorPlugin", "BradyTachiCardiaDetectorPlugin",
                "BradyTachyCardiaAppDetectorPlugin", "LimbMovementAppDetectorPlugin", "BruxismAppDetectorPlugin", "BruxismDetectorPlugin",
                "CheyneStokesDetectorPlugin", "DesaturationDetectorPlugin", "FlowLimitationDetectorPlugin", "LimbMovementDetectorPlugin",
                "ManualPositionAppDetectorPlugin", "ManualPositionDetectorPlugin", "ParadoxicalBreathingDetectorPlugin", "PositionDetectorPlugin",
                "PTTDropsDetectorPlugin", "PulseArtifactDetectorPlugin", "PulseWaveDetectorPlugin", "RipDetectorPlugin", "SASSleepDetectorPlugin", "SingleBodySourceDetectorPlugin", "SleepScoringDetectorPlugin",
                "XpneaDetectorPlugin" }.OrderBy(n => n), found);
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
    
        [Fact]
        public void Pulse_artifact_and_RIP_detectors_mark_their_artifact_stretches_on_the_signal()
        {
            // Pleth amplitude at 10 Hz: 0, with 5 s in the artifact range (from the minimum 25 up to 250) at 30 s.
            var pleth = Samples(900, i => i >= 300 && i < 350 ? 100 : 0);
            var artifact = Assert.Single(Run(new Lorvitor.Detectors.PulseArtifact.PulseArtifactDetectorPlugin(), ("PulseArtifactFinalSignal", 10, pleth)));
            Assert.Equal(FullTypes.Signal.Artifact, artifact.Key.Type);
            Assert.Equal("PulseArtifactFinalSignal", artifact.Key.Location.ToString());
            AssertNear(T0.AddSeconds(30), artifact.Period.From, 0.2);
            Assert.Empty(Run(new Lorvitor.Detectors.PulseArtifact.PulseArtifactDetectorPlugin(), ("PulseArtifactFinalSignal", 10, Samples(900, i => 300))));

            // Belts at 10 Hz breathing every 4 s; the thorax belt reads 0 for 10 s from 60 s (5 s at least is an artifact).
            Func<int, double> breathing = i => Math.Sin(2 * Math.PI * 0.25 * i / 10.0 + 0.3);
            var found = Run(new Lorvitor.Detectors.RIP.RipDetectorPlugin(),
                ("RipBreathingCorrectedThorax", 10, Samples(1800, i => i >= 600 && i < 700 ? 0 : breathing(i))), ("RipBreathingCorrected", 10, Samples(1800, breathing)));
            var flat = Assert.Single(found);
            Assert.Equal("RipBreathingCorrectedThorax", flat.Key.Location.ToString());
            AssertNear(T0.AddSeconds(60), flat.Period.From, 0.2);
            AssertNear(T0.AddSeconds(70), flat.Period.To, 0.2);
        }

        [Fact]
        public void Position_detector_scores_supine_then_left_from_the_body_angle()
        {
            // Body angle and gravity at 1 Hz: lying on the back (0°) for 60 s, then on the left side (90°) for 60 s.
            var found = Run(new Lorvitor.Detectors.Position.PositionDetectorPlugin(),
                ("PositionIndex", 1, Samples(120, i => i < 60 ? 0 : 90)), ("UprightActigraphy", 1, Samples(120, i => 0.1)))
                .Where(m => m.Period.Duration > TimeSpan.Zero).ToArray();

            Assert.Equal(new[] { FullTypes.Position.Supine, FullTypes.Position.Left }, found.Select(m => m.Key.Type));
            AssertNear(T0.AddSeconds(60), found[1].Period.From, 5);
            AssertNear(T0.AddSeconds(120), found[1].Period.To, 5);
        }

        [Fact]
        public void Position_detector_scores_unknown_from_where_the_body_angle_ends()
        {
            // Lying on the back for 60 s, then no body angle for the last 60 s.
            var found = Run(new Lorvitor.Detectors.Position.PositionDetectorPlugin(),
                ("PositionIndex", 1, Samples(60, i => 0)), ("UprightActigraphy", 1, Samples(120, i => 0.1)))
                .Where(m => m.Period.Duration > TimeSpan.Zero).ToArray();

            Assert.Equal(new[] { FullTypes.Position.Supine, FullTypes.Position.Unknown }, found.Select(m => m.Key.Type));
            AssertNear(T0.AddSeconds(60), found[1].Period.From, 5);
        }

        [Fact]
        public void Apnea_hypopnea_detector_scores_a_pause_in_the_flow()
        {
            // 10 min at 10 Hz of 4 s breaths; the flow sensors stop from 150 s to 170 s while the thorax belt goes on.
            Func<int, double> breathing = i => Math.Sin(2 * Math.PI * i / 40.0);
            Func<int, double> paused = i => i >= 1500 && i < 1700 ? 0 : breathing(i);
            var found = Run(new Lorvitor.Detectors.ApneaHypopnea.XpneaDetectorPlugin(),
                ("Saturation", 1, Samples(600, i => 96)), ("flow_press.flow_press", 10, Samples(6000, paused)), ("Thorax", 10, Samples(6000, breathing)),
                ("NasalPressure", 10, Samples(6000, paused)), ("Thermistor", 10, Samples(6000, paused)));
            var apnea = Assert.Single(found);
            // the thorax belt goes on moving
            Assert.Equal(FullTypes.Apnea.Obstructive, apnea.Key.Type);
            AssertNear(T0.AddSeconds(150), apnea.Period.From, 2);
            AssertNear(T0.AddSeconds(170), apnea.Period.To, 2);

            Assert.Empty(Run(new Lorvitor.Detectors.ApneaHypopnea.XpneaDetectorPlugin(),
                ("Saturation", 1, Samples(600, i => 96)), ("flow_press.flow_press", 10, Samples(6000, breathing)), ("Thorax", 10, Samples(6000, breathing)),
                ("NasalPressure", 10, Samples(6000, breathing)), ("Thermistor", 10, Samples(6000, breathing))));
        }
    
        // 4 s breaths at 10 Hz
        private static readonly Func<int, double> Breathing = i => Math.Sin(2 * Math.PI * i / 40.0);

        [Fact]
        public void Cheyne_Stokes_and_flow_limitation_detectors_score_their_breathing_patterns_in_the_cannula_flow()
        {
            // 10 min of cycles of 40 s of waxing-waning breaths and a 20 s pause: one Cheyne-Stokes period.
            var cycles = Samples(6000, i => (i % 600 < 400 ? Math.Sin(Math.PI * (i % 600) / 400.0) : 0) * Breathing(i));
            var cs = Assert.Single(Run(new Lorvitor.Detectors.CheyneStokes.CheyneStokesDetectorPlugin(), ("CannulaFlow", 10, cycles)));
            Assert.Equal(FullTypes.Breathing.CheyneStokes, cs.Key.Type);
            Assert.InRange((cs.Period.From - T0).TotalSeconds, 60, 120);
            Assert.Empty(Run(new Lorvitor.Detectors.CheyneStokes.CheyneStokesDetectorPlugin(), ("CannulaFlow", 10, Samples(6000, Breathing))));

            // Round breaths for 60 s, then breaths whose inspiration is cut flat at 0.3.
            var breaths = Run(new Lorvitor.Detectors.FlowLimitation.FlowLimitationDetectorPlugin(),
                ("CannulaFlow", 10, Samples(1200, i => i < 600 ? Breathing(i) : Math.Min(0.3, Breathing(i)))));
            Assert.All(breaths.Where(m => m.Period.From < T0.AddSeconds(60)), m => Assert.Equal(FullTypes.Breath.Normal, m.Key.Type));
            Assert.Equal(15, breaths.Count(m => m.Period.From < T0.AddSeconds(60)));
            Assert.True(breaths.Count(m => FullTypes.Breath.Limitation.Equals(m.Key.Type)) >= 3);
            Assert.DoesNotContain(breaths, m => m.Period.From > T0.AddSeconds(60) && FullTypes.Breath.Normal.Equals(m.Key.Type));
        }

        [Fact]
        public void Manual_position_and_PTT_drops_detectors_score_from_their_signals_values()
        {
            // Position index at 1 Hz: 3250 (the supine range) for 60 s, then 2450 (the left range).
            var positions = Run(new Lorvitor.Detectors.Position.ManualPositionDetectorPlugin(), ("Position", 1, Samples(120, i => i < 60 ? 3250 : 2450)))
                .Where(m => m.Period.Duration > TimeSpan.Zero).ToArray();
            Assert.Equal(new[] { FullTypes.Position.Supine, FullTypes.Position.Left }, positions.Select(m => m.Key.Type));
            AssertNear(T0.AddSeconds(59), positions[1].Period.From, 1);

            // PTT at 10 Hz: 250 ms, 20 ms shorter for 8 s from 60 s (a drop of 10 ms at least, 4 s to 20 s long).
            var drop = Assert.Single(Run(new Lorvitor.Detectors.PTT.PTTDropsDetectorPlugin(), ("PTT", 10, Samples(1200, i => i >= 600 && i < 680 ? 0.23 : 0.25))));
            Assert.Equal(FullTypes.PTT.PTTDrop, drop.Key.Type);
            Assert.InRange((drop.Period.From - T0).TotalSeconds, 60, 68);
            Assert.Empty(Run(new Lorvitor.Detectors.PTT.PTTDropsDetectorPlugin(), ("PTT", 10, Samples(1200, i => i >= 600 && i < 680 ? 0.245 : 0.25))));
        }

        [Fact]
        public void Paradoxical_breathing_detector_scores_a_long_stretch_of_out_of_phase_belts()
        {
            // Thorax/abdomen phase angle at 1 Hz: 120° for 60 s from 100 s (40° and 30 s at least), 10° elsewhere.
            var found = Assert.Single(Run(new Lorvitor.Detectors.ParadoxicalBreathingDetector.ParadoxicalBreathingDetectorPlugin(),
                ("Phase", 1, Samples(300, i => i >= 100 && i < 160 ? 120 : 10))));
            Assert.Equal(FullTypes.Breathing.Paradoxical, found.Key.Type);
            AssertNear(T0.AddSeconds(100), found.Period.From, 1);
            AssertNear(T0.AddSeconds(160), found.Period.To, 1);
            Assert.Empty(Run(new Lorvitor.Detectors.ParadoxicalBreathingDetector.ParadoxicalBreathingDetectorPlugin(),
                ("Phase", 1, Samples(300, i => i >= 100 && i < 120 ? 120 : 10))));
        }

        [Fact]
        public void Pulse_wave_detector_scores_an_amplitude_drop_unless_it_falls_in_movement()
        {
            // Pulse-wave amplitude at 10 Hz: 100, falling to 50 over 3 s from 60 s, 4 s low, back up over 3 s.
            var pleth = Samples(1200, i => i < 600 || i >= 700 ? 100 : i < 630 ? 100 - (i - 600) * 50.0 / 30 : i < 670 ? 50 : 50 + (i - 670) * 50.0 / 30);
            var drop = Assert.Single(Run(new Lorvitor.Detectors.PWA.PulseWaveDetectorPlugin(),
                ("PlethChannel", 10, pleth), ("PulseWaveThresholdingSignalChannel", 10, Samples(1200, i => 1))));
            Assert.Equal(FullTypes.PulseWave.Drop, drop.Key.Type);
            AssertNear(T0.AddSeconds(60), drop.Period.From, 1);

            // The thresholding signal under 0.2 from 55 s to 75 s marks movement: the drop there is not scored.
            Assert.Empty(Run(new Lorvitor.Detectors.PWA.PulseWaveDetectorPlugin(),
                ("PlethChannel", 10, pleth), ("PulseWaveThresholdingSignalChannel", 10, Samples(1200, i => i >= 550 && i < 750 ? 0.1 : 1))));
        }
    
        [Fact]
        public void Snoring_detector_scores_snores_and_their_train_against_a_relative_or_an_absolute_threshold()
        {
            // Snore envelope at 100 Hz: 1, with 1 s snores of 20 every 4 s from 32 s to 49 s. Movement exclusion and
            // inhalation sync read streams (Activity, Flow) that the detector's settings do not declare: turned off.
            var snores = Samples(9000, i => { double t = i / 100.0; return t >= 32 && t < 50 && t % 4 < 1 ? 20 : 1; });
            Action<DetectorSettings> alone = s => { var a = (Lorvitor.Detectors.Snoring.AdvancedSnoringDetectorSettings)s; a.ExcludeDuringMovement = false; a.SynchronizeWithInhalation = false; };
            var found = Run(new Lorvitor.Detectors.Snoring.AdvancedSnoringDetectorPlugin(), alone, ("Snores", 100, snores), ("FineMovementDetectorNuisanceFlags", 100, snores));

            Assert.Equal(new[] { 32.0, 36, 40, 44, 48 }, found.Where(m => FullTypes.SnoreBreath.Breath.Equals(m.Key.Type)).Select(m => Math.Round((m.Period.From - T0).TotalSeconds)));
            var train = Assert.Single(found, m => FullTypes.Snore.Train.Equals(m.Key.Type));
            AssertNear(T0.AddSeconds(32), train.Period.From, 0.1);
            AssertNear(T0.AddSeconds(49), train.Period.To, 0.1);

            // The absolute threshold (65 by default) is above these snores.
            Action<DetectorSettings> absolute = s => { alone(s); ((Lorvitor.Detectors.Snoring.AdvancedSnoringDetectorSettings)s).ThresholdType = Lorvitor.Detectors.Snoring.SnoringThresholdType.Absolute; };
            Assert.Empty(Run(new Lorvitor.Detectors.Snoring.AdvancedSnoringDetectorPlugin(), absolute, ("Snores", 100, snores), ("FineMovementDetectorNuisanceFlags", 100, snores)));
        }
    
        // EMG at 200 Hz in volts: 30 Hz activity of 2 µV, and of 20 µV (or `burst`) where `active` holds.
        private static double[] Emg(int seconds, Func<double, bool> active, double burst = 20e-6) =>
            Samples(seconds * 200, i => { double t = i / 200.0; return (active(t) ? burst : 2e-6) * Math.Sin(2 * Math.PI * 30 * t); });

        [Fact]
        public void Limb_movement_detector_scores_leg_EMG_bursts_and_joins_a_series_into_a_PLM()
        {
            // 1.5 s bursts every 20 s from 30 s to 110 s (a series of five) and one alone at 250 s.
            var leg = Emg(300, t => new[] { 30, 50, 70, 90, 110, 250 }.Any(b => t >= b && t < b + 1.5), 50e-6);
            var found = Run(new Lorvitor.Detectors.LimbMovement.LimbMovementDetectorPlugin(), ("LM", 200, leg));

            var plm = Assert.Single(found, m => FullTypes.LimbMovements.Periodic.Equals(m.Key.Type));
            AssertNear(T0.AddSeconds(30), plm.Period.From, 0.2);
            AssertNear(T0.AddSeconds(111.5), plm.Period.To, 0.2);
            Assert.Equal(new[] { 30.0, 50, 70, 90, 110 }, found.Where(m => FullTypes.LimbMovement.PeriodicTwitch.Equals(m.Key.Type)).Select(m => Math.Round((m.Period.From - T0).TotalSeconds)));
            var alone = Assert.Single(found, m => FullTypes.LimbMovement.Twitch.Equals(m.Key.Type));
            AssertNear(T0.AddSeconds(250), alone.Period.From, 0.2);

            Assert.Empty(Run(new Lorvitor.Detectors.LimbMovement.LimbMovementDetectorPlugin(), ("LM", 200, Emg(300, t => false))));
        }

        [Fact]
        public void Bruxism_detector_scores_phasic_bursts_as_an_episode_and_a_long_burst_as_tonic()
        {
            // Chin EMG: 0.5 s bursts every 2 s from 150 s to 157 s, and a 5 s burst at 200 s.
            var chin = Emg(240, t => t >= 150 && t < 158 && (t - 150) % 2 < 0.5 || t >= 200 && t < 205);
            var found = Run(new Lorvitor.Detectors.Bruxism.BruxismDetectorPlugin(), ("AMG", 200, chin));

            Assert.Equal(new[] { 150.0, 152, 154, 156, 200 }, found.Where(m => FullTypes.BruxismBurst.Burst.Equals(m.Key.Type)).Select(m => Math.Round((m.Period.From - T0).TotalSeconds)));
            var phasic = Assert.Single(found, m => FullTypes.Bruxism.Phasic.Equals(m.Key.Type));
            AssertNear(T0.AddSeconds(150), phasic.Period.From, 0.2);
            AssertNear(T0.AddSeconds(156.5), phasic.Period.To, 0.2);
            var tonic = Assert.Single(found, m => FullTypes.Bruxism.Tonic.Equals(m.Key.Type));
            AssertNear(T0.AddSeconds(205), tonic.Period.To, 0.2);

            Assert.Empty(Run(new Lorvitor.Detectors.Bruxism.BruxismDetectorPlugin(), ("AMG", 200, Emg(240, t => false))));
        }

        [Fact]
        public void Single_body_source_detector_tells_the_recording_whether_belt_and_PSG_breathe_together()
        {
            // 34 min (16 epochs of 120 s, 15 needed): the thorax belt at 10 Hz and the PSG selection at 20 Hz, both breathing every 4 s.
            Func<double, double[]> breathing = rate => Samples((int)(2040 * rate), i => Math.Sin(2 * Math.PI * 0.25 * i / rate));
            var info = new RecordingInfo();
            Assert.Empty(Run(new Lorvitor.Detectors.SingleBodySource.SingleBodySourceDetectorPlugin(), null, info,
                ("RipBreathingCorrectedThorax", 10, breathing(10)), ("PolysomnogramSelection", 20, breathing(20))));
            var day = Assert.Single(info.SingleBodySourceInfo);
            Assert.Equal(Lorvitor.ComponentModel.Status.SingleBodySourceStatus.SameBody, day.Status);

            // A PSG signal of irregular noise, unrelated to the belt, is another body's.
            var other = new RecordingInfo();
            Run(new Lorvitor.Detectors.SingleBodySource.SingleBodySourceDetectorPlugin(), null, other,
                ("RipBreathingCorrectedThorax", 10, breathing(10)), ("PolysomnogramSelection", 20, Samples(40800, i => Noise.NextDouble() * 2 - 1)));
            Assert.Equal(Lorvitor.ComponentModel.Status.SingleBodySourceStatus.DifferentBody, Assert.Single(other.SingleBodySourceInfo).Status);

            // Without a belt the recording is told the inputs are missing.
            var none = new RecordingInfo();
            Run(new Lorvitor.Detectors.SingleBodySource.SingleBodySourceDetectorPlugin(), null, none, ("PolysomnogramSelection", 20, breathing(20)));
            Assert.Equal(Lorvitor.ComponentModel.Status.SingleBodySourceStatus.InsufficeintInputStreams, Assert.Single(none.SingleBodySourceInfo).Status);
        }

        [Fact]
        public void CNN_sleep_staging_scores_each_30_s_epoch_and_no_epoch_whose_model_window_lacks_a_channel()
        {
            // The plugin's 13 channels at 200 Hz for 5 min. The model is the stand-in (stubs/MicrosoftMLTensorFlow), which
            // scores the five stages alike: the first, Wake, is each epoch's stage.
            var channels = new[] { "EKG", "EMG", "EOGx", "EOGy", "EOG", "ECG", "Thermal", "AUX", "MIC", "C3-A2", "C3-LER", "C3-M2", "C4-A1" };
            Func<string, int, double, (string, double, double[])> channel = (name, seconds, rate) => (name, rate, Samples((int)(seconds * rate), i => Math.Sin(i / 20.0)));
            var plugin = new Lorvitor.PSGSleepStageDetector.SleepScoringDetectorPlugin();

            var stages = Run(plugin, channels.Select(c => channel(c, 301, 200)).ToArray());
            Assert.Equal(Enumerable.Range(0, 10).Select(e => T0.AddSeconds(30 * e)), stages.Select(m => m.Period.From));
            Assert.All(stages, m => Assert.Equal(FullTypes.Sleep.Wake, m.Key.Type));
            // the confidence of the last stage
            Assert.Equal("0.20", stages[0].Properties.Last().Value);

            // MIC stops at 150 s: an epoch whose 5-epoch model window holds a failed read gets no stage.
            stages = Run(plugin, channels.Select(c => channel(c, c == "MIC" ? 150 : 301, 200)).ToArray());
            Assert.Equal(new[] { 0.0, 30, 60 }, stages.Select(m => (m.Period.From - T0).TotalSeconds));

            // An EEG sampled at 100 Hz, not the model's 200 Hz: the detector does not run.
            Assert.Empty(Run(plugin, channels.Select(c => channel(c, 301, c == "C3-A2" ? 100 : 200)).ToArray()));

            // The home-test (SAS) plugin stages the same way from its 8 belt and nasal-pressure channels.
            var sas = new[] { "Chest RIP AC", "Chest RIP DC", "Abdomen RIP AC", "Abdomen RIP DC", "Inductance AC", "Inductance DC", "Nasal pressure AC", "Nasal pressure DC" };
            Assert.Equal(10, Run(new Lorvitor.SASSleepStageDetector.SASSleepDetectorPlugin(), sas.Select(c => channel(c, 301, 200)).ToArray())
                .Count(m => FullTypes.Sleep.Wake.Equals(m.Key.Type)));
        }
    }
}
