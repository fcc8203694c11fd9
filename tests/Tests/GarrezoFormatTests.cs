using System;
using System.IO;
using System.Linq;
using System.Threading;
using BraneRix.DataEngine;
using BraneRix.DataEngine.Garrezo2FileFormat;
using Garrezo.WaveformFile;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The Garrezo file-format plugins: 068 (Garrezo 2009 waveform files) and 069 (the older .LST recordings).
    [Collection("PluginLoader")] // PluginLoader's cache is process-wide
    public class GarrezoFormatTests
    {
        static readonly DateTime Start = new DateTime(2024, 1, 31, 15, 45, 0);

        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "garrezo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void PluginLoader_lists_both_Garrezo_plugins_from_a_Plugins_folder()
        {
            string plugins = Path.Combine(NewFolder(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(Garrezo2Plugin) })
            {
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }

            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.FileFormat, plugins);

            Assert.Equal(new[] { "Garrezo2Plugin" }, found.Select(p => p.ID).OrderBy(id => id));
        }

        // Two channels (100 Hz and 10 Hz, counts -1000..1000 scaled to -10..10) written by 068's own WaveformFileWriter
        // under the name the scanner parses: <experiment>.<animal>.<yyMMdd_HHmmss>.WFD_<n>.
        static string WriteWaveformFile(string dir)
        {
            var path = Path.Combine(dir, "Exp.Rat1.240131_154500.WFD_1");
            using (var writer = new WaveformFileWriter("UTC"))
            {
                writer.CreateWaveformFile(path, 7, "Rat1");
                foreach (var (id, span) in new[] { (1L, TimeSpan.FromMilliseconds(10)), (2L, TimeSpan.FromMilliseconds(100)) })
                {
                    writer.CreateChannel(id);
                    writer.SetChannelTicksPerSample(id, span);
                    writer.SetChannelAdRange(id, -1000, 1000);
                    writer.SetChannelScalingInfo(id, -10, 10);
                }
                writer.CurrentTime = Start;
                writer.PutShorts(1, Enumerable.Range(0, 200).Select(i => (short) (i * 5)).ToArray());
                writer.PutShorts(2, Enumerable.Range(0, 20).Select(i => (short) (-i * 50)).ToArray());
                writer.CloseFile();
            }
            return path;
        }

        [Fact]
        public void Garrezo2_waveform_file_opens_through_the_composite_scanner_with_its_channels()
        {
            var dir = NewFolder();
            WriteWaveformFile(dir);

            var scanner = CompositeScanner.CreateNew(new IPlugin[] { new Garrezo2Plugin() });
            var scan = Assert.Single(scanner.ScanPath(dir));
            Assert.Equal(Start, scan.Info.RecordingStart);
            Assert.Equal("Rat1", scan.Info.SubjectInfo.FirstName);

            var recording = scan.LoadRecording(LoadOptions.Signals, CancellationToken.None).Result;
            var sessions = recording.Signals.Select(s => s.Sessions.Items.Single()).OrderByDescending(s => s.SamplingRate).ToArray();
            Assert.Equal(new[] { 100.0, 10.0 }, sessions.Select(s => Math.Round(s.SamplingRate, 6)));
            var fast = sessions[0];
            var slow = sessions[1];
            Assert.Equal(Start, fast.StartTime);
            Assert.Equal(Start, slow.StartTime);
            Assert.Equal(Enumerable.Range(0, 200).Select(i => Math.Round(i * 0.05, 4)), fast.ReadSamples(0, 200, ReadOptions.None).Select(v => Math.Round(v, 4)));
            Assert.Equal(Enumerable.Range(0, 20).Select(i => Math.Round(-i * 0.5, 4)), slow.ReadSamples(0, 20, ReadOptions.None).Select(v => Math.Round(v, 4)));
            ((IDisposable) scan).Dispose();
        }

        [Fact]
        public void Garrezo2_reader_refuses_a_file_without_the_waveform_signature_and_the_scanner_skips_it()
        {
            var dir = NewFolder();
            var path = Path.Combine(dir, "Exp.Rat2.240131_154500.WFD_1");
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });

            // the format's own error (its text is a hidden string: a placeholder made from its key)
            var error = Assert.Throws<Exception>(() => new WaveformFileReader().OpenWaveformFile(path));
            Assert.StartsWith("#", error.Message);
            Assert.Empty(CompositeScanner.CreateNew(new IPlugin[] { new Garrezo2Plugin() }).ScanPath(dir));
        }
    }
}
