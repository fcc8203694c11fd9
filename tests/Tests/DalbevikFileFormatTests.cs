/*
 * Writes two belt channels into a temporary folder with the Lorvitor writer. It then checks that
 * the JaltaLia scanner groups them as one recording and that LoadManager reads their samples back.
 * A second test builds an audio file by hand and checks that a start time passed in from outside
 * replaces the one stored in its header.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The file-format plugin (JaltaLia, build/Lorvitor) finds a recording written by the writer in its folder.
    public class DalbevikFileFormatTests
    {
        [Fact]
        public void JaltaLiasScannerFindsTheWrittenRecordingWithItsSignals()
        {
            // The Guid in "N" format gives a folder name of 32 hex digits with no hyphens, so each
            // run writes to its own folder.
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var start = new DateTime(2024, 3, 1, 22, 0, 0);
            foreach (var (type, label) in new[] { (SignalTypes.ThoraxBeltAC, "Thorax"), (SignalTypes.AbdomenBeltAC, "Abdomen") })
            {
                // Both channels carry the HASH "rec-1", which the scan must report as the RecID.
                // At 10 Hz the 50 samples written below span 5 s.
                var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = 10, Format = DataFormat.Int16, Scale = 1, HASH = "rec-1" };
                var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
                signal.CreateSession(start);
                Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, 50).Select(i => (double)i).ToArray()));
                // Each channel is closed and disposed before the next one is written and before
                // the folder is scanned.
                signal.ActiveSession.Close();
                signal.Dispose();
            }

            var results = new BraneRix.DataEngine.LorvitorFileFormat.JaltaLia().CreateScanner().ScanPath(dir);

            // Exactly one result means both channel files were grouped into one recording, one
            // file per channel.
            var scan = Assert.IsType<LorvitorScanResult>(Assert.Single(results));
            Assert.Equal("rec-1", scan.Info.RecID);
            Assert.Equal(2, scan.Files.Length);
            var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new LorvitorFileFormat(), null, false);
            manager.Load(System.Threading.CancellationToken.None).Wait();
            var signals = manager.Recording.Signals;
            Assert.Equal(2, signals.Count);
            // With Int16 storage and Scale 1, the integers 0 to 49 are held exactly, so the ramp
            // must come back unchanged.
            Assert.Equal(Enumerable.Range(0, 50).Select(i => (double)i).ToArray(), signals[SignalTypes.AbdomenBeltAC].Sessions.Items.Single().ReadSamples(0, 50, ReadOptions.None));
            foreach (var s in signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void An_audio_files_session_starts_at_the_time_the_scan_gives_it()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".naf");
            using (var writer = new BinaryWriter(File.Create(file)))
            {
                // magic, version, then records (id, size, data): hash, can play, 100 Hz, 12:00:10; 256 starts 20 s of sound
                writer.Write(System.Text.Encoding.ASCII.GetBytes("LORVITOR_Audio"));
                writer.Write((short)1);
                writer.Write((short)1); writer.Write((short)4); writer.Write(System.Text.Encoding.ASCII.GetBytes("abcd"));
                writer.Write((short)4); writer.Write((short)2); writer.Write((short)1);
                // The size field is 4 because writing an int puts out four bytes.
                writer.Write((short)3); writer.Write((short)4); writer.Write(100);
                // The size field is 15, the length of the ASCII time stamp that follows.
                writer.Write((short)2); writer.Write((short)15); writer.Write(System.Text.Encoding.ASCII.GetBytes("20200101T120010"));
                // Record 256 has no size field; the sound bytes follow it directly.
                writer.Write((short)256);
                writer.Write(new byte[2000]);
            }
            var audio = new Lorvitor.PriraRa.Audio.LorvitorAudioSignal(file, new ChannelTemplate());

            // the start of the recording's session that holds it
            audio.UpdateStartTime(new DateTime(2020, 1, 1, 12, 0, 0));

            // The single session starts 10 s earlier than the header's time stamp, at the time
            // that was passed in.
            Assert.Equal(new DateTime(2020, 1, 1, 12, 0, 0), Assert.Single(audio.Sessions.Items).StartTime);
            ((IDisposable)audio).Dispose();
        }
    }
}
