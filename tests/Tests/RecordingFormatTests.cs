/*
 * Round-trips signals through the program's own binary signal format: WriteSignal creates a signal
 * and one session from a channel template and writes samples, and ReadSignal loads the file back
 * the way the loaders do, from header to channel template to sessions. Further tests check that
 * creating a recording from a template makes one signal file per channel, that a download folder
 * name gets a numbered suffix once taken, and that the legacy header loader steps over a signal
 * field it does not know.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using Lorvitor.CommonUtilities;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Lorvitor.SystemUtilities;
using Xunit;

namespace Tests
{
    public class RecordingFormatTests
    {
        /// <summary>
        /// Start time of every written session, and of the download folder name.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        static string NewFolder()
        {
            // A unique folder under the temp directory, created empty.
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Writes one signal through the program's own writer and returns its .bin path.</summary>
        static string WriteSignal(string dir, SignalType type, string label, double rate, DataFormat format, double[] samples)
        {
            // Every signal gets Scale 0.5 and Offset 1, whatever its format.
            var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = format, Scale = 0.5, Offset = 1, HASH = "rec-1" };
            var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
            // The session has to exist before ActiveSession can take samples; it starts at Start.
            signal.CreateSession(Start);
            Assert.True(signal.ActiveSession.Write(samples));
            // The session is closed and the path read before the signal is disposed.
            signal.ActiveSession.Close();
            var path = signal.Path;
            signal.Dispose();
            return path;
        }

        /// <summary>Reads a .bin file back the way the program's loaders do: header, channel template, sessions.</summary>
        static LorvitorSignal3 ReadSignal(string path)
        {
            // One reader serves the header, the template and the sessions, and is then handed to
            // the returned signal.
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
            // Values 1 + 0.5 × (i mod 40 − 20) run from −9 to 10.5 in steps of 0.5, each 1 plus a
            // multiple of 0.5, on the grid of Offset 1 and Scale 0.5.
            var thorax = Enumerable.Range(0, 250).Select(i => 1 + 0.5 * (i % 40 - 20)).ToArray();
            // Thirty values, 60 to 89, written as Int32 at 3 per second: ten seconds, like the 250
            // samples at 25 per second above.
            var pulse = Enumerable.Range(0, 30).Select(i => 60.0 + i).ToArray();
            var thoraxPath = WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 25, DataFormat.Int16, thorax);
            var pulsePath = WriteSignal(dir, SignalTypes.AbdomenBeltAC, "Abdomen", 3, DataFormat.Int32, pulse);
            // One .bin file per written signal.
            Assert.Equal(2, Directory.GetFiles(dir, "*.bin").Length);

            using (var read = ReadSignal(thoraxPath))
            {
                Assert.Equal(SignalTypes.ThoraxBeltAC, read.Info.Type);
                Assert.Equal("Thorax", read.Info.Label);
                Assert.Equal(25, read.SamplingRate);
                var session = read.Sessions.Items.Single();
                Assert.Equal(Start, session.StartTime);
                // Compared exactly, so every stored value has to come back without rounding.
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
        public void RecordingCreatorMakesOneFilePerTemplateChannelAndAFreshDownloadFolder()
        {
            var dir = NewFolder();
            var template = new RecordingTemplate();
            template.Channels.Add(new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 25, Format = DataFormat.Int16, Scale = 1 });
            template.Channels.Add(new ChannelTemplate { Type = SignalTypes.AbdomenBeltAC, Label = "Abdomen", SamplingRate = 25, Format = DataFormat.Int16, Scale = 1 });

            // Creating from the template makes one signal per channel, each in its own file.
            var recording = RecordingCreator.Create(dir, new LorvitorFileFormat(), template, null);
            Assert.Equal(2, recording.Signals.Count);
            Assert.Equal(2, recording.Files.Count());
            // The signals that are disposable are disposed before the download path checks.
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();

            // Folder name: the start time formatted as yyyyMMdd'T'HHmmss, a space, then the
            // recording id.
            var first = RecordingCreator.GetDownloadPath(dir, Start, "rec-7", null, true);
            Assert.Equal(Path.Combine(dir, "20240301T220000 rec-7"), first);
            // Once that folder exists, the next call for the same time and id appends " (2)".
            Directory.CreateDirectory(first);
            Assert.Equal(first + " (2)", RecordingCreator.GetDownloadPath(dir, Start, "rec-7", null, true));
        }

        [Fact]
        public void LegacyHeaderSkipsASignalFieldItDoesNotKnow()
        {
            // the signal block: its channel number, a field the loader does not know, its type
            var block = new MemoryStream();
            var b = new BinaryWriter(block);
            // Each field is a 16-bit tag, a 16-bit length and that many bytes: tag 0x0080 holds
            // the 4-byte channel number 3.
            b.Write((short)0x0080); b.Write((ushort)4); b.Write(3);
            // Tag 0x00A0 with 2 bytes is the field the loader does not know; its length lets the
            // loader step over it.
            b.Write((short)0x00A0); b.Write((ushort)2); b.Write((short)7);
            // Tag 0x0030 holds the 6-byte type "Thorax"; the three fields make a 24-byte block.
            b.Write((short)0x0030); b.Write((ushort)6); b.Write(System.Text.Encoding.UTF8.GetBytes("Thorax"));
            var file = new MemoryStream();
            var w = new BinaryWriter(file);
            // Magic "LOR" and version byte 2.
            w.Write(System.Text.Encoding.ASCII.GetBytes("LOR")); w.Write((byte)2);
            // The signal block goes under tag 0x10 with its length, 24.
            w.Write((short)0x10); w.Write((ushort)block.Length); w.Write(block.ToArray());
            // Tag 0x100 and 16 zero bytes follow the signal block.
            w.Write((short)0x100); w.Write(new byte[16]);
            // Rewound so the loader starts reading at the magic.
            file.Position = 0;

            // Exactly one signal comes back, with the fields on both sides of the unknown one read
            // correctly.
            var signal = Assert.Single(Lorvitor.PriraRa.Legacy.LorvitorLoader.LoadHeader(new BinaryReader(file)).Signals);
            Assert.Equal(3, signal.ChannelNumber);
            Assert.Equal("Thorax", signal.SignalType);
        }
    }
}
