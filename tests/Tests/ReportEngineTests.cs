/*
 * Exercises the report engine's template, snippet, statistics and RTF helpers against real
 * temporary folders and Word documents built in memory with the Open XML SDK. Docx and Run build
 * one-paragraph documents that the tests write to disk or convert. NewFolder gives each test
 * fresh, empty folders, so template and snippet listings start from nothing. The sleep-statistics
 * test builds its own stage scoring epoch by epoch, and the last test round-trips merge fields
 * through DOCX, RTF and WordprocessingML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BraneRix.ReportEngine;
using DocumentFormat.OpenXml.Packaging;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Groups;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Tests
{
    public class ReportEngineTests
    {
        /// <summary>A .docx whose one paragraph holds the given runs and fields.</summary>
        private static byte[] Docx(params DocumentFormat.OpenXml.OpenXmlElement[] content)
        {
            // The package is written into this stream, so its bytes can only be read once the
            // document below has been disposed.
            using (var stream = new MemoryStream())
            {
                // Disposing the WordprocessingDocument at the end of this using statement flushes
                // the package parts into the stream; calling ToArray before that would return an
                // incomplete zip.
                using (var doc = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                    doc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(content)));
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Preserve keeps leading and trailing spaces, such as the one in "Patient: ", which would
        /// otherwise be dropped when the run is read.
        /// </summary>
        private static W.Run Run(string text) => new W.Run(new W.Text(text) { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve });

        private static string NewFolder()
        {
            // A GUID in the name keeps the folders of separate tests and repeated runs apart.
            var dir = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void Report_manager_lists_local_and_global_templates_and_matches_AASM_versions()
        {
            // The two fresh folders are handed to the settings provider as the local and global
            // template locations, in that order.
            string local = NewFolder(), global = NewFolder();
            // The braces in this text reappear escaped as \{ and \} in the RTF that the manager
            // returns further down.
            File.WriteAllBytes(Path.Combine(global, "Sleep Report [AASM 2.6].docx"), Docx(Run("Sleep {2.6}")));
            File.WriteAllBytes(Path.Combine(local, "Sleep Report [AASM 3].docx"), Docx(Run("Sleep 3")));
            File.WriteAllBytes(Path.Combine(local, "Cardio.docx"), Docx(Run("Cardio")));
            var manager = new ReportManager(new BraneRix.UI.Core.ReportFolderSettingsProvider(local, global));

            // Only the local folder's two files are listed as local; ordering by name makes the
            // check independent of the order in which the directory is enumerated.
            Assert.Equal(new[] { "Cardio", "Sleep Report [AASM 3]" }, manager.LocalReports.Select(r => r.Name).OrderBy(n => n));
            Assert.Equal("Sleep Report [AASM 2.6]", manager.GlobalReports.Single().Name);
            // The AASM version in brackets is ignored when both names carry one.
            Assert.Equal(2, manager.FindReportEntries("sleep report [AASM 2.5]").Count);
            // A name that is already taken gets the first free numbered suffix: "Cardio" exists
            // locally, so "Cardio (1)" is proposed.
            Assert.Equal("Cardio (1)", manager.GetValidReportName("Cardio", ""));
            // A file template is read as RTF.
            byte[] content = manager.GetReportTemplate(manager.GlobalReports.Single()).Content;
            Assert.True(content.IsRichTextFormat());
            Assert.Contains(@"Sleep \{2.6\}", Encoding.UTF8.GetString(content));

            // Save takes DOCX bytes, but the description it returns holds RTF, and the new
            // template joins the local list.
            IReportDescription saved = manager.Save("Holter", "", Docx(Run("Holter")));
            Assert.True(saved.Content.IsRichTextFormat());
            Assert.Contains("Holter", Encoding.UTF8.GetString(saved.Content));
            Assert.Contains(manager.LocalReports, r => r.Name == "Holter");
        }

        [Fact]
        public void Snippet_manager_stores_trimmed_snippets_and_reads_them_back()
        {
            // Snippets get their own pair of fresh folders, so Snippets holds only what this test
            // saves.
            var manager = new SnippetManager(new BraneRix.UI.Core.SnippetFolderSettingsProvider(NewFolder(), NewFolder()));
            var text = Encoding.UTF8.GetBytes("Normal sleep architecture.\r\n");

            // The name has surrounding blanks and the category is nothing but blanks; the
            // assertions below show how both are normalised.
            Assert.True(manager.Save(" Intro ", "  ", text));
            SnippetEntry entry = manager.Snippets.Single();
            // Name trimmed, a blank category none: the snippet stands at the folder's top.
            Assert.Equal("Intro", entry.Name);
            Assert.Equal("", entry.Category);
            Assert.Equal(text, manager.GetSnippet(entry).Content);
            // The same numbered-suffix rule applies as for report names, here with a null
            // category.
            Assert.Equal("Intro (1)", manager.GetValidSnippetName("Intro", null));

            // Saving under the same name replaces the snippet.
            var shorter = Encoding.UTF8.GetBytes("Normal sleep.");
            // The first save used " Intro " with spaces, yet Single() below proves that this save
            // replaced that entry instead of adding a second one.
            Assert.True(manager.Save("Intro", null, shorter));
            Assert.Equal(shorter, manager.GetSnippet(manager.Snippets.Single()).Content);
        }

        [Fact]
        public void Sleep_statistics_give_latencies_efficiency_and_final_wake_from_stage_markers()
        {
            // Every figure below depends only on epoch offsets from this start, not on the start
            // itself.
            DateTime t0 = new DateTime(2026, 1, 1, 22, 0, 0);
            TimeSpan epoch = TimeSpan.FromSeconds(30);
            MarkerType W = FullTypes.Sleep.Wake, N1 = FullTypes.Sleep.N1, N2 = FullTypes.Sleep.N2, R = FullTypes.Sleep.REM;
            // Nine 30 s epochs: the first sleep epoch is 2 (N1), REM is epoch 5, the last sleep
            // epoch is 7 and the final epoch is wake.
            var stages = new[] { W, W, N1, N2, N2, R, W, N2, W };
            var key = new ScoringKey("tech", "stages", ScoringType.Automatic, t0);
            var scorings = new Scorings();
            var adder = (IAddMarkers)scorings.New(key);
            for (int e = 0; e < stages.Length; e++)
                adder.Add(new Marker(new Period(t0 + TimeSpan.FromTicks(epoch.Ticks * e), epoch), stages[e]));
            // The statistics read the single automatic scoring through its key and span exactly
            // the nine epochs, 270 s.
            var statistics = new BraneRix.Statistics.Statistics(scorings.Queries.Open(new ScoringGroup(key)), null, null,
                new Period(t0, TimeSpan.FromTicks(epoch.Ticks * stages.Length)), null);

            var sleep = new SleepStatistics(statistics);

            // Two wake epochs precede the first N1 epoch, so sleep latency is 2 × 30 = 60 s; REM
            // latency is the 5 × 30 = 150 s from t0 to the start of epoch 5.
            Assert.Equal(TimeSpan.FromSeconds(60), sleep.SleepLatencyDuration);
            Assert.Equal(TimeSpan.FromSeconds(150), sleep.RemLatencyDuration);
            // Five sleep epochs (N1, N2, N2, REM, N2) give 5 × 30 = 150 s of sleep.
            Assert.Equal(TimeSpan.FromSeconds(150), sleep.SleepDuration);
            // From first to last sleep epoch: 6 epochs, one of them wake.
            Assert.Equal(5.0 / 6.0, sleep.SleepEfficiency, 6);
            // Only the last epoch follows the final sleep epoch, giving one 30 s wake epoch.
            Assert.Equal(TimeSpan.FromSeconds(30), sleep.WakeTimeAfterFinalAwakening);

            // Shares of the whole scoring; stages without a share are left out.
            var shares = new SleepPercentages(statistics, W, R, FullTypes.Sleep.SWS);
            // Four of the nine epochs are wake (4/9) and one is REM (1/9); SWS has no epochs, so
            // the map keeps just two entries.
            Assert.Equal(4.0 / 9.0, shares.Wake, 6);
            Assert.Equal(1.0 / 9.0, shares.TypesToPercentages[R], 6);
            Assert.Equal(2, shares.TypesToPercentages.Count);
        }

        [Fact]
        public void RTF_written_as_docx_file_and_read_back_keeps_its_text()
        {
            // The DOCX is converted to an RTF string first, so the file round trip starts from RTF
            // text.
            string rtf = TXUtilities.ConvertToRTF(Docx(Run("Apnea index: 12.5")));
            string path = Path.Combine(NewFolder(), "note");

            // Written to "note.docx"; a path without extension is read as that .docx.
            TXUtil.WriteRtfFile(path, rtf);
            // The file on disk carries the .docx extension even though RTF text was passed in.
            Assert.True(File.Exists(path + ".docx"));
            // Reading the same extensionless path gives RTF text back, not DOCX bytes.
            string back = TXUtil.ReadRtfFile(path);
            Assert.True(Encoding.UTF8.GetBytes(back).IsRichTextFormat());
            Assert.Contains("Apnea index: 12.5", back);

            // Deleting by the extensionless path removes the .docx file, resolving the name the
            // same way as writing and reading.
            TXUtil.DeleteRtfFile(path);
            Assert.False(File.Exists(path + ".docx"));
        }

        [Fact]
        public void Merge_fields_of_a_made_docx_survive_conversion_to_RTF_and_back_and_Lorvitor_fields_are_told_apart()
        {
            // One MERGEFIELD is a simple field and the other a complex field built from begin,
            // code, separate and end runs, so both field encodings are covered.
            byte[] docx = Docx(Run("Patient: "),
                        new W.SimpleField(new W.Run(new W.Text("«Name»"))) { Instruction = " MERGEFIELD LorvitorField_PatientName \\* MERGEFORMAT " },
                        new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Begin }),
                        new W.Run(new W.FieldCode(" MERGEFIELD Comment ")),
                        new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Separate }),
                        new W.Run(new W.Text("«Comment»")),
                        new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.End }));

            // The converted text starts as RTF, while the original bytes, a zip package, do not.
            string rtf = TXUtilities.ConvertToRTF(docx);
            Assert.True(Encoding.UTF8.GetBytes(rtf).IsRichTextFormat());
            Assert.False(docx.IsRichTextFormat());

            using (var control = new TXTextControl.ServerTextControl())
            {
                control.Create();
                // ConvertToBinary turns the RTF string back into bytes, which are loaded as
                // WordprocessingML to complete the round trip.
                control.Load(TXUtilities.ConvertToBinary(rtf), TXTextControl.BinaryStreamType.WordprocessingML, new TXTextControl.LoadSettings());
                var fields = control.ApplicationFields;
                // Both fields survive in document order, but only the patient-name field, whose
                // first parameter carries the LorvitorField_ name, is recognised as a Lorvitor
                // field.
                Assert.Equal(new[] { "MERGEFIELD", "MERGEFIELD" }, fields.Select(f => f.TypeName));
                Assert.Equal(new[] { "LorvitorField_PatientName" }, fields.Where(f => f.IsALorvitorField()).Select(f => f.Parameters[0]));
                Assert.False(fields[0].IsADropDownField());
            }
        }
    }
}
