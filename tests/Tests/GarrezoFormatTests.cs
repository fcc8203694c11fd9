/*
 * Tests the two Garrezo file-format plugins end to end, starting from files the tests write
 * themselves into fresh temporary folders. Waveform files are produced by the format's own writer,
 * and the results and marks databases beside them by raw SQL. .LST files are written byte by byte
 * and sized so that their expected sample values can be traced directly. The tests then reach
 * these files through the plugin loader, the composite scanner, or the format's reader. For .LST
 * files the licence check is passed over by adding a scanner whose constructor never ran.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BraneRix.DataEngine;
using BraneRix.DataEngine.Garrezo2FileFormat;
using BraneRix.DataEngine.GarrezoFileFormat;
using Garrezo.WaveformFile;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The Garrezo file-format plugins: Garrezo 2009 waveform files and the older .LST recordings.
    [Collection("PluginLoader")]
    public class GarrezoFormatTests
    {
        /// <summary>
        /// This is the start time written into every file. 2024-01-31 15:45:00 matches the
        /// 240131_154500 in the waveform file name and the date and time words of the .LST header.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 1, 31, 15, 45, 0);

        /// <summary>
        /// A GUID in the folder name keeps tests that run at the same time from sharing files. The
        /// folders are never deleted.
        /// </summary>
        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "garrezo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void PluginLoader_lists_both_Garrezo_plugins_from_a_Plugins_folder()
        {
            // LoadPlugins is pointed at this Plugins folder, which contains copies of exactly the
            // two plugin assemblies.
            string plugins = Path.Combine(NewFolder(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(Garrezo2Plugin), typeof(GarrezoPlugin) })
            {
                // CodeBase is a file URI, so it has to go through Uri.LocalPath before File.Copy
                // can use it as a path.
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }

            // Sets the loader's private static _plugins field to null through reflection before
            // loading, so nothing a previous load in the same process stored there is present when
            // LoadPlugins runs.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.FileFormat, plugins);

            // The expected IDs are already listed in sorted order. Sorting the found IDs the same
            // way makes the assertion independent of the order in which the loader found the
            // plugins.
            Assert.Equal(new[] { "925B5729-4F15-4c4c-BB53-EB6760043E1A", "Garrezo2Plugin" }, found.Select(p => p.ID).OrderBy(id => id));
        }

        // Two channels (100 Hz and 10 Hz, counts -1000..1000 scaled to -10..10) written by the format's own WaveformFileWriter
        // under the name the scanner parses: <experiment>.<animal>.<yyMMdd_HHmmss>.WFD_<n>.
        static string WriteWaveformFile(string dir, string subject = "Rat1")
        {
            // The file name is fixed, with Rat1 in it; the subject argument changes only the name
            // stored inside the file.
            var path = Path.Combine(dir, "Exp.Rat1.240131_154500.WFD_1");
            using (var writer = new WaveformFileWriter("UTC"))
            {
                writer.CreateWaveformFile(path, 7, subject);
                // Ticks per sample set the rate: channel 1 at 10 ms is 100 Hz, and channel 2 at
                // 100 ms is 10 Hz.
                foreach (var (id, span) in new[] { (1L, TimeSpan.FromMilliseconds(10)), (2L, TimeSpan.FromMilliseconds(100)) })
                {
                    writer.CreateChannel(id);
                    writer.SetChannelTicksPerSample(id, span);
                    // A count range of -1000..1000 mapped onto -10..10 scales each count by 0.01.
                    writer.SetChannelAdRange(id, -1000, 1000);
                    writer.SetChannelScalingInfo(id, -10, 10);
                }
                // CurrentTime is set before any samples are put, so both channels begin at Start;
                // the tests assert that as each session's StartTime.
                writer.CurrentTime = Start;
                // Sample i is i*5 counts. For example, i = 199 gives 995 counts, which reads back
                // as 9.95.
                writer.PutShorts(1, Enumerable.Range(0, 200).Select(i => (short) (i * 5)).ToArray());
                // Sample i is -i*50 counts, which reads back as -i*0.5; the 20 samples fill 2 s at
                // 10 Hz.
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

            // The scanner is built from the Garrezo2 plugin alone, so any scan it finds can only
            // come from that format.
            var scanner = CompositeScanner.CreateNew(new IPlugin[] { new Garrezo2Plugin() });
            var scan = Assert.Single(scanner.ScanPath(dir));
            Assert.Equal(Start, scan.Info.RecordingStart);
            Assert.Equal("Rat1", scan.Info.SubjectInfo.FirstName);

            var recording = scan.LoadRecording(LoadOptions.Signals, CancellationToken.None).Result;
            // Each signal has a single session, asserted by Single. Sorting by rate with the
            // highest first puts the 100 Hz channel at index 0.
            var sessions = recording.Signals.Select(s => s.Sessions.Items.Single()).OrderByDescending(s => s.SamplingRate).ToArray();
            // The rates are rounded to 6 places, so small floating-point error from turning a tick
            // span into a rate does not fail the comparison.
            Assert.Equal(new[] { 100.0, 10.0 }, sessions.Select(s => Math.Round(s.SamplingRate, 6)));
            var fast = sessions[0];
            var slow = sessions[1];
            Assert.Equal(Start, fast.StartTime);
            Assert.Equal(Start, slow.StartTime);
            // 200 samples at 0.05 per step run from 0 to 9.95. Rounding both sides to 4 places
            // hides scaling error.
            Assert.Equal(Enumerable.Range(0, 200).Select(i => Math.Round(i * 0.05, 4)), fast.ReadSamples(0, 200, ReadOptions.None).Select(v => Math.Round(v, 4)));
            Assert.Equal(Enumerable.Range(0, 20).Select(i => Math.Round(-i * 0.5, 4)), slow.ReadSamples(0, 20, ReadOptions.None).Select(v => Math.Round(v, 4)));
            ((IDisposable) scan).Dispose();
        }

        // The subject name's tag gives its length in UTF-8 bytes, so a non-ASCII name and the tags after it read back.
        [Fact]
        public void Garrezo2_waveform_file_with_a_non_ASCII_subject_name_opens_with_that_name_and_its_channels()
        {
            var dir = NewFolder();
            var path = WriteWaveformFile(dir, "Rat\u00e9");
            using (var reader = new WaveformFileReader())
            {
                // Reading the file with the reader directly first shows that the name was stored
                // and read back correctly before the scanner ever sees the file.
                Assert.True(reader.OpenWaveformFile(path));
                Assert.Equal("Rat\u00e9", reader.SubjectName);
            }

            var scan = Assert.Single(CompositeScanner.CreateNew(new IPlugin[] { new Garrezo2Plugin() }).ScanPath(dir));
            var recording = scan.LoadRecording(LoadOptions.Signals, CancellationToken.None).Result;
            // The rates are sorted in ascending order here, because only the set of channels
            // matters in this test.
            Assert.Equal(new[] { 10.0, 100.0 }, recording.Signals.Select(s => Math.Round(s.Sessions.Items.Single().SamplingRate, 6)).OrderBy(r => r));
            ((IDisposable) scan).Dispose();
        }

        // An empty file named like a waveform file (an acquisition that never wrote) is passed over, not the whole folder.
        [Fact]
        public void Garrezo2_scanner_skips_an_empty_waveform_file_and_opens_the_others()
        {
            var dir = NewFolder();
            WriteWaveformFile(dir);
            // The zero-byte file matches the naming pattern the scanner parses but has no content.
            // The test passes only if the scanner drops that one file and still returns the Rat1
            // scan.
            File.WriteAllBytes(Path.Combine(dir, "Exp.Rat2.240131_154500.WFD_1"), new byte[0]);

            var scan = Assert.Single(CompositeScanner.CreateNew(new IPlugin[] { new Garrezo2Plugin() }).ScanPath(dir));
            Assert.Equal("Rat1", scan.Info.SubjectInfo.FirstName);
            ((IDisposable) scan).Dispose();
        }

        /// <summary>
        /// System.Data.SQLite runs every statement in the semicolon-separated text, so one call
        /// here both creates and fills the tables.
        /// </summary>
        static void Sql(string path, string sql)
        {
            using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                new System.Data.SQLite.SQLiteCommand(sql, connection).ExecuteNonQuery();
            }
        }

        // The per-animal databases beside the waveform file, with the tables and columns the loaders query (times in
        // UTC ticks): a results parameter of two 10 s values, and a bad-data mark and an experiment event.
        [Fact]
        public void Garrezo2_results_and_marks_databases_load_as_a_parameter_signal_and_markers()
        {
            var dir = NewFolder();
            WriteWaveformFile(dir);
            // DateTime ticks are 100 ns, so T(10) is Start.Ticks + 100,000,000. The databases
            // store times in this form.
            long T(int seconds) => Start.AddSeconds(seconds).Ticks;
            // The database name combines the experiment and animal from the waveform file name.
            // The rows link up as follows: parameter 5 points to revision 1, which points to
            // algorithm 2, labelled 'ECG'. That gives the label "Heart rate - ECG" that the test
            // looks up below. Samples with ChannelParameterId 5 give two values, each covering 10
            // s.
            Sql(Path.Combine(dir, "Exp.Rat1_ResultsDB.sqlite"),
                "create table CreationInfo(SchemaVersion integer); insert into CreationInfo values(4);" +
                "create table Parameters(Id integer, AlgorithmRevisionHistoryId integer, ParameterName text); insert into Parameters values(5, 1, 'Heart rate');" +
                "create table ChannelParameters(ParameterId integer, ParameterSignalId integer, SubjectChannelId integer); insert into ChannelParameters values(5, 9, 1);" +
                "create table AlgorithmRevisionHistories(AlgorithmRevisionHistoryId integer, AlgorithmId integer); insert into AlgorithmRevisionHistories values(1, 2);" +
                "create table Algorithms(AlgorithmId integer, AlgorithmLabel text); insert into Algorithms values(2, 'ECG');" +
                $"create table Samples(SampleId integer, ChannelParameterId integer, StartTime integer, EndTime integer, Value real); insert into Samples values(1, 5, {T(0)}, {T(10)}, 60.5), (2, 5, {T(10)}, {T(20)}, 62.0);");
            // The bad-data mark covers channel 1 from 1 s to 2 s. The event is at 3 s, with
            // SubjectId 7, the same number passed to CreateWaveformFile.
            Sql(Path.Combine(dir, "Exp.Rat1_MarksDB.sqlite"),
                $"create table BadDataMarks(BadDataMarkId integer, SubjectChannelId integer, StartTime integer, EndTime integer); insert into BadDataMarks values(1, 1, {T(1)}, {T(2)});" +
                $"create table ExperimentEvents(EventId integer, SubjectId integer, EventIndex integer, EventName text, EventTime integer); insert into ExperimentEvents values(1, 7, 1, 'Dosed', {T(3)});");

            var scan = Assert.Single(CompositeScanner.CreateNew(new IPlugin[] { new Garrezo2Plugin() }).ScanPath(dir));
            // The flags are combined so that a single load brings the waveform signals, the
            // parameters from the results database, and the markers from the marks database.
            var recording = scan.LoadRecording(LoadOptions.Signals | LoadOptions.Parameters | LoadOptions.Markers, CancellationToken.None).Result;

            var parameter = recording.Signals.Single(s => s.Info.Label == "Heart rate - ECG").Sessions.Items.Single();
            Assert.Equal(Start, parameter.StartTime);
            // Index 9 still reads 60.5 and index 10 reads 62.0. So the parameter session starts at
            // Start and holds each 10 s value across ten samples.
            Assert.Equal(new[] { 60.5, 60.5, 62.0 }, new[] { 0, 9, 10 }.Select(i => parameter.ReadSamples(i, 1, ReadOptions.None)[0]));
            var key = Assert.Single(recording.Scorings.Keys);
            // Period.Any with Overlaps and Expression.All returns every marker in the scoring, and
            // sorting by start puts them in time order.
            var markers = recording.Scorings.Queries.Open(key).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers().OrderBy(m => m.Period.From).ToArray();
            // The bad-data mark starts at 1 s and the event at 3 s, so both databases contributed
            // a marker.
            Assert.Equal(new[] { Start.AddSeconds(1), Start.AddSeconds(3) }, markers.Select(m => m.Period.From));
            ((IDisposable) scan).Dispose();
        }

        [Fact]
        public void Garrezo2_reader_refuses_a_file_without_the_waveform_signature_and_the_scanner_skips_it()
        {
            var dir = NewFolder();
            var path = Path.Combine(dir, "Exp.Rat2.240131_154500.WFD_1");
            // The file has the right name but its eight bytes are not the waveform signature, so
            // only the content check can reject it.
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });

            // the format's own error (its text is a hidden string: a placeholder made from its key)
            var error = Assert.Throws<Exception>(() => new WaveformFileReader().OpenWaveformFile(path));
            Assert.StartsWith("#", error.Message);
            // The scanner yields no scan and does not throw, unlike the reader above.
            Assert.Empty(CompositeScanner.CreateNew(new IPlugin[] { new Garrezo2Plugin() }).ScanPath(dir));
        }
    
        // A .LST file of the extended (PVPM4, little-endian) variant as GarrezoLoader and GarrezoReader read it: the header
        // (signature, date and time words, texts, base rate 10 kHz, 2 channels), block headers (dividers 100 and 200 of
        // 0.1 ms: 100 Hz and 50 Hz), group headers (scale 0.01, labels), then two 1 s data blocks; in each, after the
        // timestamps and the byte count, a counter per channel (its divider) and 50 acquisition cycles of 3 slots
        // (EEG, EEG, EMG: the slots GarrezoReader's counters give).
        static void WriteLstFile(string path)
        {
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // BinaryWriter writes little-endian, which is the byte order of the extended
                // variant.
                w.Write(0xAA555500u);
                // The date word holds the day in bits 0–7, the month in bits 8–15 and the year in
                // bits 16–31, so 31 | 1<<8 | 2024<<16 is 31 January 2024.
                w.Write((uint) (31 | 1 << 8 | 2024 << 16));
                // The time word holds the minute 45 in bits 16–23 and the hour 15 in bits 24–31,
                // with its low 16 bits left at 0, which gives 15:45 as in Start.
                w.Write((uint) (45 << 16 | 15 << 24));
                w.Write(0u);
                w.Write(new byte[40]);
                // The comment is a fixed 124-byte field padded with zeros. Its text comes back as
                // SubjectInfo.Notes.
                var comment = new byte[124];
                System.Text.Encoding.UTF8.GetBytes("Rat study").CopyTo(comment, 0);
                w.Write(comment);
                // The base rate is a float in Hz. Each channel's rate is this rate divided by the
                // channel's divider below.
                w.Write(10000f);
                w.Write(0);
                w.Write((ushort) 2);
                w.Write((ushort) 1);
                w.Write((byte) 0);
                w.Write((ushort) 16);
                // Each block header is two sbytes, the divider as a short, and two floats. With
                // the 10 kHz base rate, 100 gives 100 Hz for EEG and 200 gives 50 Hz for EMG.
                foreach (short divider in new short[] { 100, 200 })
                {
                    w.Write((sbyte) 1); w.Write((sbyte) 0); w.Write(divider); w.Write(0f); w.Write(0f);
                }
                foreach (var label in new[] { "EEG", "EMG" })
                {
                    // Each group header is two shorts, the scale 0.01 as a float, and a 9-byte
                    // label padded with zeros; the label is what the test matches signals by.
                    w.Write((short) 32767); w.Write((short) 0); w.Write(0.01f);
                    var text = new byte[9];
                    System.Text.Encoding.UTF8.GetBytes(label).CopyTo(text, 0);
                    w.Write(text);
                }
                for (uint second = 0; second < 2; second++)
                {
                    // After the two timestamp words, 300 is the byte count of the data: 50 cycles
                    // × 3 slots × 2 bytes.
                    w.Write(second); w.Write(0u); w.Write(300u);
                    // The per-channel counters repeat the dividers 100 and 200, framed by a zero
                    // byte on each side.
                    w.Write((byte) 0); w.Write((ushort) 100); w.Write((ushort) 200); w.Write((byte) 0);
                    for (int cycle = 0; cycle < 50; cycle++)
                    {
                        // The two EEG slots of a cycle hold consecutive values, so EEG runs 0..99
                        // in block 0 and 100..199 in block 1. That is 200 samples, read back as
                        // i*0.01.
                        int eeg = (int) second * 100 + cycle * 2;
                        // The EMG slot holds -(second*50 + cycle), which runs 0..-99 over 100
                        // samples (50 per second) and reads back as -i*0.01.
                        w.Write((short) eeg); w.Write((short) (eeg + 1)); w.Write((short) (-((int) second * 50 + cycle)));
                    }
                }
            }
        }

        [Fact]
        public void Garrezo_LST_scanner_is_refused_without_a_licence()
        {
            var plugin = new GarrezoPlugin();

            // Without a licence the plugin contributes no scanner, so the composite scanner stays
            // empty.
            Assert.True(CompositeScanner.CreateNew(new IPlugin[] { plugin }).IsEmpty);
            Assert.Equal(LicensingStatus.LicenseIsInvalid, ((IPlugin) plugin).Licensing);
        }

        // The scanner checks its licence in its constructor (no licence here): the test begins behind that check, with a
        // scanner whose constructor has not run, added to the program's composite scanner.
        static CompositeScanner LstScanner()
        {
            var scanner = new CompositeScanner();
            scanner.Add((IScanner) System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(GarrezoScanner)));
            return scanner;
        }

        [Fact]
        public void Garrezo_LST_file_opens_through_the_composite_scanner_with_its_channels()
        {
            var dir = NewFolder();
            WriteLstFile(Path.Combine(dir, "rat1.LST"));

            var scan = Assert.Single(LstScanner().ScanPath(dir));
            // This LoadRecording overload takes no LoadOptions, unlike the Garrezo2 tests.
            var recording = scan.LoadRecording(CancellationToken.None).Result;

            Assert.Equal(Start, recording.Info.RecordingStart);
            Assert.Equal("Rat study", recording.Info.SubjectInfo.Notes);
            var eeg = recording.Signals.Single(s => s.Info.Label == "EEG").Sessions.Items.Single();
            var emg = recording.Signals.Single(s => s.Info.Label == "EMG").Sessions.Items.Single();
            // Tuples compare element by element, so one assertion checks both rates.
            Assert.Equal((100.0, 50.0), (eeg.SamplingRate, emg.SamplingRate));
            Assert.Equal((Start, Start), (eeg.StartTime, emg.StartTime));
            Assert.Equal(Enumerable.Range(0, 200).Select(i => Math.Round(i * 0.01, 4)), eeg.ReadSamples(0, 200, ReadOptions.None).Select(v => Math.Round(v, 4)));
            Assert.Equal(Enumerable.Range(0, 100).Select(i => Math.Round(-i * 0.01, 4)), emg.ReadSamples(0, 100, ReadOptions.None).Select(v => Math.Round(v, 4)));
        }

        // A .LST file cut short in its channel headers: its signals fail to load (logged), and the file is not left open,
        // so it can be opened for writing again.
        [Fact]
        public void Garrezo_LST_file_cut_short_is_closed_when_its_signals_fail_to_load()
        {
            var dir = NewFolder();
            var path = Path.Combine(dir, "rat1.LST");
            WriteLstFile(path);
            // The header fields before the block headers take 195 bytes, and each block header is
            // 12 bytes. Truncating to 200 bytes therefore leaves only 5 bytes of the first block
            // header.
            using (var file = new FileStream(path, FileMode.Open)) file.SetLength(200);

            // The truncated file is still listed as a scan; the failure appears only when the
            // recording loads.
            var recording = Assert.Single(LstScanner().ScanPath(dir)).LoadRecording(CancellationToken.None).Result;

            Assert.Empty(recording.Signals);
            // Opening with FileShare.None fails if the loader still holds a handle on the file, so
            // this line is the check that the file was closed.
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void Garrezo_LST_scanner_skips_a_file_without_the_format_signature()
        {
            var dir = NewFolder();
            // The eight bytes are not the .LST signature, so the scanner drops this file while
            // scanning and it never reaches the loader.
            File.WriteAllBytes(Path.Combine(dir, "bad.LST"), new byte[] { 0x12, 0x34, 0x56, 0x78, 0, 0, 0, 0 });

            Assert.Empty(LstScanner().ScanPath(dir));
        }
    }
}
