/*
 * Writes two leads with the program's own signal writer, reads them back through its header
 * loader, and passes them to the ISHNE export plugin. The exported file is then checked at fixed
 * header offsets and in its interleaved data block. WriteLeads and Export use the start time and
 * folder helper of EdfFileFormatTests. Export always asks for the 20 seconds after that start, so
 * a 10 Hz lead spans 200 samples. The three tests cover a full export, a lead that stops early,
 * and two leads with different rates.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.DataEngine.ISHNEFileFormat;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Lorvitor.SystemUtilities;
using Xunit;

namespace Tests
{
    // The ISHNE export writes a recording made by the writer.
    public class HolterFormatsTests
    {
        // volts per bit, 7629 nV: fits the header's short field
        const double Scale = 1.0 / (1 << 17);

        /// <summary>Two leads (the second at rate2) written by the program's writer and read back as the program reads them.</summary>
        static ISignal[] WriteLeads(string dir, double rate2, double[] lead0, double[] lead1)
        {
            // Both leads share this start. Lead 0 is always 10 Hz and lead 1 runs at rate2, which
            // is what the different-rates test changes.
            var start = EdfFileFormatTests.Start;
            foreach (var (type, i, rate, samples) in new[] { (SignalTypes.ThoraxBeltAC, 0, 10.0, lead0), (SignalTypes.AbdomenBeltAC, 1, rate2, lead1) })
            {
                // With Int16 storage and this Scale, each volt value is stored as a whole count of
                // Scale. The tests build their values as multiples of Scale, so the counts are
                // exact.
                var template = new ChannelTemplate { Type = type, Label = "Lead" + i, SamplingRate = rate, Format = DataFormat.Int16, Scale = Scale, HASH = "rec-1" };
                var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
                signal.CreateSession(start);
                // Write must report success, and the session is closed before Dispose so the file
                // is complete when it is read back below.
                Assert.True(signal.ActiveSession.Write(samples));
                signal.ActiveSession.Close();
                signal.Dispose();
            }
            // Every .bin file in the folder is reopened as the program reads it. Sorting by label
            // puts Lead0 first, which the even/odd split of the data block depends on.
            return Directory.GetFiles(dir, "*.bin").Select(path =>
            {
                var reader = FileReader.GetFileReader(path, false);
                var header = LorvitorLoader2.LoadHeader(reader);
                var t = header.GetChannelTemplate(reader);
                return (ISignal)new LorvitorSignal3(path, t, header.GetSessions(reader, t), header.GetSamplingRatePosition(), reader);
            }).OrderBy(s => s.Info.Label).ToArray();
        }

        static string Export(string dir, ISignal[] signals)
        {
            var path = Path.Combine(dir, "holter.ecg");
            var info = new RecordingInfo(new RecordingStorage(dir, "holter")) { RecID = "rec-1" };
            info.SubjectInfo = new SubjectInfo { FirstName = "Ann", LastName = "Lee", ID = "P7", Gender = GenderType.Female, Notes = "none" };
            var plugin = new ISHNEExportPlugin();
            // The export is fetched through RecordingExports by plugin ID. Its failures come only
            // through the ExportError event, so the handler captures the message and a null
            // message means no error was reported.
            var export = new BraneRix.UI.Core.RecordingExports(new IPlugin[] { plugin }).GetExport(plugin.ID);
            string error = null;
            export.ExportError += (s, e) => error = e.ErrorMessage;
            export.Export(path, info, signals, null, new Period(EdfFileFormatTests.Start, EdfFileFormatTests.Start.AddSeconds(20)), null);
            Assert.Null(error);
            return path;
        }

        [Fact]
        public void The_ISHNE_export_writes_the_header_and_interleaved_leads_of_a_written_recording()
        {
            var dir = EdfFileFormatTests.NewFolder();
            // Lead 0 runs from -300 to 297 counts in steps of 3, and lead 1 runs from 500 down to
            // 301, both well inside a short.
            var lead0 = Enumerable.Range(0, 200).Select(i => (i - 100) * 3 * Scale).ToArray();
            var lead1 = Enumerable.Range(0, 200).Select(i => (500 - i) * Scale).ToArray();
            var path = Export(dir, WriteLeads(dir, 10, lead0, lead1));

            var file = File.ReadAllBytes(path);
            Assert.Equal("ISHNE1.0", System.Text.Encoding.ASCII.GetString(file, 0, 8));
            // variable block offset
            Assert.Equal(522, BitConverter.ToInt32(file, 18));
            // ECG data offset
            Assert.Equal(522, BitConverter.ToInt32(file, 22));
            Assert.Equal("Ann", System.Text.Encoding.ASCII.GetString(file, 28, 40).TrimEnd('\0'));
            Assert.Equal("P7", System.Text.Encoding.ASCII.GetString(file, 108, 20).TrimEnd('\0'));
            // female
            Assert.Equal(2, BitConverter.ToInt16(file, 128));
            // These are the start date fields, read as three shorts, followed by the start time
            // fields.
            Assert.Equal(new short[] { 1, 3, 2024 }, new[] { 138, 140, 142 }.Select(o => BitConverter.ToInt16(file, o)));
            Assert.Equal(new short[] { 22, 0, 0 }, new[] { 150, 152, 154 }.Select(o => BitConverter.ToInt16(file, o)));
            // leads
            Assert.Equal(2, BitConverter.ToInt16(file, 156));
            // resolution of lead 0 in nV
            Assert.Equal(7629, BitConverter.ToInt16(file, 206));
            // sampling rate
            Assert.Equal(10, BitConverter.ToInt16(file, 272));
            // 522 header bytes + 2 leads × 200 samples × 2 bytes = 1322 bytes, so nothing follows
            // the data.
            Assert.Equal(522 + 2 * 200 * 2, file.Length);
            // The samples are interleaved: short 2i is lead 0 and short 2i+1 is lead 1 at sample
            // i.
            var data = Enumerable.Range(0, 400).Select(i => BitConverter.ToInt16(file, 522 + 2 * i)).ToArray();
            Assert.Equal(lead0.Select(v => (short)Math.Round(v / Scale)), data.Where((v, i) => i % 2 == 0));
            Assert.Equal(lead1.Select(v => (short)Math.Round(v / Scale)), data.Where((v, i) => i % 2 == 1));
        }

        [Fact]
        public void The_ISHNE_export_writes_zeros_where_a_lead_has_ended()
        {
            var dir = EdfFileFormatTests.NewFolder();
            // Lead 0 is all zeros over 200 samples, while lead 1 holds only 100 samples (10 s) of
            // 5 counts, so its second half must be padded.
            var path = Export(dir, WriteLeads(dir, 10, new double[200], Enumerable.Repeat(5 * Scale, 100).ToArray()));

            var file = File.ReadAllBytes(path);
            // 2 * i + 1 picks lead 1's short from each pair, for example i = 0 reads the bytes at
            // 524.
            var lead1 = Enumerable.Range(0, 200).Select(i => BitConverter.ToInt16(file, 522 + 2 * (2 * i + 1))).ToArray();
            Assert.Equal(Enumerable.Repeat((short)5, 100).Concat(new short[100]), lead1);
        }

        [Fact]
        public void The_ISHNE_export_writes_nothing_for_leads_of_different_rates()
        {
            var dir = EdfFileFormatTests.NewFolder();
            // With 5 Hz against 10 Hz the export writes no file. Export's own Assert.Null(error)
            // still passes, so this case raises no ExportError either.
            var path = Export(dir, WriteLeads(dir, 5, new double[200], new double[100]));
            Assert.False(File.Exists(path));
        }
    }
}
