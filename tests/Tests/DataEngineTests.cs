using System;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DataEngine.SignalTyping;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    public class DataEngineTests
    {
        /// <summary>A made session holding its samples in memory (the test's source signal).</summary>
        private sealed class MadeSession : Session
        {
            private readonly double[] _samples;

            public MadeSession(double[] samples, double samplingRate, double startSeconds = 0)
                : base(new DateTime(2020, 1, 1).AddSeconds(startSeconds), samplingRate, false) { _samples = samples; }

            public override DateTime StopTime => StartTime.AddSeconds(_samples.Length / SamplingRate);
            public override long NumberOfSamples => _samples.Length;

            public override double[] ReadSamples(long index, long length, ReadOptions options)
            {
                long from = Math.Max(0, index), to = Math.Min(_samples.Length, index + length);
                return to <= from ? new double[0] : _samples.Skip((int)from).Take((int)(to - from)).ToArray();
            }
        }

        private static double[] Ramp(int n) => Enumerable.Range(0, n).Select(i => (double)i).ToArray();

        [Fact]
        public void SignalFilterSession_compensates_the_filter_delay()
        {
            // A symmetric 3-tap FIR (delay 1 sample) leaves a ramp unchanged once the delay is taken off.
            var source = new MadeSession(Ramp(50), 10);
            var filtered = new SignalFilterSession(source, new FIRFilter(new DoubleVector(new[] { 0.25, 0.5, 0.25 })));

            double[] samples = filtered.ReadSamples(10, 20, ReadOptions.None);

            Assert.Equal(20, samples.Length);
            for (int i = 0; i < 20; i++)
                Assert.Equal(10 + i, samples[i], 9);
            Assert.Equal(source.SamplingRate, filtered.SamplingRate);
        }

        [Fact]
        public void LinearCombinationSession_weights_its_inputs()
        {
            // A derived signal from two inputs: 1 x first - 0.5 x second, sample by sample.
            var a = new MadeSession(new double[] { 4, 6, 8, 10 }, 100);
            var b = new MadeSession(new double[] { 2, 2, 4, 8 }, 100);
            var combined = new LinearCombinationSession(new ISession[] { a, b }, new[] { 1.0, -0.5 });

            Assert.Equal(new double[] { 3, 5, 6, 6 }, combined.ReadSamples(0, 4, ReadOptions.None));
            Assert.Throws<ArgumentException>(() => new LinearCombinationSession(new ISession[] { a, b }, new[] { 1.0 }));
        }

        [Fact]
        public void Resampler_turns_100_Hz_into_50_Hz()
        {
            // Expected 50 Hz, the device delivers 100 Hz: every second sample comes out, through the
            // anti-aliasing filter; a slow 1 Hz sine keeps its shape, delayed by the filter.
            var resampler = new Resampler(50);
            resampler.UpdateSamplingRate(100);
            double[] input = Enumerable.Range(0, 400).Select(i => Math.Sin(2 * Math.PI * i / 100.0)).ToArray();

            double[] output = resampler.GetResampledSamples(input);

            Assert.Equal(200, output.Length);
            double delay = resampler.Delay.TotalSeconds;
            for (int k = 50; k < 200; k += 7)
                Assert.InRange(output[k] - Math.Sin(2 * Math.PI * (k / 50.0 - delay)), -0.01, 0.01);
        }

        [Fact]
        public void SignalCache_merges_contiguous_data_and_drops_the_oldest()
        {
            var cache = new SignalCache(150);
            cache.InsertData(100, Enumerable.Range(100, 100).Select(i => (double)i).ToArray());
            cache.InsertData(200, Enumerable.Range(200, 100).Select(i => (double)i).ToArray());

            // 200 samples merged, only the newest 150 kept: 150..299.
            Assert.Equal(150, cache.StartIndex);
            Assert.Equal(299, cache.EndIndex);
            Assert.Equal(new double[] { 290, 291, 292, 293, 294, 295, 296, 297, 298, 299 }, cache.GetData(290, 50));
            Assert.Empty(cache.GetData(120, 5));
        }

        [Fact]
        public void SignalTypeManager_registers_each_type_once_and_finds_it()
        {
            var registry = new SignalTypeManager();
            SignalType c3 = registry.AddType("EEG", "C3", "A2");
            SignalType again = registry.AddType("EEG", "C3", "A2");
            registry.AddType("EEG", "O1", "A2");
            registry.AddType("ECG", "II", "");

            Assert.Same(c3, again);
            Assert.Equal(3, registry.Types.Length);
            Assert.Same(c3, registry.FindType(c3.FullType.ToUpperInvariant()));
            Assert.Equal(new[] { "ECG", "EEG" }, registry.MainTypes.OrderBy(t => t));
            Assert.Equal(new[] { "C3", "O1" }, registry.FindSubTypes("eeg").OrderBy(t => t));
            Assert.True(registry.RemoveType(c3.FullType));
            Assert.Null(registry.FindType(c3.FullType));
        }

        [Fact]
        public void InMemorySession_keeps_the_newest_samples_and_scales_them()
        {
            // A live buffer of 1 s at 5 Hz (5 slots), scale 0.5: raw shorts are stored, values read back.
            var session = new InMemorySession(new DateTime(2020, 1, 1), 5, TimeSpan.FromSeconds(1), 0.5);
            session.Write(new double[] { 1, 2, 3, 4, 5, 6, 7 });

            Assert.Equal(7, session.NumberOfSamples);
            // The two oldest samples are gone and read as zero; the rest come back as written.
            Assert.Equal(new double[] { 0, 0, 3, 4, 5, 6, 7 }, session.ReadSamples(0, 10, ReadOptions.None));
            Assert.Equal(new DateTime(2020, 1, 1).AddSeconds(7 / 5.0), session.StopTime);
        }

        [Fact]
        public void InMemorySession_reads_the_asked_samples_while_another_thread_writes()
        {
            // Sample k holds k % 30000; a read of the last five written must give those or, if
            // already dropped, zeros, never later samples.
            var session = new InMemorySession(new DateTime(2020, 1, 1), 100, TimeSpan.FromSeconds(1), 1);
            var writer = System.Threading.Tasks.Task.Run(() => { for (int k = 0; k < 2000000; k++) session.Write(new double[] { k % 30000 }); });
            string wrong = null;
            while (!writer.IsCompleted && wrong == null)
            {
                long index = session.NumberOfSamples - 5;
                if (index < 0) continue;
                var read = session.ReadSamples(index, 5, ReadOptions.None);
                for (int i = 0; i < 5 && wrong == null; i++)
                    if (read[i] != 0 && read[i] != (index + i) % 30000) wrong = $"sample {index + i} read as {read[i]}";
            }
            writer.Wait();
            Assert.Null(wrong);
        }

        [Fact]
        public void AverageSession_gives_one_mean_per_epoch()
        {
            // 10 Hz ramp 0..39, 1 s epochs: epoch k averages samples 10k..10k+9.
            var source = new MadeSession(Ramp(40), 10);
            var average = new AverageSession(source, TimeSpan.FromSeconds(1), false);

            Assert.Equal(new[] { 4.5, 14.5, 24.5, 34.5 }, average.ReadSamples(0, 4, ReadOptions.None));
        }


        [Fact]
        public void RereferenceSession_subtracts_the_reference_aligned_in_time()
        {
            // The input starts 1 s (10 samples) before the reference; the derived session starts at
            // the later start and gives input - reference there: (10 + k) - 10 = k.
            var input = new MadeSession(Ramp(50), 10);
            var reference = new MadeSession(Enumerable.Repeat(10.0, 40).ToArray(), 10, startSeconds: 1);
            var derived = new RereferenceSession(new ISession[] { input, reference });

            Assert.Equal(reference.StartTime, derived.StartTime);
            Assert.Equal(new double[] { 0, 1, 2, 3, 4 }, derived.ReadSamples(0, 5, ReadOptions.None));
        }

        [Fact]
        public void ReverseSession_maps_index_0_to_its_start_and_back()
        {
            // A 2 s session 5 s into a 20 s signal is mirrored to start 13 s in; index 0 is its start.
            var session = new MadeSession(Ramp(20), 10, startSeconds: 5);
            var signal = Answering<ISignal>.Make(new System.Collections.Generic.Dictionary<string, object>
            {
                ["get_StartTime"] = new DateTime(2020, 1, 1),
                ["get_StopTime"] = new DateTime(2020, 1, 1).AddSeconds(20),
            });
            var reverse = new ReverseSession(session, signal);

            Assert.Equal(new DateTime(2020, 1, 1).AddSeconds(13), reverse.StartTime);
            Assert.Equal(reverse.StartTime, reverse.IndexToDate(0));
            Assert.Equal(5, reverse.DateToIndex(reverse.IndexToDate(5)));
        }

        [Fact]
        public void LorvitorAudioLoader_reads_the_header_of_a_file_that_starts_with_its_magic()
        {
            // Magic, version, then records (id, size, data): hash, can play, sampling rate, time stamp; 256 starts the sound.
            var stream = new System.IO.MemoryStream();
            var writer = new System.IO.BinaryWriter(stream);
            writer.Write(System.Text.Encoding.ASCII.GetBytes("LORVITOR_Audio"));
            writer.Write((short)1);
            writer.Write((short)1); writer.Write((short)4); writer.Write(System.Text.Encoding.ASCII.GetBytes("abcd"));
            writer.Write((short)4); writer.Write((short)2); writer.Write((short)1);
            writer.Write((short)3); writer.Write((short)4); writer.Write(8000);
            writer.Write((short)2); writer.Write((short)15); writer.Write(System.Text.Encoding.ASCII.GetBytes("20200101T120000"));
            writer.Write((short)256);
            long dataPosition = stream.Position;
            writer.Write(new byte[] { 1, 2, 3 });
            writer.Flush();

            var header = BraneRix.DataEngine.FileFormat.LorvitorAudioLoader.LoadHeader(new System.IO.BinaryReader(stream));

            Assert.NotNull(header);
            Assert.Equal(8000, header.SamplingRate);
            Assert.Equal(new DateTime(2020, 1, 1, 12, 0, 0), header.TimeStamp);
            Assert.Equal(dataPosition, header.DataPosition);
        }

        [Fact]
        public void SetTimeCommand_sends_key_code_and_microseconds_since_1970()
        {
            var command = new BraneRix.DataEngine.DeviceSupport.SetTimeCommand { Clock = new DateTime(1970, 1, 1).AddSeconds(1), Key = 3 };

            // key, SET_TIME (0x0A), then 1,000,000 us as 8 bytes, low byte first.
            Assert.Equal(new byte[] { 3, 0x0A, 0x40, 0x42, 0x0F, 0, 0, 0, 0, 0 }, command.CreateCommand());
        }

        [Fact]
        public void StreamUploader_splits_a_file_into_PutFileCommands_of_250_bytes_closed_by_an_empty_one()
        {
            var uploader = new BraneRix.DataEngine.DeviceSupport.StreamUploader("a.txt");
            uploader.Process(new string('x', 600));
            var commands = uploader.GetCommands();

            Assert.Equal(new[] { 17 + 250, 17 + 250, 17 + 100, 17 }, commands.Select(c => c.Size));
            // key 0, PUT_FILE (6), chunk 2 low byte first, name, data
            var bytes = commands[2].CreateCommand();
            Assert.Equal(new byte[] { 0, 6, 2, 0, 0, 0, (byte)'a' }, bytes.Take(7));
            Assert.Equal((byte)'x', bytes[2 + 17]);
        }

        [Fact]
        public void FragmentedStream_takes_an_empty_write_and_seeks_back_from_the_end()
        {
            var stream = new BraneRix.DataEngine.DeviceSupport.FragmentedStream();
            stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
            stream.Write(new byte[0], 0, 0);
            stream.Write(new byte[] { 4, 5 }, 0, 2);

            // A negative offset from the end moves back, as for any Stream.
            Assert.Equal(3, stream.Seek(-2, System.IO.SeekOrigin.End));
            var buffer = new byte[2];
            Assert.Equal(2, stream.Read(buffer, 0, 2));
            Assert.Equal(new byte[] { 4, 5 }, buffer);
        }
    }
}
