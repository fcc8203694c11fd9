/*
 * Tests that run derived-signal plugins on made inputs and check the values they produce. Each
 * MadeSignal holds a single MadeSession that serves samples from an array at a fixed rate. Derive
 * creates a plugin's signal, gives it the inputs through ISignalsProvider.SetSignals, initializes
 * it, waits for cached signals and reads the first session. Custom does the same for
 * user-configurable signals with 4 s epochs, an input added by Add and an optional settings
 * callback. Other tests go through the plugin loader, a full load of written recording files, and
 * the derived-signal dialog page. Tests in the "PluginLoader" collection are not run in parallel
 * with each other, and the loader's static cache is reset here.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;
using Xunit;

namespace Tests
{
    [Collection("PluginLoader")]
    public partial class DerivedSignalsTests
    {
        /// <summary>
        /// Common start time of every made session and of the written recording.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// An in-memory session that serves a fixed array of samples at the given rate.
        /// </summary>
        private sealed class MadeSession : Session
        {
            private readonly double[] _samples;
            public MadeSession(double[] samples, double rate) : base(Start, rate, false) { _samples = samples; }
            /// <summary>
            /// The length in seconds is the sample count divided by the rate. For example, 600
            /// samples at 100 Hz end 6 s after the start.
            /// </summary>
            public override DateTime StopTime => StartTime.AddSeconds(_samples.Length / SamplingRate);
            public override long NumberOfSamples => _samples.Length;
            /// <summary>
            /// Clamps the requested window to the array. Index -5 with length 10 over 6 samples
            /// reads samples 0 to 4. A window wholly outside the array returns an empty array and
            /// does not throw.
            /// </summary>
            public override double[] ReadSamples(long index, long length, ReadOptions options)
            {
                long from = Math.Max(0, index), to = Math.Min(_samples.Length, index + length);
                return to <= from ? new double[0] : _samples.Skip((int)from).Take((int)(to - from)).ToArray();
            }
        }

        /// <summary>
        /// A one-session channel built from a type, a rate and samples. Label and name default to
        /// the type's text, and the pressure flow and snore tests pass their own name.
        /// </summary>
        private sealed class MadeSignal : Signal
        {
            public MadeSignal(SignalType type, double rate, double[] samples, string unit = "", string name = null)
                : base(new ChannelTemplate { Label = type.ToString(), Name = name ?? type.ToString(), Type = type, SamplingRate = rate, Unit = unit, Scale = 1 })
            {
                // The only session, so Derive's First() reads these samples.
                Sessions.Add(new MadeSession(samples, rate));
            }
        }

        /// <summary>Creates the plugin's signal over the made inputs as the recording's signal list does, and reads its first session.</summary>
        static double[] Derive(IDerivedSignalPlugin plugin, params ISignal[] inputs)
        {
            var signal = (IDerivedSignal)plugin.CreateSignal();
            // SetSignals returns false when the inputs do not suit the plugin.
            // Units_angles_and_differences_of_made_channels relies on this for a kPa input.
            Assert.True(((ISignalsProvider)signal).SetSignals(new Signals(inputs)));
            Assert.True(signal.Initialize());
            // Cached signals compute in the background. This polls at most 200 × 50 ms = 10 s
            // while the signal is still processing or has no session. If it is still not ready
            // after that, First() throws and the test fails.
            if (signal is ICachedDerivedSignal cached)
                for (int i = 0; i < 200 && (cached.IsProcessing || signal.Sessions.Count == 0); i++) Thread.Sleep(50);
            var session = signal.Sessions.Items.First();
            return session.ReadSamples(0, session.NumberOfSamples, ReadOptions.None);
        }

        [Fact]
        public void The_programs_loader_lists_the_standard_and_user_configurable_derived_signals_from_the_Plugins_folder()
        {
            // A Plugins folder under a random temp directory, so the scan sees only the two copied
            // assemblies.
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var assembly in new[] { typeof(StandardDerivedSignalPlugins).Assembly, typeof(CustomDerivedSignalPlugin).Assembly })
            {
                // CodeBase is a file URI; LocalPath turns it into a path that File.Copy accepts.
                var dll = new Uri(assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }
            // PluginLoader keeps its loaded plugins in the static _plugins field. It is cleared
            // before loading so this folder is actually scanned, and cleared again in finally so
            // later tests do not get these instances.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            IDerivedSignalPlugin[] found;
            try { found = PluginLoader.LoadPlugins(PluginType.DerivedSignal, plugins).Cast<IDerivedSignalPlugin>().ToArray(); }
            finally { cache.SetValue(null, null); }

            // IsAutomatic separates the standard plugins. Their IDs must match
            // StandardDerivedSignalPlugins.GetAll exactly, and sorting both sides makes the
            // comparison ignore order.
            var standard = found.Where(p => p.IsAutomatic).ToArray();
            Assert.Equal(StandardDerivedSignalPlugins.GetAll().Select(p => p.ID).OrderBy(i => i), standard.Select(p => p.ID).OrderBy(i => i));
            var custom = found.Except(standard).ToArray();
            // the newer part's 24 and the 5 only the older one has
            Assert.Equal(29, custom.Length);
            // Every plugin that is not automatic must be a user-configurable one.
            Assert.All(custom, p => Assert.IsAssignableFrom<Lorvitor.ApplicationModel.ICustomDerivedSignalPlugin>(p));
        }

        [Fact]
        public void The_RIP_sum_adds_the_abdomen_and_chest_belts()
        {
            var abdomen = new MadeSignal(SignalType.Parse("Abdomen", "Belt"), 10, new double[] { 1, 2, 3, 4, 5, 6 });
            var chest = new MadeSignal(SignalType.Parse("Chest", "Belt"), 10, new double[] { 10, 20, 30, 40, 50, 60 });

            // Sums are taken sample by sample: 1+10=11 up to 5+50=55. The output holds five values
            // from six input samples.
            Assert.Equal(new double[] { 11, 22, 33, 44, 55 }, Derive(new RipBeltSumSignalPlugin(), abdomen, chest));
        }

        /// <summary>
        /// At 25 Hz one breath is 100 samples and the minute is 1500 samples. At 200 Hz it is 800
        /// and 12000.
        /// </summary>
        static double[] Breathing(double rate, double amplitude, double offset = 0) =>
            // 15 breaths a minute for 60 s
            Enumerable.Range(0, (int)(rate * 60)).Select(i => offset + amplitude * Math.Sin(2 * Math.PI * 0.25 * i / rate)).ToArray();

        /// <summary>
        /// Counts neighbouring pairs whose signs differ, with zero counted as non-negative. A
        /// 15-a-minute sine crosses twice a breath, so over 56 s it crosses about 28 times.
        /// </summary>
        static int Crossings(double[] values) => values.Zip(values.Skip(1), (a, b) => a < 0 != b < 0 ? 1 : 0).Sum();

        [Fact]
        public void The_belt_signals_follow_the_raw_inductance_at_their_rates()
        {
            // Both belts get the same checks, with plugins in the order AC, fast, DC, inductance
            // fast.
            foreach (var (raw, plugins) in new[]
            {
                (SignalTypes.ThoraxBeltRaw, new IDerivedSignalPlugin[] { new ThoraxAcSignalPlugin(), new ThoraxFastSignalPlugin(), new ThoraxDcSignalPlugin(), new ThoraxInductanceFastSignalPlugin() }),
                (SignalTypes.AbdomenBeltRaw, new IDerivedSignalPlugin[] { new AbdomenAcSignalPlugin(), new AbdomenFastSignalPlugin(), new AbdomenDcSignalPlugin(), new AbdomenInductanceFastSignalPlugin() }),
            })
            {
                // A 200 Hz raw inductance: a swing of 1e-8 on a level of 2e-6.
                var belt = new MadeSignal(raw, 200, Breathing(200, 1e-8, 2e-6));
                var ac = Derive(plugins[0], belt);
                var fast = Derive(plugins[1], belt);
                // a quarter of a second's 8 samples each
                Assert.Equal(60 * 25, ac.Length);
                // The fast signal keeps the 200 Hz rate (12000 samples), while AC comes out at 25
                // Hz (1500).
                Assert.Equal(60 * 200, fast.Length);
                // movement: around zero, twice a breath
                Assert.InRange(Crossings(ac.Skip(100).ToArray()), 26, 28);
                Assert.InRange(Crossings(fast.Skip(800).ToArray()), 26, 28);
                // The level of 2e-6 is 200 times the swing, so both level outputs stay above zero.
                foreach (var dc in new[] { Derive(plugins[2], belt), Derive(plugins[3], belt) })
                    // inductance: a level that never crosses zero
                    Assert.All(dc, v => Assert.True(v > 0));
            }
        }

        [Fact]
        public void Pressure_derivations_split_level_and_swing_and_take_the_set_pressure()
        {
            var raw = new MadeSignal(SignalTypes.RawPressure, 100, Breathing(100, 1, 1));
            // The DC derivation returns the raw samples unchanged.
            Assert.Equal(Breathing(100, 1, 1), Derive(new PressureDcSignalPlugin(), raw));
            var ac = Derive(new PressureAcSignalPlugin(), raw);
            // After the first 10 s (1000 samples at 100 Hz), the swing averages to about zero once
            // its level of 1 is removed.
            Assert.InRange(ac.Skip(1000).Average(), -0.05, 0.05);
            // A steady mask pressure of 8 gives a set pressure of 8.
            Assert.Equal(new double[] { 8, 8, 8 }, Derive(new SetPressureSignalPlugin(), new MadeSignal(SignalTypes.MaskPressure, 10, Enumerable.Repeat(8.0, 600).ToArray())).Take(3));

            var flattening = Derive(new FlatteningSignalPlugin(), new MadeSignal(SignalType.Parse("Resp.Pressure", "Tracheal"), 25, Breathing(25, 1)));
            Assert.All(flattening, v => Assert.InRange(v, 0, 1));
            // The flow input is a plain "Resp.Pressure" channel named "Pressure". Its output
            // crosses zero twice a breath after the first 4 s.
            var flow = Derive(new PressureFlowSignalPlugin(), new MadeSignal(SignalType.Parse("Resp.Pressure"), 25, Breathing(25, 1), "", "Pressure"));
            Assert.InRange(Crossings(flow.Skip(100).ToArray()), 26, 28);

            // snore: the raw pressure's fast vibration (30 Hz) passes the 5 Hz high-pass, its level does not
            var vibration = Enumerable.Range(0, 6000).Select(i => 5 + Math.Sin(2 * Math.PI * 30 * i / 100.0)).ToArray();
            // A 30 Hz sine on a level of 5, sampled at 100 Hz. Between 10 s and 50 s the output
            // still peaks at about 1 but averages about 0: the sine remains and the level is gone.
            var snore = Derive(new PressureSnoreSignalPlugin(), new MadeSignal(SignalType.Parse("PressurePlugIn", "RawPressureLeft"), 100, vibration, "", "OneChannelIPAPFilterPlugInName"));
            Assert.InRange(snore.Skip(1000).Take(4000).Max(), 0.95, 1.05);
            Assert.InRange(snore.Skip(1000).Take(4000).Average(), -0.05, 0.05);
        }

        [Fact]
        public void Units_angles_and_differences_of_made_channels()
        {
            // 75 mmHg gives 9999.18 Pa and 40 mmHg gives 5332.89 Pa, about 133.32 Pa per mmHg.
            Assert.Equal(9999.18, Math.Round(Derive(new TcO2PascalSignalPlugin(), new MadeSignal(SignalTypes.TcO2, 1, Enumerable.Repeat(75.0, 60).ToArray(), "mmHg"))[0], 2));
            Assert.Equal(5332.89, Math.Round(Derive(new TcCO2PascalSignalPlugin(), new MadeSignal(SignalTypes.TcCO2, 1, Enumerable.Repeat(40.0, 60).ToArray(), "mmHg"))[0], 2));
            // A TcO2 input already in kPa is refused by SetSignals.
            Assert.False(((ISignalsProvider)new TcO2PascalSignalPlugin().CreateSignal()).SetSignals(new Signals(new ISignal[] { new MadeSignal(SignalTypes.TcO2, 1, new double[60], "kPa") })));

            var x = new MadeSignal(SignalType.Parse("Acceleration.3", "X"), 10, new double[600]);
            var y = new MadeSignal(SignalType.Parse("Acceleration.3", "Y"), 10, Enumerable.Repeat(1.0, 600).ToArray());
            // With x = 0 and y = 1 the position angle is 180 degrees.
            Assert.All(Derive(new GravityPositionSignalPlugin(), x, y), v => Assert.Equal(180, v, 6));
            var still = new ISignal[] { new MadeSignal(SignalType.Parse("Accel", "X"), 10, new double[600]), new MadeSignal(SignalType.Parse("Accel", "Y"), 10, new double[600]),
                new MadeSignal(SignalType.Parse("Accel", "Z"), 10, Enumerable.Repeat(1.0, 600).ToArray()) };
            // A still sensor (only Z = 1) gives zero activity.
            Assert.All(Derive(new GravityActivitySignalPlugin(), still), v => Assert.Equal(0, v, 6));
            // the Z axis
            Assert.All(Derive(new GravityElevationSignalPlugin(), still), v => Assert.Equal(1, v, 6));
            // |(3,4)| = 5, |(6,8)| = 10, |(6,8)| = 10. The changes are 5 and 0, which give 50 and
            // 0, so three inputs yield two outputs.
            var moving = new ISignal[] { new MadeSignal(SignalType.Parse("Accel", "X"), 10, new double[] { 3, 6, 6 }), new MadeSignal(SignalType.Parse("Accel", "Y"), 10, new double[] { 4, 8, 8 }),
                new MadeSignal(SignalType.Parse("Accel", "Z"), 10, new double[3]) };
            // 10 x the change of |(x, y)|
            Assert.Equal(new double[] { 50, 0 }, Derive(new GravityActivitySignalPlugin(), moving));

            var e1 = new MadeSignal(SignalTypes.EOG_E1, 100, Enumerable.Repeat(3.0, 600).ToArray());
            var e3 = new MadeSignal(SignalTypes.EOG_E3, 100, Enumerable.Repeat(1.0, 600).ToArray());
            // E1 at 3 minus E3 at 1 gives 2.
            Assert.All(Derive(new EmgTemporalisLeftSignalPlugin(), e1, e3), v => Assert.Equal(2, v, 6));
            var pleth = new MadeSignal(SignalTypes.Pleth, 100, Enumerable.Range(0, 6000).Select(i => Math.Sin(2 * Math.PI * i / 100.0)).ToArray());
            // pulse amplitude: peak to trough
            Assert.All(Derive(new PWASignalPlugin(), pleth).Skip(300), v => Assert.Equal(2, v, 2));
        }

        [Fact]
        public void The_RIP_rate_phase_and_calibrated_belts()
        {
            // The 0.25 Hz breathing sine reads as 15 breaths a minute.
            Assert.All(Derive(new RespRateSignalPlugin(), new MadeSignal(SignalTypes.RIPSum, 25, Breathing(25, 1))), v => Assert.Equal(15, v, 6));
            var abdomen = new MadeSignal(SignalType.Parse("AbdomenCal"), 25, Breathing(25, 1));
            // A thorax belt opposite to the abdomen reads 180 degrees. A same-sign thorax of twice
            // the amplitude reads 0, so amplitude does not change the phase.
            Assert.All(Derive(new RipBeltPhaseSignalPlugin(), abdomen, new MadeSignal(SignalType.Parse("ThoraxCal"), 25, Breathing(25, -1))), v => Assert.Equal(180, v, 6));
            Assert.All(Derive(new RipBeltPhaseSignalPlugin(), abdomen, new MadeSignal(SignalType.Parse("ThoraxCal"), 25, Breathing(25, 2))), v => Assert.Equal(0, v, 6));

            // 0, 0.5, 1, ... 49.5: half a unit per sample.
            var ramp = Enumerable.Range(0, 100).Select(i => 0.5 * i).ToArray();
            var belt = new MadeSignal(SignalType.Parse("Abdomen", "Belt"), 10, ramp);
            // With AbdomenCal at 1, the first three outputs are the ramp plus one: 0+1, 0.5+1,
            // 1+1.
            Assert.Equal(new[] { 1, 1.5, 2 }, Derive(new RipSumCalibratedSignalPlugin(), belt, new MadeSignal(SignalTypes.AbdomenCal, 10, Enumerable.Repeat(1.0, 100).ToArray())).Take(3));
            // low-passed at 2 Hz first: away from the edges
            Assert.All(Derive(new RipFlowCalibratedSignalPlugin(), new MadeSignal(SignalTypes.RIPSumCal, 10, ramp)).Skip(20).Take(50), v => Assert.Equal(5, v, 2));
            // RIP flow: the weighted (0.7 / 0.3) belt derivative, scaled by the K target: 2 x (0.7 x 1 + 0.3 x 2) per second
            var flow = Derive(new RipBeltFlowSignalPlugin(), new MadeSignal(SignalType.Parse("Abdomen", "Belt"), 25, Enumerable.Range(0, 1500).Select(i => i / 25.0).ToArray()),
                new MadeSignal(SignalType.Parse("Chest", "Belt"), 25, Enumerable.Range(0, 1500).Select(i => 2 * i / 25.0).ToArray()),
                new MadeSignal(SignalType.Parse("RIPSum", "Target"), 1, Enumerable.Repeat(2.0, 60).ToArray()));
            // The abdomen rises 1 a second and the chest 2, which gives 2.6. Samples 200 to 1199
            // (8 s to 48 s) are checked.
            Assert.All(flow.Skip(200).Take(1000), v => Assert.Equal(2.6, v, 2));
            // K: the thorax-to-abdomen gain at which belts moving against each other cancel (here thorax = -2 x abdomen)
            var k = Derive(new RipKSignalPlugin(), new MadeSignal(SignalTypes.ThoraxBeltAC, 25, Enumerable.Range(0, 25 * 180).Select(i => -2 * Math.Sin(2 * Math.PI * 0.25 * i / 25)).ToArray()),
                new MadeSignal(SignalTypes.AbdomenBeltAC, 25, Enumerable.Range(0, 25 * 180).Select(i => Math.Sin(2 * Math.PI * 0.25 * i / 25)).ToArray()));
            // Only the last value is checked, after 180 s of input.
            Assert.InRange(k.Last(), 1.9, 2.1);
            // With K at 2, the ThoraxCal ramp 0, 0.5, 1 gives 0, 1, 2: the ramp doubled.
            Assert.Equal(new[] { 0, 1, 2.0 }, Derive(new RipAbdomenCalibratedSignalPlugin(), new MadeSignal(SignalTypes.K, 10, Enumerable.Repeat(2.0, 100).ToArray()),
                new MadeSignal(SignalType.Parse("ThoraxCal"), 10, ramp)).Take(3));
        }

        [Fact]
        public void Audio_dB_is_the_level_in_decibels_relative_to_20_micropascal_or_to_full_scale()
        {
            // 20·log10(0.02 / 2e-5) = 20 × 3 = 60 dB. 2e-5 Pa gives 0 dB, and a zero input also
            // gives 0 rather than minus infinity.
            var pascal = new MadeSignal(SignalTypes.AudioVolume, 1, new[] { 0.02, 2e-5, 0.0 }, "dB");
            Assert.Equal(new[] { 60.0, 0, 0 }, Derive(new AudioDBSignalPlugin(), pascal).Select(v => Math.Round(v, 6)));

            var level = new MadeSignal(SignalTypes.AudioVolume, 1, new[] { 1.0, 0.001 });
            // With no unit, 1.0 gives 144 dB and 0.001 gives 144 - 60 = 84 dB.
            Assert.Equal(new[] { 144.0, 84 }, Derive(new AudioDBSignalPlugin(), level).Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void Heart_rate_of_an_ECG_beating_once_a_second_is_60()
        {
            const double rate = 200;
            // A 4-sample pulse at the start of each 200-sample second, for 30 s.
            var ecg = Enumerable.Range(0, (int)(rate * 30)).Select(i => (i % (int)rate) < 4 ? 1.0 : 0.0).ToArray();

            var hr = Derive(new HeartRateSignalPlugin(), new MadeSignal(SignalTypes.EKG, rate, ecg, "mV"));

            // The first third (10 s) and any NaN values are left out. Every remaining value must
            // lie within one beat a minute of 60.
            var steady = hr.Skip(hr.Length / 3).Where(v => !double.IsNaN(v)).ToArray();
            Assert.NotEmpty(steady);
            Assert.All(steady, v => Assert.InRange(v, 59, 61));
        }

        [Fact]
        public void A_recording_with_thorax_and_abdomen_belts_opened_through_the_program_lists_the_RIP_sum()
        {
            // A fresh temp directory for the written channel files.
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var type in new[] { SignalType.Parse("Chest", "Belt"), SignalType.Parse("Abdomen", "Belt") })
            {
                // Both channels share HASH "rec-1" and hold 100 Int16 samples at 10 Hz: 0..9,
                // twice over.
                var template = new ChannelTemplate { Type = type, Label = type.MainType, SamplingRate = 10, Format = DataFormat.Int16, Scale = 1, HASH = "rec-1" };
                var written = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
                written.CreateSession(Start);
                Assert.True(written.ActiveSession.Write(Enumerable.Range(0, 100).Select(i => (double)(i % 10)).ToArray()));
                written.ActiveSession.Close();
                written.Dispose();
            }
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            // The scan takes the written .bin files, with storage on the same directory.
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            var plugins = new BraneRix.UI.Core.AppPlugins(StandardDerivedSignalPlugins.GetAll());
            // The load manager is given only the standard derived plugins, and the test waits for
            // Load to finish.
            var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new Lorvitor.PriraRa.LorvitorFileFormat(), plugins, false);
            manager.Load(CancellationToken.None).Wait();

            var signals = manager.Recording.Signals;
            // The derived RIPSum is polled for up to 100 × 100 ms = 10 s after the load returns.
            for (int i = 0; i < 100 && signals[SignalType.Parse("Derived", "RIPSum")] == null; i++) Thread.Sleep(100);
            var sum = signals[SignalType.Parse("Derived", "RIPSum")];
            Assert.NotNull(sum);
            // Chest plus abdomen, sample by sample: 0+0, 1+1, 2+2, 3+3.
            Assert.Equal(new double[] { 0, 2, 4, 6 }, sum.Sessions.Items.First().ReadSamples(0, 4, ReadOptions.None));
            foreach (var s in signals.OfType<IDisposable>()) s.Dispose();
        }

        /// <summary>Derives a user-configurable signal from one made input as the derived-signal dialog does (4 s epochs), and reads its first session.</summary>
        static double[] Custom(IDerivedSignalPlugin plugin, ISignal input, Action<ISignal> settings = null)
        {
            var signal = (DerivedSignalBase)plugin.CreateSignal();
            // Epoch signals get 4 s epochs, so a 16 s input gives four values.
            if (signal is IEpochSignal epochs) epochs.EpochDuration = TimeSpan.FromSeconds(4);
            // Settings are applied before the input is added and before Initialize runs.
            settings?.Invoke(signal);
            signal.Add(input);
            Assert.True(signal.Initialize());
            var session = signal.Sessions.Items.FirstOrDefault();
            // Returns null when the signal has no session, as with the malformed formula.
            return session?.ReadSamples(0, session.NumberOfSamples, ReadOptions.None);
        }

        /// <summary>16 s at 256 Hz of a 10 Hz sine of amplitude 1 (no sample at a zero crossing), raised by the offset in its second half.</summary>
        static MadeSignal Eeg(double secondHalfOffset) => new MadeSignal(SignalType.Parse("EEG", "C3"), 256,
            Enumerable.Range(0, 4096).Select(i => Math.Sin(2 * Math.PI * 10 * i / 256.0 + 0.3) + (i < 2048 ? 0 : secondHalfOffset)).ToArray());

        /// <summary>
        /// Rounds to two decimals so epoch values compare with the expected arrays.
        /// </summary>
        static double[] Round(double[] values) => values.Select(v => Math.Round(v, 2)).ToArray();

        [Fact]
        public void The_epoch_statistics_summarise_each_4_s_epoch()
        {
            var eeg = Eeg(3);
            // The sine averages to 0 over whole cycles, so the means are 0 and 3.
            Assert.Equal(new double[] { 0, 0, 3, 3 }, Round(Custom(new MeanSignalPlugin(), eeg)));
            Assert.Equal(new double[] { 0, 0, 3, 3 }, Round(Custom(new MedianSignalPlugin(), eeg)));
            // The peaks are 1 and 1 + 3 = 4, and the troughs are -1 and -1 + 3 = 2.
            Assert.Equal(new double[] { 1, 1, 4, 4 }, Round(Custom(new MaxSignalPlugin(), eeg)));
            Assert.Equal(new double[] { -1, -1, 2, 2 }, Round(Custom(new MinSignalPlugin(), eeg)));
            Assert.Equal(new double[] { 2, 2, 2, 2 }, Round(Custom(new PeakToPeakSignalPlugin(), eeg)));
            // A unit sine has a standard deviation of 1/√2 ≈ 0.71 and a variance of 0.5, whatever
            // the offset.
            Assert.Equal(new double[] { 0.71, 0.71, 0.71, 0.71 }, Round(Custom(new StdSignalPlugin(), eeg)));
            Assert.Equal(new double[] { 0.5, 0.5, 0.5, 0.5 }, Round(Custom(new VarianceSignalPlugin(), eeg)));
            // RMS is √0.5 ≈ 0.71, and with the offset √(9 + 0.5) ≈ 3.08.
            Assert.Equal(new double[] { 0.71, 0.71, 3.08, 3.08 }, Round(Custom(new RMSSignalPlugin(), eeg)));
            // 1024 samples an epoch
            Assert.Equal(new double[] { 0, 0, 3072, 3072 }, Round(Custom(new SumSignalPlugin(), eeg)));
            // mean x 4 s
            Assert.Equal(new double[] { 0, 0, 12, 12 }, Round(Custom(new IntegralSignalPlugin(), eeg)));
            // 10 Hz × 4 s × 2 gives 80 crossings. Raised by 3, the sine never reaches zero.
            Assert.Equal(new double[] { 80, 80, 0, 0 }, Round(Custom(new ZeroCrossingsSignalPlugin(), eeg)));
        }

        [Fact]
        public void Derivative_inversion_formula_and_moving_average_work_sample_by_sample()
        {
            var ramp = new MadeSignal(SignalType.Parse("EEG", "C3"), 10, Enumerable.Range(0, 300).Select(i => 0.5 * i).ToArray());
            // 0.5 a sample at 10 Hz
            Assert.All(Custom(new DerivativeSignalPlugin(), ramp), v => Assert.Equal(5, v, 9));
            // Each sample is negated: 0, -0.5, -1.
            Assert.Equal(new[] { 0, -0.5, -1 }, Custom(new InvertedSignalPlugin(), ramp).Take(3));
            // 2·0+1, 2·0.5+1, 2·1+1.
            Assert.Equal(new[] { 1.0, 2, 3 }, Custom(new TransformSignalPlugin(), ramp, s => ((TransformSignal)s).Expression = "2*x+1").Take(3));
            var level = new MadeSignal(SignalType.Parse("EEG", "C3"), 10, Enumerable.Repeat(2.0, 300).ToArray());
            // after its 10 s window
            Assert.All(Custom(new MovingAverageSignalPlugin(), level).Skip(100), v => Assert.Equal(2, v, 6));

            // a malformed formula does not compile: the signal gets no session
            Assert.Null(Custom(new TransformSignalPlugin(), ramp, s => ((TransformSignal)s).Expression = "2*x+"));
        }

        [Fact]
        public void The_filters_remove_the_mains_hum_and_the_fast_waves()
        {
            // A 60 Hz sine on a level of 1, at 256 Hz.
            var hum = new MadeSignal(SignalType.Parse("EEG", "C3"), 256, Enumerable.Range(0, 4096).Select(i => 1 + Math.Sin(2 * Math.PI * 60 * i / 256.0)).ToArray());
            // Between 4 s and 12 s (samples 1024 to 3071), only the level of about 1 remains.
            Assert.All(Custom(new PowerlineFilterSignalPlugin(), hum).Skip(1024).Take(2048), v => Assert.InRange(v, 0.95, 1.05));
            // The 10 Hz sine of Eeg(0) is reduced to about zero between 4 s and 12 s.
            Assert.All(Custom(new FIRFilterSignalPlugin(), Eeg(0)).Skip(1024).Take(2048), v => Assert.InRange(v, -0.05, 0.05));
        }

        [Fact]
        public void The_spectra_of_a_10_Hz_sine_peak_in_the_alpha_band()
        {
            var eeg = Eeg(0);
            static int Peak(double[] values) => Array.IndexOf(values, values.Max());

            var periodogram = Custom(new PeriodogramSignalPlugin(), eeg);
            // 0.25 Hz bins
            Assert.Equal(40, Peak(periodogram.Take(periodogram.Length / 4).ToArray()));
            // 200 bins to 128 Hz
            Assert.InRange(Peak(Custom(new ARSpectrumSignalPlugin(), eeg).Take(200).ToArray()), 15, 16);
            // delta, theta, alpha, beta
            Assert.Equal(2, Peak(Custom(new PeriodogramPowerbandsSignalPlugin(), eeg).Take(4).ToArray()));

            // Sets the band limits on whichever of the two powerband signal types the plugin made,
            // and returns the first epoch's value.
            double Band(IDerivedSignalPlugin plugin, double low, double high) => Custom(plugin, eeg, s =>
            {
                if (s is PeriodogramPowerbandSignal p) { p.Low = low; p.High = high; }
                if (s is DFTPowerbandSignal d) { d.Low = low; d.High = high; }
            })[0];
            // Alpha (8–12 Hz) power must exceed delta (0.5–4 Hz) power a hundredfold, for both the
            // periodogram and the DFT.
            Assert.True(Band(new PeriodogramPowerbandSignalPlugin(), 8, 12) > 100 * Band(new PeriodogramPowerbandSignalPlugin(), 0.5, 4));
            Assert.True(Band(new DFTPowerbandSignalPlugin(), 8, 12) > 100 * Band(new DFTPowerbandSignalPlugin(), 0.5, 4));

            var ratio = Custom(new PowerRatioSignalPlugin(), eeg, s =>
            {
                var r = (PowerRatioSignal)s;
                r.NumeratorLow = 8; r.NumeratorHigh = 12; r.DenumeratorLow = 0.5; r.DenumeratorHigh = 4;
            });
            // Alpha over delta exceeds 100 in every epoch.
            Assert.All(ratio, v => Assert.True(v > 100));
            // (delta + theta - alpha - beta) / all
            Assert.All(Custom(new ZRatioSignalPlugin(), eeg), v => Assert.InRange(v, -1, -0.95));
        }

        [Fact]
        public void The_older_twins_point_counts_peaks_and_missing_sample_substitution()
        {
            // 16 s at 10 Hz with 4 missing samples in the first 4 s epoch
            var samples = Enumerable.Range(0, 160).Select(i => i % 10 == 3 && i < 40 ? double.NaN : 1.0).ToArray();
            var gaps = new MadeSignal(SignalType.Parse("EEG", "C3"), 10, samples);
            // The gaps fall at samples 3, 13, 23 and 33, all in the first 40-sample epoch, so that
            // epoch counts 4 bad, 36 good and 40 in total.
            Assert.Equal(new double[] { 4, 0, 0, 0 }, Custom(new BadPointsSignalPlugin(), gaps));
            Assert.Equal(new double[] { 36, 40, 40, 40 }, Custom(new GoodPointsSignalPlugin(), gaps));
            Assert.Equal(new double[] { 40, 40, 40, 40 }, Custom(new TotalPointsSignalPlugin(), gaps));
            // Sample 3, the first gap, becomes 7.5, and its neighbours stay 1.
            Assert.Equal(new[] { 1, 1, 1, 7.5, 1 }, Custom(new NanSubstitutionSignalPlugin(), gaps, s => ((NanSubstitutionSignal)s).SubstitutionValue = 7.5).Take(5));

            // the sine's positive half-waves: 39 whole, and one cut at each epoch edge
            Assert.Equal(new double[] { 41, 41, 41, 41 }, Custom(new PeaksSignalPlugin(), Eeg(0)));
        }

        [Fact]
        public void Interpolation_fills_a_gap_after_a_leading_gap_with_nothing_before_it()
        {
            // 16 s at 10 Hz of a ramp, missing its first 3 samples (nothing valid before them) and samples 20 to 22
            var gaps = new MadeSignal(SignalType.Parse("EEG", "C3"), 10, Enumerable.Range(0, 160).Select(i => i < 3 || (i >= 20 && i < 23) ? double.NaN : i).ToArray());
            // Samples 0–2 have no valid sample before them. Samples 20–22 lie between 19 and 23.
            var filled = Custom(new NanSubstitutionSignalPlugin(), gaps, s => ((NanSubstitutionSignal)s).SubstitutionType = NanSubstitutionSignal.NanSubstitutionType.Interpolate);
            // The inner gap is filled linearly with 20, 21, 22.
            Assert.Equal(new double[] { 19, 20, 21, 22, 23 }, filled.Skip(19).Take(5).Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void The_derived_signal_dialog_lists_the_29_and_opens_the_epoch_editor_on_the_mean()
        {
            // The manager holds the standard plugins plus an instance of every concrete
            // CustomDerivedSignalPlugin exported by the custom assembly.
            var plugins = new Lorvitor.DataManagementFW.CustomDerivedSignalsManager(StandardDerivedSignalPlugins.GetAll()
                .Concat(typeof(CustomDerivedSignalPlugin).Assembly.GetExportedTypes().Where(t => !t.IsAbstract && typeof(CustomDerivedSignalPlugin).IsAssignableFrom(t))
                .Select(t => (IPlugin)Activator.CreateInstance(t))).ToArray());
            // A fake settings object that answers only Powerbands, with the standard bands.
            var settings = Answering<IAppSettings>.Make(new System.Collections.Generic.Dictionary<string, object> { ["get_Powerbands"] = PowerbandDescription.StandardBands });
            var bridge = new BraneRix.UI.Forms.Settings.CustomDerivedSignalBridge { EpochSize = TimeSpan.FromSeconds(30), InputSignals = new ISignal[] { Eeg(0) } };
            using (var form = new System.Windows.Forms.Form())
            using (var page = new BraneRix.UI.Forms.Settings.CustomDerivedSignalPage(settings, plugins, bridge))
            {
                form.Controls.Add(page);
                form.Show();
                page.OnSetActive();
                // Pumps pending messages so the shown page has built its controls before they are
                // searched.
                System.Windows.Forms.Application.DoEvents();

                var list = All(page).OfType<System.Windows.Forms.ListView>().Single();
                Assert.Equal(29, list.Items.Count);
                // The bridge holds the mean plugin, and exactly one epoch editor is open on the
                // page.
                Assert.Equal("BraneRix.MeanSignal", bridge.Plugin.ID);
                Assert.Single(All(page).OfType<Lorvitor.DerivedSignals.CustomDerivedSignals.UI.GeneralEpochSignalEditor>());
                // every plugin's editor control opens on the page (its resources load), shows and applies its signal's settings
                foreach (var plugin in plugins.CustomDerivedSignals)
                    using (var editor = plugin.CreateEditControl(PowerbandDescription.StandardBands))
                    {
                        var edit = Assert.IsAssignableFrom<Lorvitor.ApplicationModel.IDerivedSignalEditor>(editor);
                        var signal = plugin.CreateSignal();
                        // Welch is set on the signal before the editor gets it, so the later check
                        // shows that Apply keeps the signal's own window.
                        if (signal is PeriodogramSignal periodogram) periodogram.SignalWindow = BraneRix.SignalProcessing.Windowing.WindowType.Welch;
                        edit.DerivedSignals = new[] { signal };
                        edit.InputSignals = new ISignal[] { Eeg(0) };
                        edit.EpochDuration = TimeSpan.FromSeconds(30);
                        form.Controls.Add(editor);
                        // The editor is placed on the shown form, and messages are pumped, before
                        // Initialize and Apply run.
                        System.Windows.Forms.Application.DoEvents();
                        edit.Initialize();
                        edit.Apply();
                        // the list's window is the signal's own, both ways
                        if (signal is PeriodogramSignal shown)
                            Assert.Equal(BraneRix.SignalProcessing.Windowing.WindowType.Welch, shown.SignalWindow);
                    }
            }
        }

        /// <summary>
        /// Depth-first list of every descendant: each control, followed by all of its own
        /// descendants.
        /// </summary>
        static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control parent) =>
            parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }
}
