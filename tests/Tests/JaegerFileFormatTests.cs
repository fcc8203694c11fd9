/*
 * Builds small Jaeger folders on disk and opens them through JaegerPlugin. One test checks that
 * PluginLoader finds the plugin in a plugins folder. One writes a whole recording and checks what
 * CompositeScanner loads from it, and one checks that a folder with two .jdf files gives no scan.
 * Ini writes key=value sections with CRLF line ends. The shared collection keeps these tests from
 * running in parallel with other tests that touch PluginLoader.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BraneRix.DataEngine;
using BraneRix.DataEngine.JaegerFileFormat;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // Jaeger recordings (a folder with one <name>.jdf), through the reader classes written here.
    [Collection("PluginLoader")]
    public class JaegerFileFormatTests
    {
        /// <summary>
        /// This must match the Start value written into night.hea below, since both the scan and
        /// the session start are compared against it.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        [Fact]
        public void PluginLoader_lists_the_Jaeger_plugin()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "jaeger-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            // The assembly that holds JaegerPlugin is copied alone into a fresh plugins folder, so
            // the loader can find only that plugin there.
            var dll = new Uri(typeof(JaegerPlugin).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));

            // _plugins is the loader's static cache. It is cleared before the call so this folder
            // is really scanned, and cleared after so later tests don't get this result.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.FileFormat, plugins);
            cache.SetValue(null, null);

            Assert.Equal("JaegerPlugin", Assert.Single(found).GetType().Name);
        }

        static void Ini(string path, params string[] lines) => File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");

        // The layout the reader takes: <name>.hea (start, duration), <name>.jdf (one section per channel) and the data
        // file <name> of one-second records (4 Hz EEG in 16 bits, 2 Hz Pos in 8 bits, and an inactive channel), and the
        // patient's <name>.ofr ('^'-separated fields).
        [Fact]
        public void Jaeger_folder_opens_through_the_composite_scanner_with_its_active_channels()
        {
            var dir = Path.Combine(Path.GetTempPath(), "jaeger-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Ini(Path.Combine(dir, "night.hea"), "[Recording]", "Start=2024-03-01T22:00:00", "Duration=20");
            Ini(Path.Combine(dir, "night.jdf"), "[EEG]", "Label=EEG", "Unit=uV", "Rate=4", "Gain=0.5", "Offset=1", "BitDepth=16",
                "[Pos]", "Label=Pos", "Rate=2", "Gain=1", "BitDepth=8", "[Off]", "Label=Off", "Rate=1", "BitDepth=8", "Active=0");
            // Each one-second record is 4 EEG shorts (8 bytes), then 2 Pos sbytes, then 1 byte of
            // the inactive channel: 11 bytes per record, 20 records.
            using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "night"))))
                for (int record = 0; record < 20; record++)
                {
                    /// <summary>
                    /// EEG sample n of the whole file has the raw value n - 30, because n = record
                    /// * 4 + i.
                    /// </summary>
                    for (int i = 0; i < 4; i++) w.Write((short)(record * 4 + i - 30));
                    /// <summary>
                    /// Pos sample 2r is -r and sample 2r+1 is r.
                    /// </summary>
                    w.Write((sbyte)-record); w.Write((sbyte)record);
                    w.Write((byte)9);
                }
            // The fields run last name, first name, gender letter, birth date, ID and so on.
            // Height "180 cm" is read back as 1.8.
            File.WriteAllText(Path.Combine(dir, "night.ofr"), "Lee^Ann^M^19700504^P7^x^180 cm^80 kg^male^^^^^^");

            var scan = Assert.Single(CompositeScanner.CreateNew(new IPlugin[] { new JaegerPlugin() }).ScanPath(dir));
            Assert.Equal((Start, Start.AddSeconds(20)), (scan.Info.RecordingStart, scan.Info.RecordingStop));
            var recording = scan.LoadRecording(LoadOptions.Signals, CancellationToken.None).Result;

            Assert.Equal(new[] { "EEG", "Pos" }, recording.Signals.Select(s => s.Info.Label).OrderBy(l => l));
            var eeg = recording.Signals.Single(s => s.Info.Label == "EEG").Sessions.Items.Single();
            var pos = recording.Signals.Single(s => s.Info.Label == "Pos").Sessions.Items.Single();
            // 20 records give 80 EEG samples at 4 per record and 40 Pos samples at 2 per record.
            Assert.Equal((4.0, 2.0, 80L, 40L, Start), (eeg.SamplingRate, pos.SamplingRate, eeg.NumberOfSamples, pos.NumberOfSamples, pos.StartTime));
            // raw times gain minus offset, across a record's end
            Assert.Equal(Enumerable.Range(6, 4).Select(i => (i - 30) * 0.5 - 1), eeg.ReadSamples(6, 4, ReadOptions.None));
            // Pos samples 6 and 7 are record 3's -3 and 3, and sample 8 is record 4's -4. No gain
            // or offset is applied, because Pos has Gain=1 and no Offset.
            Assert.Equal(new[] { -3.0, 3, -4 }, pos.ReadSamples(6, 3, ReadOptions.None));
            var subject = recording.Info.SubjectInfo;
            Assert.Equal(("Ann", "Lee", new DateTime(1970, 5, 4), 1.8, GenderType.Male), (subject.FirstName, subject.LastName, subject.DateOfBirth, subject.Height, subject.Gender));
            // The loaded signals are disposed so their data files are released.
            foreach (IDisposable s in recording.Signals) s.Dispose();
        }

        [Fact]
        public void A_folder_with_two_jdf_headers_is_not_taken()
        {
            var dir = Path.Combine(Path.GetTempPath(), "jaeger-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Ini(Path.Combine(dir, "a.jdf"), "[EEG]", "Rate=4");
            Ini(Path.Combine(dir, "b.jdf"), "[EEG]", "Rate=4");
            Ini(Path.Combine(dir, "a.hea"), "[Recording]", "Start=2024-03-01T22:00:00");
            // The folder gives no scan even though a.hea is there, because there are two .jdf
            // candidates.
            Assert.Empty(CompositeScanner.CreateNew(new IPlugin[] { new JaegerPlugin() }).ScanPath(dir));
        }
    }
}
