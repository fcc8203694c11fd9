using System;
using System.IO;
using System.Text;
using BraneRix.DataEngine;
using BraneRix.DataEngine.EVRALIXFileFormat;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // EVRALIX recordings. Its files are found through hidden strings (placeholders here), so no file reaches the
    // composite scanner; the scan result reads a file it is handed.
    [Collection("PluginLoader")]
    public class EVRALIXFileFormatTests
    {
        [Fact]
        public void PluginLoader_lists_the_EVRALIX_plugin_and_its_scanner_stays_behind_the_licence()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "evralix-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(EVRALIXPlugin).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));

            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.FileFormat, plugins);
            cache.SetValue(null, null);

            Assert.Equal("EVRALIX_ID", Assert.Single(found).ID);
            Assert.True(CompositeScanner.CreateNew(new IPlugin[] { new EVRALIXPlugin() }).IsEmpty);
        }

        // A waveform file's header (id, version 5, generator, size, 8 reserved bytes) and its first Tri-Define block
        // (tag 30, size, 2 reserved bytes, time_t, link, two length-prefixed texts, no bins, 8 reserved bytes).
        static string WriteHeader(string id, DateTime start)
        {
            var path = Path.Combine(Path.GetTempPath(), "evralix-" + Guid.NewGuid().ToString("N") + ".WD");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes(id)); w.Write((ushort) 5); w.Write((ushort) 0); w.Write(0u); w.Write(new byte[8]);
                w.Write((byte) 30); w.Write(0u); w.Write((short) 0); w.Write((uint) (start - new DateTime(1970, 1, 1)).TotalSeconds); w.Write(0u);
                w.Write((byte) 1); w.Write('V'); w.Write((byte) 0); w.Write((byte) 0); w.Write(new byte[8]);
            }
            return path;
        }

        [Fact]
        public void Scan_result_reads_the_start_from_a_waveform_file_and_refuses_another_file_id()
        {
            var start = new DateTime(2024, 1, 31, 15, 45, 0);
            var good = WriteHeader("WD", start);
            var bad = WriteHeader("XX", start);

            var scan = new EVRALIXScanResult(new RecordingStorage(Path.GetDirectoryName(good), "rec"), good);
            Assert.Equal(TimeZone.CurrentTimeZone.ToLocalTime(start), scan.Info.RecordingStart);
            // the header's own check: an unknown id reads no start, so the scanner drops the recording
            Assert.Null(new EVRALIXScanResult(new RecordingStorage(Path.GetDirectoryName(bad), "rec"), bad).Info.RecordingStart);
        }

        // a parameter session (SampledSession, internal) asked for all its samples with the largest count
        [Fact]
        public void Parameter_session_reads_all_its_samples_when_asked_for_the_largest_count()
        {
            var type = typeof(EVRALIXPlugin).Assembly.GetType("SampledSession", true);
            var start = new DateTime(2024, 1, 31, 22, 0, 0);
            var session = Activator.CreateInstance(type, start, TimeSpan.Zero, TimeSpan.Zero);
            for (int i = 0; i < 3; i++)
                type.GetMethod("AddSample").Invoke(session, new object[] { (float) (i + 1), start.AddSeconds(i) });

            var read = type.GetMethod("ReadSamples");
            var samples = (double[]) read.Invoke(session, new object[] { 0L, long.MaxValue, Enum.ToObject(read.GetParameters()[2].ParameterType, 0) });
            Assert.Equal(new[] { 1d, 2d, 3d }, samples);
        }

        // a parameter session sampled at 4 Hz: its samples a quarter second apart
        [Fact]
        public void Parameter_session_sampled_faster_than_2_Hz_keeps_its_rate()
        {
            var type = typeof(EVRALIXPlugin).Assembly.GetType("SampledSession", true);
            var start = new DateTime(2024, 1, 31, 22, 0, 0);
            var session = Activator.CreateInstance(type, start, TimeSpan.Zero, TimeSpan.Zero);
            for (int i = 0; i < 5; i++)
                type.GetMethod("AddSample").Invoke(session, new object[] { (float) i, start.AddSeconds(i * 0.25) });

            Assert.Equal(4.0, (double) type.GetProperty("SamplingRate").GetValue(session));
        }
    }
}
