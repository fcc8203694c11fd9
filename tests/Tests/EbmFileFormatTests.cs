/*
 * Writes EBM files byte by byte, in the layout of the existing comment below, and loads them the
 * way the program does: the plugin loader finds the plugins, the composite scanner groups the
 * files into one recording, and a LoadManager reads its signals. A second test cuts a file off in
 * its chunk list and captures the plugin's log4net output to see the parse error logged.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BraneRix.DataEngine;
using BraneRix.DataEngine.BrarovanFileFormat;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The EBMPlugin (build/BrarovanFileFormat): EBM files, one signal each, in the layout EBMExport writes, found by
    // the program's loader and opened through the CompositeScanner.
    [Collection("PluginLoader")]
    public class EbmFileFormatTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// A unique temp parent, so each test scans only the files it wrote.
        /// </summary>
        static string NewFolder(string name)
        {
            var dir = Path.Combine(Path.GetTempPath(), "ebm-" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// A chunk is its id, the payload length as a 4-byte value and the payload itself,
        /// little-endian as BinaryWriter writes them; a 2-byte version payload takes 4 + 4 + 2 = 10
        /// bytes.
        /// </summary>
        static void Chunk(BinaryWriter w, uint id, byte[] payload) { w.Write(id); w.Write((uint)payload.Length); w.Write(payload); }
        /// <summary>
        /// Texts are UTF-8 with a terminating NUL: "S-17" becomes a 5-byte payload.
        /// </summary>
        static void Text(BinaryWriter w, uint id, string text) => Chunk(w, id, Encoding.UTF8.GetBytes(text + "\0"));

        // the layout of EBMExport: 48-byte header, version, subject, signal description, then a time and a data chunk
        static void WriteEbm(string file, SignalType type, string label, double rate, short[] raw, uint unitGain, string unit = "V", bool truncate = false)
        {
            using (var w = new BinaryWriter(File.Create(file)))
            {
                // 15 ASCII characters, 2 bytes and 31 bytes make the 48-byte header.
                w.Write(Encoding.ASCII.GetBytes("Brarovan Data F"));
                w.Write((byte)26); w.Write((byte)0);
                w.Write(Enumerable.Repeat((byte)255, 5).Concat(new byte[26]).ToArray());
                Chunk(w, EBMDefs.BrarovanVersion, BitConverter.GetBytes((ushort)0x300));
                // Writes a chunk id followed by only 2 bytes where the 4-byte length belongs, then
                // stops, so the chunk list breaks off after the version chunk.
                if (truncate) { w.Write(EBMDefs.BrarovanSubjectName); w.Write((ushort)7); return; }
                Text(w, EBMDefs.BrarovanSubjectName, "Anna Berg");
                Text(w, EBMDefs.BrarovanSubjectID, "S-17");
                Text(w, EBMDefs.BrarovanCalibrationUnit, unit);
                Text(w, EBMDefs.InputMainType, type.MainType);
                Text(w, EBMDefs.InputSubType, type.SubType);
                Text(w, EBMDefs.InputReference, type.Reference);
                Text(w, EBMDefs.BrarovanChannelName, label);
                Chunk(w, EBMDefs.BrarovanDoubleSamplingRate, BitConverter.GetBytes(rate));
                // The raw gain: 1000000 with unit V reads back as 1e-3 per count, and 2000000 with
                // mV as 2e-3 × 1e-3 = 2e-6 V per count.
                Chunk(w, EBMDefs.BrarovanUnitGain, BitConverter.GetBytes(unitGain));
                // The year as two little-endian bytes, then month, day and hour; the remaining
                // bytes are zero, which matches the 22:00:00 of Start.
                Chunk(w, EBMDefs.BrarovanTime, new byte[] { (byte)Start.Year, (byte)(Start.Year >> 8), (byte)Start.Month, (byte)Start.Day, (byte)Start.Hour, 0, 0, 0 });
                // Each raw value as a little-endian 2-byte integer.
                Chunk(w, EBMDefs.BrarovanData, raw.SelectMany(BitConverter.GetBytes).ToArray());
            }
        }

        [Fact]
        public void The_loader_lists_the_EBM_plugins_and_the_composite_scanner_opens_two_EBM_signals()
        {
            var dir = NewFolder("night");
            // 50 thorax values from 0 to 4900 at 10 Hz and 25 abdomen values from 0 to -960 at 5
            // Hz.
            var thorax = Enumerable.Range(0, 50).Select(i => (short)(i * 100)).ToArray();
            var abdomen = Enumerable.Range(0, 25).Select(i => (short)(-i * 40)).ToArray();
            // gain 1e-3
            WriteEbm(Path.Combine(dir, "thorax.ebm"), SignalTypes.ThoraxBeltAC, "Thorax", 10, thorax, 1000000);
            // the prefix folds into the gain
            WriteEbm(Path.Combine(dir, "abdomen.ebm"), SignalTypes.AbdomenBeltAC, "Abdomen", 5, abdomen, 2000000, "mV");
            var plugins = NativeSqliteFileFormatTests.LoadPlugins(typeof(EBMPlugin));
            Assert.Equal(new[] { "BraneRix.DataEngine.BrarovanFileFormat.EBMExportPlugin", "BraneRix.DataEngine.BrarovanFileFormat.EBMPlugin" },
                plugins.Select(p => p.GetType().FullName).OrderBy(n => n));

            // Both files in the folder form a single recording.
            var scan = Assert.Single(CompositeScanner.CreateNew(plugins).ScanPath(dir));

            Assert.Equal("EBM", scan.ScanType);
            Assert.Equal(Start, scan.Info.RecordingStart);
            Assert.Equal("S-17", scan.Info.SubjectInfo.ID);
            var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new Lorvitor.PriraRa.LorvitorFileFormat(), null, false);
            manager.Load(System.Threading.CancellationToken.None).Wait();
            var signals = manager.Recording.Signals;
            Assert.Equal(2, signals.Count);
            var abd = signals[SignalTypes.AbdomenBeltAC].Sessions.Items.Single();
            Assert.Equal(5, abd.SamplingRate);
            Assert.Equal(Start, abd.StartTime);
            // The mV file's unit reads back as V, with the prefix already folded into the gain.
            Assert.Equal("V", signals[SignalTypes.AbdomenBeltAC].Info.Unit);
            // Reads 24 of the 25 samples, each scaled by 2e-6, and compares them within the
            // tolerance below.
            Assert.Equal(abdomen.Take(24).Select(v => v * 2e-6), abd.ReadSamples(0, 24, ReadOptions.None), new ToleranceComparer());
            var tho = signals[SignalTypes.ThoraxBeltAC].Sessions.Items.Single();
            Assert.Equal(10, tho.SamplingRate);
            Assert.Equal(thorax.Take(49).Select(v => v * 1e-3), tho.ReadSamples(0, 49, ReadOptions.None), new ToleranceComparer());
            foreach (var s in signals.OfType<IDisposable>()) s.Dispose();
        }

        /// <summary>
        /// Compares doubles within 1e-9; GetHashCode returns a constant so that any pair of values
        /// is decided by Equals.
        /// </summary>
        class ToleranceComparer : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            public int GetHashCode(double d) => 0;
        }

        [Fact]
        public void A_file_whose_chunk_list_breaks_off_is_refused_with_the_segment_error_and_others_without_the_mark_are_skipped()
        {
            var dir = NewFolder("broken");
            WriteEbm(Path.Combine(dir, "cut.ebm"), SignalTypes.ThoraxBeltAC, "Thorax", 10, new short[4], 1, truncate: true);
            // A file with the .ebm extension but no EBM header.
            File.WriteAllText(Path.Combine(dir, "other.ebm"), new string('x', 100));
            var log = new log4net.Appender.MemoryAppender();
            var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(EBMPlugin).Assembly);
            // The appender goes on the root of the plugin assembly's repository, and Configured is
            // set so log events are delivered; the finally block removes it again.
            hierarchy.Root.AddAppender(log);
            hierarchy.Configured = true;
            try
            {
                // Only the cut file yields a scan result; the other file is skipped.
                var scan = Assert.Single(new EBMPlugin().CreateScanner().ScanPath(dir));
                var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new Lorvitor.PriraRa.LorvitorFileFormat(), null, false);
                manager.Load(System.Threading.CancellationToken.None).Wait();
                // The broken chunk list leaves the recording without signals instead of throwing
                // from Load.
                Assert.Empty(manager.Recording.Signals);
            }
            finally { hierarchy.Root.RemoveAppender(log); }
            Assert.Contains(log.GetEvents(), e => e.Level == log4net.Core.Level.Error && (string)e.MessageObject == "Could not parse segments in EBM format.");
        }
    }
}
