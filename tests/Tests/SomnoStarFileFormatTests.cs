using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SomnoStarFileFormat;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // SomnoStar project folders (Project.xml), through the plugin and scan result written here.
    [Collection("PluginLoader")]
    public class SomnoStarFileFormatTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 15, 30);

        [Fact]
        public void PluginLoader_lists_the_SomnoStar_plugin()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "somno-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(SomnoStarPlugin).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));

            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.FileFormat, plugins);
            cache.SetValue(null, null);

            Assert.Equal("SomnoStarFileFormat", Assert.Single(found).ID);
        }

        static void Ini(string path, params string[] lines) => File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");

        // The patient record as PatientRecordReader reads it: fixed-width text fields, each followed by one separator byte,
        // and dates as three 4-byte ints (day, month, year).
        static byte[] Patient()
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            void Text(string s, int n) { var b = new byte[n + 1]; Encoding.ASCII.GetBytes(s).CopyTo(b, 0); w.Write(b); }
            void Date(DateTime d) { w.Write(d.Day); w.Write(d.Month); w.Write(d.Year); }
            Text("Lee", 11); Text("Ann", 20); Text("", 20); Text("M", 33); Date(new DateTime(1970, 5, 4)); Text("", 43);
            w.Write(Encoding.ASCII.GetBytes("00000000")); Date(Start);
            return ms.ToArray();
        }

        // A project folder: Project.xml names the patient record, the two INI montages and one raw file per channel
        // (16-bit samples after a 4-byte header). The storage montage gives each channel's label, rate and scale.
        static string WriteProject(short[] thorax, short[] flow)
        {
            var dir = Path.Combine(Path.GetTempPath(), "somno-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Project.xml"),
                "<Project Uuid=\"u1\" Time=\"22:15:30\"><Patient>patient.dat</Patient><StorageMontage>storage.ini</StorageMontage>" +
                "<DisplayMontage>display.ini</DisplayMontage><Channel>ch0.raw</Channel><Channel>ch1.raw</Channel><Channel>ch1.raw</Channel></Project>");
            File.WriteAllBytes(Path.Combine(dir, "patient.dat"), Patient());
            Ini(Path.Combine(dir, "storage.ini"), "[General]", "Value=PSG", "[RecordingSampleFrequency]", "0=10Hz", "1=5 Hz", "2=128",
                "[RecordSignalType]", "0=Thorax", "1=Flow", "2=Snore", "[ElectrodeLabels]", "Value=Master",
                "[Master]", "SignalType0Value=Thorax_10_", "SignalType0ScaleHistory=1/2", "SignalType0SequenceNumber=2010",
                "SignalType1Value=Flow_5_", "SignalType1Unit_Type=13112209");
            Ini(Path.Combine(dir, "display.ini"), "[General]", "Value=Display");
            foreach (var (name, samples) in new[] { ("ch0.raw", thorax), ("ch1.raw", flow) })
                using (var w = new BinaryWriter(File.Create(Path.Combine(dir, name))))
                {
                    w.Write(0);
                    foreach (var s in samples) w.Write(s);
                }
            // the scoring: Mixer_<uuid>.bin as the event reader reads it (epoch count, a word, a skipped header block, then
            // 28-byte epoch records: stage code in two ASCII bytes, position, and the epoch number)
            using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "Mixer_u1.bin"))))
            {
                w.Write((ushort)2); w.Write((ushort)0); w.Write((ushort)4); w.Write(0);
                foreach (var (stage, epoch) in new[] { ("2", 0), ("R", 1) })
                {
                    w.Write((short)0); w.Write(Encoding.ASCII.GetBytes(stage.PadRight(2, '\0'))); w.Write((short)1);
                    for (int i = 0; i < 5; i++) w.Write((short)0);
                    w.Write((short)epoch); w.Write((short)0); w.Write(new byte[8]);
                }
            }
            return dir;
        }

        [Fact]
        public void Project_folder_opens_through_the_composite_scanner_with_its_channels_and_patient()
        {
            var thorax = Enumerable.Range(0, 200).Select(i => (short)(i * 7 - 300)).ToArray();
            var flow = Enumerable.Range(0, 100).Select(i => (short)(1000 - i * 3)).ToArray();
            var dir = WriteProject(thorax, flow);

            var scan = Assert.Single(CompositeScanner.CreateNew(new IPlugin[] { new SomnoStarPlugin() }).ScanPath(dir));
            Assert.Equal(Start, scan.Info.RecordingStart);
            var recording = scan.LoadRecording(LoadOptions.Signals | LoadOptions.Markers, CancellationToken.None).Result;

            // the third channel's rate has no unit, so the montage drops it
            Assert.Equal(2, recording.Signals.Count);
            var t = recording.Signals.Single(s => s.Info.Label == "Thorax");
            var f = recording.Signals.Single(s => s.Info.Label == "Flow");
            Assert.Equal((10.0, 5.0), (t.Info.SamplingRate, f.Info.SamplingRate));
            Assert.Equal((Start, Start), (t.Sessions.Items.Single().StartTime, f.Sessions.Items.Single().StartTime));
            // Thorax: gain 1/2 times sequence 2010 times 1e-6, in µV; Flow: the fixed scale 1 of its unit type
            Assert.Equal("μV", t.Info.Unit);
            Assert.Equal(thorax.Take(10).Select(v => Math.Round(v * 0.001005, 9)), t.Sessions.Items.Single().ReadSamples(0, 10, ReadOptions.None).Select(v => Math.Round(v, 9)));
            Assert.Equal(flow.Skip(5).Take(5).Select(v => (double)v), f.Sessions.Items.Single().ReadSamples(5, 5, ReadOptions.None));
            Assert.Equal(("Ann", "Lee", new DateTime(1970, 5, 4)), (recording.Info.SubjectInfo.FirstName, recording.Info.SubjectInfo.LastName, recording.Info.SubjectInfo.DateOfBirth));
            // the mixer's epochs as sleep stages (and the supine position) in the imported scoring
            var key = Assert.Single(recording.Scorings.Keys);
            var markers = recording.Scorings.Queries.Open(key).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers();
            Assert.Equal(new[] { (FullTypes.Sleep.N2, Start), (FullTypes.Sleep.REM, Start.AddSeconds(30)) },
                markers.Where(m => m.Key.Type.Equals(FullTypes.Sleep.N2) || m.Key.Type.Equals(FullTypes.Sleep.REM)).OrderBy(m => m.Period.From).Select(m => (m.Key.Type, m.Period.From)));
            Assert.Contains(markers, m => m.Key.Type.Equals(FullTypes.Position.Supine) && m.Period.Duration == TimeSpan.FromSeconds(60));
            foreach (IDisposable s in recording.Signals) s.Dispose();
        }

        [Fact]
        public void A_raw_channel_file_counts_only_the_samples_after_its_header()
        {
            var recording = Assert.Single(CompositeScanner.CreateNew(new IPlugin[] { new SomnoStarPlugin() }).ScanPath(WriteProject(new short[200], new short[100])))
                .LoadRecording(LoadOptions.Signals, CancellationToken.None).Result;
            var thorax = recording.Signals.Single(s => s.Info.Label == "Thorax").Sessions.Items.Single();

            Assert.Equal((200L, Start.AddSeconds(20)), (thorax.NumberOfSamples, thorax.StopTime));
            foreach (IDisposable s in recording.Signals) s.Dispose();
        }
    }
}
