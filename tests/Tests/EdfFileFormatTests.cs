/*
 * Builds a two-signal recording with the program's own writer, exports it through the plugin's
 * exporters, and checks the exported bytes against the fixed EDF header layout. It then opens the
 * files through the scanners and the EDF reader. The shared helpers are internal, so other test
 * classes can reuse the recording and the export.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using BraneRix.DataEngine;
using BraneRix.DataEngine.EDFFileFormat;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Lorvitor.SystemUtilities;
using Xunit;

namespace Tests
{
    // The EDF plugin (build/EDFFileFormat): its exporters write a recording made by the writer, and its scanner
    // opens the file. Signals load behind the licence check (EDFScanResult.OnLoadSignals), which stays in force.
    [Collection("PluginLoader")]
    public class EdfFileFormatTests
    {
        internal static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);
        /// <summary>
        /// Thorax runs from -300 in steps of 7 up to 1093 over 200 samples, and Abdomen from 1000
        /// down to 703 over 100; both fit in Int16 and last 20 s at 10 Hz and 5 Hz.
        /// </summary>
        internal static readonly double[] Thorax = Enumerable.Range(0, 200).Select(i => (double)(i * 7 - 300)).ToArray();
        internal static readonly double[] Abdomen = Enumerable.Range(0, 100).Select(i => (double)(1000 - i * 3)).ToArray();

        internal static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "edf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Two signals (10 Hz and 5 Hz, 20 s) written by the program's writer and read back as the program reads them.</summary>
        internal static ISignal[] WriteRecording(string dir)
        {
            foreach (var (type, label, rate, samples) in new[] { (SignalTypes.ThoraxBeltAC, "Thorax", 10.0, Thorax), (SignalTypes.AbdomenBeltAC, "Abdomen", 5.0, Abdomen) })
            {
                // Stored as Int16 with scale 1, so the values read back exactly; the HASH matches
                // the RecID given at export.
                var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 1, HASH = "rec-1" };
                var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
                signal.CreateSession(Start);
                // Write must report success before the session is closed and the signal disposed.
                Assert.True(signal.ActiveSession.Write(samples));
                signal.ActiveSession.Close();
                signal.Dispose();
            }
            // Reads back every .bin file in the folder; the final ordering by descending sampling
            // rate puts Thorax (10 Hz) first and Abdomen second.
            return Directory.GetFiles(dir, "*.bin").OrderByDescending(f => f).Select(path =>
            {
                var reader = FileReader.GetFileReader(path, false);
                var header = LorvitorLoader2.LoadHeader(reader);
                var template = header.GetChannelTemplate(reader);
                return (ISignal)new LorvitorSignal3(path, template, header.GetSessions(reader, template), header.GetSamplingRatePosition(), reader);
            }).OrderByDescending(s => s.Info.SamplingRate).ToArray();
        }

        internal static void Export(IRecordingExportPlugin plugin, string path, ISignal[] signals, params Marker[] markers)
        {
            // The storage folder is the export file's folder.
            var info = new RecordingInfo(new RecordingStorage(Path.GetDirectoryName(path), "rec")) { RecID = "rec-1" };
            info.SubjectInfo = new SubjectInfo { ID = "P7", Gender = GenderType.Female, DateOfBirth = new DateTime(1970, 5, 4) };
            info.SubjectInfo.SetFullName("Ann Lee");
            // through the program's registry of exporters, as its export command takes them
            var export = new BraneRix.UI.Core.RecordingExports(new IPlugin[] { plugin }).GetExport(plugin.ID);
            // Any export error is captured through the event and fails the call.
            string error = null;
            export.ExportError += (s, e) => error = e.ErrorMessage;
            // The exported period, Start to Start + 20 s, spans the whole recording.
            export.Export(path, info, signals, markers, new Period(Start, Start.AddSeconds(20)), null);
            Assert.Null(error);
        }

        /// <summary>
        /// Reads one space-padded ASCII field of the fixed EDF header and drops the padding.
        /// </summary>
        static string Field(byte[] file, int offset, int length) => Encoding.ASCII.GetString(file, offset, length).TrimEnd();

        [Fact]
        public void The_program_loader_lists_the_file_format_export_and_decrypter_plugins()
        {
            string plugins = Path.Combine(NewFolder(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(EDFPlugin), typeof(BraneRix.DataEngine.ISHNEFileFormat.ISHNEExportPlugin), typeof(BraneRix.DataEngine.MIT_BIH_Format16Plugin.MITBIHFormat16ExportPlugin),
                typeof(BraneRix.DataDecryption.LorvitorT3DataDecryption.LorvitorDataDecrypterPlugin) })
                File.Copy(type.Assembly.Location, Path.Combine(plugins, Path.GetFileName(type.Assembly.Location)));

            // Clears PluginLoader's static plugin cache by reflection, so the call below scans
            // this folder instead of returning an earlier result.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);

            // The four copied assemblies hold seven plugins, sorted by ordinal name.
            Assert.Equal(new[] { "EDFPlugin", "EDFPlusExportPlugin", "EDFSAliceExportPlugin", "EDFSomnoStarExportPlugin", "ISHNEExportPlugin", "LorvitorDataDecrypterPlugin", "MITBIHFormat16ExportPlugin" },
                found.Select(p => p.GetType().Name).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(PluginType.RecordingExport, found.Single(p => p.GetType().Name == "MITBIHFormat16ExportPlugin").Type);
            // no licence here: the EDF plugin answers unlicensed, and the T3 decrypter refuses to be made
            Assert.Equal(LicensingStatus.LicenseIsInvalid, found.Single(p => p.GetType().Name == "EDFPlugin").Licensing);
            var decrypter = (DataDecrypterPlugin)found.Single(p => p.GetType().Name == "LorvitorDataDecrypterPlugin");
            Assert.Throws<LicenseException>(() => decrypter.CreateDataDecrypter("0009FB", 1));
        }

        [Fact]
        public void An_EDF_plus_export_opens_through_the_composite_scanner_with_its_signals_and_annotations()
        {
            var dir = NewFolder();
            var path = Path.Combine(dir, "night.edf");
            // An apnea from 5 s to 15 s.
            var apnea = new Marker(new Period(Start.AddSeconds(5), Start.AddSeconds(15)), MarkerType.Parse("Apnea"));
            Export(new EDFPlusExportPlugin(), path, WriteRecording(dir), apnea);

            var file = File.ReadAllBytes(path);
            // Version, patient field, start date and start time, in the dd.mm.yy and hh.mm.ss
            // forms.
            Assert.Equal("0", Field(file, 0, 8));
            // The patient field holds the ID, sex, birth date and name, with the name's space
            // turned into an underscore.
            Assert.Equal("P7 F 04-MAY-1970 Ann_Lee", Field(file, 8, 80));
            Assert.Equal("01.03.24", Field(file, 168, 8));
            Assert.Equal("22.00.00", Field(file, 176, 8));
            // 1024 header bytes are 256 plus 256 for each of the three signals.
            Assert.Equal("1024", Field(file, 184, 8));
            Assert.Equal("EDF+C", Field(file, 192, 44));
            // Two data records of 10 s cover the 20 s.
            Assert.Equal("2", Field(file, 236, 8));
            Assert.Equal("10", Field(file, 244, 8));
            Assert.Equal("3", Field(file, 252, 4));
            Assert.Equal(new[] { "Thorax", "Abdomen", "EDF Annotations" }, Enumerable.Range(0, 3).Select(i => Field(file, 256 + 16 * i, 16)));
            // 1024 + 2 records × (100 thorax + 50 abdomen + 256 annotation samples) × 2 bytes =
            // 2648 bytes.
            Assert.Equal(1024 + 2 * (100 + 50 + 256) * 2, file.Length);

            var scanner = CompositeScanner.CreateNew(new IPlugin[] { new EDFPlugin() });
            var scan = Assert.IsType<EDFScanResult>(Assert.Single(scanner.ScanPath(dir)));
            Assert.Equal(Start, scan.Info.RecordingStart);
            Assert.Equal("P7", scan.Info.SubjectInfo.ID);
            Assert.Equal(GenderType.Female, scan.Info.SubjectInfo.Gender);
            Assert.Equal(new DateTime(1970, 5, 4), scan.Info.SubjectInfo.DateOfBirth);

            // the licence check in force: no signals load without an EDF licence
            var load = scan.LoadData(LoadOptions.Signals, new Signals(), new TemporaryScorings(new Lorvitor.ScoringEngine.Scorings()), null, null, System.Threading.CancellationToken.None);
            // LoadData returns a task, so the LicenseException comes out of Wait wrapped in an
            // AggregateException.
            Assert.IsType<LicenseException>(Assert.Throws<AggregateException>(() => load.Wait()).InnerException);

            // behind the check: the scan result's own file loading
            var signals = new Signals();
            // Calls the private LoadFile by reflection, which fills the given Signals from the
            // file without the licence check.
            typeof(EDFScanResult).GetMethod("LoadFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(scan, new object[] { path, signals });
            Assert.Equal(2, signals.Count);
            // The file order is kept: Thorax at 10 Hz, then Abdomen at 5 Hz.
            Assert.Equal(new[] { 10.0, 5.0 }, signals.Select(s => s.Info.SamplingRate));
            Assert.Equal(Start, signals[0].Sessions[0].StartTime);
            Assert.Equal(Thorax, signals[0].Sessions[0].ReadSamples(0, 200, ReadOptions.None));
            Assert.Equal(Abdomen, signals[1].Sessions[0].ReadSamples(0, 100, ReadOptions.None));

            using (var reader = FileReader.GetFileReader(path, false))
            {
                var header = EDFLoader.LoadHeader(reader);
                // The markers are read straight from the annotation signal with the reader's own
                // loader.
                var marker = Assert.Single(EDFLoader.LoadMarkers(header, new EDFSessionReader(reader, header), 2, ""));
                Assert.Equal(apnea.Period, marker.Period);
                // the writer writes the key, the reader takes it as the type
                Assert.Equal(apnea.Key.ToString(), marker.Key.Type.ToString());
            }
        }

        [Fact]
        public void The_Alice_and_SomnoStar_exports_write_EDF_plus_and_plain_EDF()
        {
            var dir = NewFolder();
            var signals = WriteRecording(dir);
            Export(new EDFSAliceExportPlugin(), Path.Combine(dir, "alice.edf"), signals);
            Export(new EDFSomnoStarExportPlugin(), Path.Combine(dir, "somno.edf"), signals);

            var alice = File.ReadAllBytes(Path.Combine(dir, "alice.edf"));
            // This exporter writes EDF+ with the annotation signal, as its reserved field and
            // count of three signals show.
            Assert.Equal("EDF+C", Field(alice, 192, 44));
            Assert.Equal("3", Field(alice, 252, 4));
            var somno = File.ReadAllBytes(Path.Combine(dir, "somno.edf"));
            // The other exporter writes plain EDF: the name alone in the patient field, the RecID
            // in the recording field, an empty reserved field and only the two data signals.
            Assert.Equal("Ann Lee", Field(somno, 8, 80));
            Assert.Equal("rec-1", Field(somno, 88, 80));
            Assert.Equal("", Field(somno, 192, 44));
            Assert.Equal("2", Field(somno, 252, 4));
            // 768 = 256 + 2 × 256 header bytes, plus 2 records × 150 samples × 2 bytes = 1368
            // bytes.
            Assert.Equal(768 + 2 * (100 + 50) * 2, somno.Length);
        }

        [Fact]
        public void The_parts_of_a_split_recording_are_taken_in_their_numeric_order()
        {
            var dir = NewFolder();
            var night = Path.Combine(dir, "night.edf");
            Export(new EDFSomnoStarExportPlugin(), night, WriteRecording(dir));
            // Eleven copies, rec_1 to rec_11, and the original is deleted so only the parts
            // remain.
            var parts = Enumerable.Range(1, 11).Select(n => Path.Combine(dir, "rec_" + n + ".edf")).ToArray();
            foreach (var part in parts)
                File.Copy(night, part);
            File.Delete(night);

            // The parts come back by number, rec_2 before rec_10; ordinal string order would put
            // rec_10 and rec_11 straight after rec_1.
            Assert.Equal(parts, Assert.Single(new EDFScanner().ScanPath(dir)).Files);
        }

        [Fact]
        public void A_file_with_a_malformed_start_date_is_refused_by_the_EDF_reader()
        {
            var dir = NewFolder();
            var path = Path.Combine(dir, "bad.edf");
            Export(new EDFSomnoStarExportPlugin(), path, WriteRecording(dir));
            var file = File.ReadAllBytes(path);
            // Overwrites the start date at offset 168 with slashes in place of dots.
            Encoding.ASCII.GetBytes("01/03/24").CopyTo(file, 168);
            File.WriteAllBytes(path, file);

            using (var reader = FileReader.GetFileReader(path, false))
                Assert.Equal("Invalid EDF date or time", Assert.Throws<ArgumentException>(() => EDFLoader.LoadHeader(reader)).Message);
            // The scanner still lists the file, but its recording info carries no subject.
            var scan = Assert.IsType<EDFScanResult>(Assert.Single(CompositeScanner.CreateNew(new IPlugin[] { new EDFPlugin() }).ScanPath(dir)));
            Assert.Null(scan.Info.SubjectInfo);
        }
    }
}
