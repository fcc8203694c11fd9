using System;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using Lorvitor.CommonUtilities;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Lorvitor.SystemUtilities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class RecordingFormatTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Writes one signal through the program's own writer and returns its .bin path.</summary>
        static string WriteSignal(string dir, SignalType type, string label, double rate, DataFormat format, double[] samples)
        {
            var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = format, Scale = 0.5, Offset = 1, HASH = "rec-1" };
            var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(Start);
            Assert.True(signal.ActiveSession.Write(samples));
            signal.ActiveSession.Close();
            var path = signal.Path;
            signal.Dispose();
            return path;
        }

        /// <summary>Reads a .bin file back the way the program's loaders do: header, channel template, sessions.</summary>
        static LorvitorSignal3 ReadSignal(string path)
        {
            var reader = FileReader.GetFileReader(path, false);
            var header = LorvitorLoader2.LoadHeader(reader);
            var template = header.GetChannelTemplate(reader);
            var sessions = header.GetSessions(reader, template);
            return new LorvitorSignal3(path, template, sessions, header.GetSamplingRatePosition(), reader);
        }

        [Fact]
        public void WrittenSignalsReadBackWithTheirTypesRatesAndSamples()
        {
            var dir = NewFolder();
            var thorax = Enumerable.Range(0, 250).Select(i => 1 + 0.5 * (i % 40 - 20)).ToArray();
            var pulse = Enumerable.Range(0, 30).Select(i => 60.0 + i).ToArray();
            var thoraxPath = WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 25, DataFormat.Int16, thorax);
            var pulsePath = WriteSignal(dir, SignalTypes.AbdomenBeltAC, "Abdomen", 3, DataFormat.Int32, pulse);
            Assert.Equal(2, Directory.GetFiles(dir, "*.bin").Length);

            using (var read = ReadSignal(thoraxPath))
            {
                Assert.Equal(SignalTypes.ThoraxBeltAC, read.Info.Type);
                Assert.Equal("Thorax", read.Info.Label);
                Assert.Equal(25, read.SamplingRate);
                var session = read.Sessions.Items.Single();
                Assert.Equal(Start, session.StartTime);
                Assert.Equal(thorax, session.ReadSamples(0, thorax.Length, ReadOptions.None));
            }
            using (var read = ReadSignal(pulsePath))
            {
                Assert.Equal(SignalTypes.AbdomenBeltAC, read.Info.Type);
                Assert.Equal(3, read.SamplingRate);
                Assert.Equal(pulse, read.Sessions.Items.Single().ReadSamples(0, pulse.Length, ReadOptions.None));
            }
        }
        [Fact]
        public void RecordingUtilitiesWriteDetailsAndSignalTextOfAWrittenRecording()
        {
            var dir = NewFolder();
            var thorax = Enumerable.Range(0, 50).Select(i => 0.5 * i).ToArray();
            var path = WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, DataFormat.Int16, thorax);
            var signal = ReadSignal(path);
            var recording = new Recording(new RecordingInfo(), new Signals(new ISignal[] { signal }),
                new Lorvitor.ScoringEngine.Scorings(), new MediaChannels(), new[] { path });
            var output = NewFolder();

            RecordingUtilities.ExportRecordingInfoAsJson(recording, output);
            Assert.True(RecordingUtilities.ExportSignals(recording, SignalTypes.ThoraxBeltAC.ToString(), output));
            Assert.False(RecordingUtilities.ExportSignals(recording, SignalTypes.AbdomenBeltAC.ToString(), output));
            signal.Dispose();

            var details = JObject.Parse(File.ReadAllText(Path.Combine(output, "details.json")));
            var info = (JObject)details["SignalInfoList"].Single();
            Assert.Equal("Thorax", (string)info["Label"]);
            Assert.Equal(path, (string)info["FilePath"]);
            var session = info["Sessions"].Single();
            Assert.Equal(10.0, (double)session["SamplingRate"]);
            Assert.Equal(50, (long)session["NumberOfSamples"]);
            var text = File.ReadAllLines(Path.Combine(output, SignalTypes.ThoraxBeltAC + ".txt"));
            Assert.Equal(thorax, text.Select(l => double.Parse(l, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
        }
        [Fact]
        public void RecordingCreatorMakesOneFilePerTemplateChannelAndAFreshDownloadFolder()
        {
            var dir = NewFolder();
            var template = new RecordingTemplate();
            template.Channels.Add(new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 25, Format = DataFormat.Int16, Scale = 1 });
            template.Channels.Add(new ChannelTemplate { Type = SignalTypes.AbdomenBeltAC, Label = "Abdomen", SamplingRate = 25, Format = DataFormat.Int16, Scale = 1 });

            var recording = RecordingCreator.Create(dir, new LorvitorFileFormat(), template, null);
            Assert.Equal(2, recording.Signals.Count);
            Assert.Equal(2, recording.Files.Count());
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();

            var first = RecordingCreator.GetDownloadPath(dir, Start, "rec-7", null, true);
            Assert.Equal(Path.Combine(dir, "20240301T220000 rec-7"), first);
            Directory.CreateDirectory(first);
            Assert.Equal(first + " (2)", RecordingCreator.GetDownloadPath(dir, Start, "rec-7", null, true));
        }
        [Fact]
        public void LorvitorScanResultAndLoadManagerLoadTheWrittenSignals()
        {
            var dir = NewFolder();
            var thorax = Enumerable.Range(0, 100).Select(i => 0.5 * i).ToArray();
            var abdomen = Enumerable.Range(0, 40).Select(i => 2.0 - 0.5 * i).ToArray();
            WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, DataFormat.Int16, thorax);
            WriteSignal(dir, SignalTypes.AbdomenBeltAC, "Abdomen", 4, DataFormat.Int32, abdomen);

            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            Assert.Equal("rec-1", scan.Info.RecID);
            Assert.Equal((DateTime?)Start, scan.Info.RecordingStart);

            var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new LorvitorFileFormat(), null, false);
            manager.Load(System.Threading.CancellationToken.None).Wait();

            var signals = manager.Recording.Signals;
            Assert.Equal(2, signals.Count);
            Assert.Equal(10, signals[SignalTypes.ThoraxBeltAC].Info.SamplingRate);
            Assert.Equal(4, signals[SignalTypes.AbdomenBeltAC].Info.SamplingRate);
            Assert.Equal(thorax, signals[SignalTypes.ThoraxBeltAC].Sessions.Items.Single().ReadSamples(0, 100, ReadOptions.None));
            Assert.Equal(abdomen, signals[SignalTypes.AbdomenBeltAC].Sessions.Items.Single().ReadSamples(0, 40, ReadOptions.None));
            foreach (var s in signals.OfType<IDisposable>()) s.Dispose();
        }
    }
}
