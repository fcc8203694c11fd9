using System;
using System.IO;
using System.Linq;
using System.Xml;
using BraneRix.DataEngine.WatermarkFileFormat;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The Watermark export of a recording written by the program's writer, through the program's registry
    // of exporters; its reader stays out (hidden-string extensions).
    [Collection("PluginLoader")]
    public class WatermarkFileFormatTests
    {
        [Fact]
        public void PluginLoader_lists_the_Watermark_export()
        {
            string plugins = Path.Combine(EdfFileFormatTests.NewFolder(), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(WatermarkExportPlugin).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));

            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
            cache.SetValue(null, null);

            Assert.Equal("3CE97301-D7E2-475E-9372-FD372BB43456", Assert.Single(found).ID);
        }

        [Fact]
        public void Watermark_export_writes_a_night_folder_with_descriptors_samples_and_events()
        {
            var dir = EdfFileFormatTests.NewFolder();
            var signals = EdfFileFormatTests.WriteRecording(EdfFileFormatTests.NewFolder());
            var start = EdfFileFormatTests.Start;
            var apnea = new Marker(new Period(start.AddSeconds(5), start.AddSeconds(12)), FullTypes.Apnea.Obstructive, signals[0].Info.Type, null);
            EdfFileFormatTests.Export(new WatermarkExportPlugin(), dir, signals, apnea);

            string night = Path.Combine(dir, "Wx16 Data 1"), data = Path.Combine(night, "Data", "Signals");
            // the thorax (10 Hz) descriptor and its 16-bit samples, scaled so that the physical maximum is 32767
            var descriptor = File.ReadAllLines(Path.Combine(data, "rec-1_00000.xmlt"));
            Assert.Contains("rate=10", descriptor);
            // the night ends at the last sample (19.9 s)
            Assert.Contains("length=199", descriptor);
            Assert.Contains("start=2024-03-01T22:00:00.0000000", descriptor);
            var bytes = File.ReadAllBytes(Path.Combine(data, "rec-1_00000.pns"));
            double coeff = signals[0].Info.PhysicalMaximum / 32767;
            // written in 10-second blocks, zero-filled past the night's end (19.9 s)
            Assert.Equal(EdfFileFormatTests.Thorax.Take(199).Select(v => (short)(v / coeff)).Concat(new short[] { 0 }), Enumerable.Range(0, bytes.Length / 2).Select(i => BitConverter.ToInt16(bytes, i * 2)));
            Assert.True(File.Exists(Path.Combine(data, "rec-1_00001.pns")));

            // the events: the apnea in ms from the night's start, and the analysis start and stop the export adds
            var xml = new XmlDocument();
            xml.Load(Path.Combine(night, "rec-1.pnf"));
            var epochs = xml.SelectNodes("/PSGAnnotationDefinition/ScoringPath/Epoch").Cast<XmlElement>().ToArray();
            Assert.Contains(epochs, e => e["EpochFrom"].InnerText == "5000" && e["EpochTo"].InnerText == "12000");
            Assert.Equal(3, epochs.Length);
        }
    }
}
