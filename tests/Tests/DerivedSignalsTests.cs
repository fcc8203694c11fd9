using System;
using System.IO;
using System.Linq;
using System.Threading;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using Xunit;

namespace Tests
{
    [Collection("PluginLoader")] // PluginLoader's cache is process-wide
    public class DerivedSignalsTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        private sealed class MadeSession : Session
        {
            private readonly double[] _samples;
            public MadeSession(double[] samples, double rate) : base(Start, rate, false) { _samples = samples; }
            public override DateTime StopTime => StartTime.AddSeconds(_samples.Length / SamplingRate);
            public override long NumberOfSamples => _samples.Length;
            public override double[] ReadSamples(long index, long length, ReadOptions options)
            {
                long from = Math.Max(0, index), to = Math.Min(_samples.Length, index + length);
                return to <= from ? new double[0] : _samples.Skip((int)from).Take((int)(to - from)).ToArray();
            }
        }

        private sealed class MadeSignal : Signal
        {
            public MadeSignal(SignalType type, double rate, double[] samples, string unit = "")
                : base(new ChannelTemplate { Label = type.ToString(), Type = type, SamplingRate = rate, Unit = unit, Scale = 1 })
            {
                Sessions.Add(new MadeSession(samples, rate));
            }
        }

        /// <summary>Creates the plugin's signal over the made inputs as the recording's signal list does, and reads its first session.</summary>
        static double[] Derive(IDerivedSignalPlugin plugin, params ISignal[] inputs)
        {
            var signal = (IDerivedSignal)plugin.CreateSignal();
            Assert.True(((ISignalsProvider)signal).SetSignals(new Signals(inputs)));
            Assert.True(signal.Initialize());
            if (signal is ICachedDerivedSignal cached)
                for (int i = 0; i < 200 && (cached.IsProcessing || signal.Sessions.Count == 0); i++) Thread.Sleep(50);
            var session = signal.Sessions.Items.First();
            return session.ReadSamples(0, session.NumberOfSamples, ReadOptions.None);
        }

        [Fact]
        public void The_programs_loader_lists_the_32_standard_derived_signals_from_the_Plugins_folder()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(StandardDerivedSignalPlugins).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            IPlugin[] found;
            try { found = PluginLoader.LoadPlugins(PluginType.DerivedSignal, plugins); }
            finally { cache.SetValue(null, null); }

            Assert.Equal(32, found.Length);
            Assert.Equal(StandardDerivedSignalPlugins.GetAll().Select(p => p.ID).OrderBy(i => i), found.Select(p => p.ID).OrderBy(i => i));
            Assert.All(found.Cast<IDerivedSignalPlugin>(), p => Assert.True(p.IsAutomatic));
        }

        [Fact]
        public void The_RIP_sum_adds_the_abdomen_and_chest_belts()
        {
            var abdomen = new MadeSignal(SignalType.Parse("Abdomen", "Belt"), 10, new double[] { 1, 2, 3, 4, 5, 6 });
            var chest = new MadeSignal(SignalType.Parse("Chest", "Belt"), 10, new double[] { 10, 20, 30, 40, 50, 60 });

            Assert.Equal(new double[] { 11, 22, 33, 44, 55 }, Derive(new RipBeltSumSignalPlugin(), abdomen, chest));
        }

        [Fact]
        public void Audio_dB_is_the_level_in_decibels_relative_to_20_micropascal_or_to_full_scale()
        {
            var pascal = new MadeSignal(SignalTypes.AudioVolume, 1, new[] { 0.02, 2e-5, 0.0 }, "dB");
            Assert.Equal(new[] { 60.0, 0, 0 }, Derive(new AudioDBSignalPlugin(), pascal).Select(v => Math.Round(v, 6)));

            var level = new MadeSignal(SignalTypes.AudioVolume, 1, new[] { 1.0, 0.001 });
            Assert.Equal(new[] { 144.0, 84 }, Derive(new AudioDBSignalPlugin(), level).Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void Heart_rate_of_an_ECG_beating_once_a_second_is_60()
        {
            const double rate = 200;
            var ecg = Enumerable.Range(0, (int)(rate * 30)).Select(i => (i % (int)rate) < 4 ? 1.0 : 0.0).ToArray();

            var hr = Derive(new HeartRateSignalPlugin(), new MadeSignal(SignalTypes.EKG, rate, ecg, "mV"));

            var steady = hr.Skip(hr.Length / 3).Where(v => !double.IsNaN(v)).ToArray();
            Assert.NotEmpty(steady);
            Assert.All(steady, v => Assert.InRange(v, 59, 61));
        }

        [Fact]
        public void A_recording_with_thorax_and_abdomen_belts_opened_through_the_program_lists_the_RIP_sum()
        {
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var type in new[] { SignalType.Parse("Chest", "Belt"), SignalType.Parse("Abdomen", "Belt") })
            {
                var template = new ChannelTemplate { Type = type, Label = type.MainType, SamplingRate = 10, Format = DataFormat.Int16, Scale = 1, HASH = "rec-1" };
                var written = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
                written.CreateSession(Start);
                Assert.True(written.ActiveSession.Write(Enumerable.Range(0, 100).Select(i => (double)(i % 10)).ToArray()));
                written.ActiveSession.Close();
                written.Dispose();
            }
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            var plugins = new BraneRix.UI.Core.AppPlugins(StandardDerivedSignalPlugins.GetAll());
            var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new Lorvitor.PriraRa.LorvitorFileFormat(), plugins, false);
            manager.Load(CancellationToken.None).Wait();

            var signals = manager.Recording.Signals;
            for (int i = 0; i < 100 && signals[SignalType.Parse("Derived", "RIPSum")] == null; i++) Thread.Sleep(100);
            var sum = signals[SignalType.Parse("Derived", "RIPSum")];
            Assert.NotNull(sum);
            Assert.Equal(new double[] { 0, 2, 4, 6 }, sum.Sessions.Items.First().ReadSamples(0, 4, ReadOptions.None));
            foreach (var s in signals.OfType<IDisposable>()) s.Dispose();
        }
    }
}
