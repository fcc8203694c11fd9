/*
 * Creates two report parts from their plugins on ReportPartsTests' made night and gives each a
 * context spanning the whole recording with a property bag. Each part is then run as an
 * ActiveReport, and its printed control is found by name among the controls of all its sections.
 * The collection attribute runs these tests one at a time together with the other tests in the
 * PluginLoader collection.
 */
using System.Linq;
using BraneRix.ReportEngine;
using BraneRix.ReportingSheets;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    /// <summary>The report parts: generated for a made recording.</summary>
    [Collection("PluginLoader")]
    public class ReportingSheetsPartsTests
    {
        [Fact]
        public void The_interpretation_notes_part_prints_the_recordings_notes_in_a_generated_report()
        {
            // a made night (10 apneas in 2 hours) with the physician's interpretation notes
            IWorkspace night = ReportPartsTests.MadeNight();
            // Set before the part is created and run, so the generated report has notes to print.
            night.Recording.Info.InterpretationNotes = "Mild sleep apnea, AHI 5.0.";
            IReportPart part = new InterpretationNotesSubReportPlugin().CreateReportPart(night);
            part.Context = new ReportContext(night, RecordingPeriod.Recording(night.Recording), new PropertyBag());
            var report = (ActiveReport)part;
            report.Run();

            // Single requires exactly one rich text box named "_notesField" across all sections.
            var notes = report.Sections.SelectMany(s => s.Controls).OfType<RichTextBox>().Single(c => c.Name == "_notesField");
            Assert.Equal("Mild sleep apnea, AHI 5.0.", notes.Text);
        }

        [Fact]
        public void The_heading_part_prints_the_title_its_editor_set()
        {
            IWorkspace night = ReportPartsTests.MadeNight();
            IReportPart part = new Heading1Plugin().CreateReportPart(night);
            var properties = new PropertyBag();
            // The "Title" entry in the part's properties becomes the text of its title label, as
            // the assert below checks.
            properties["Title"] = "Respiration";
            part.Context = new ReportContext(night, RecordingPeriod.Recording(night.Recording), properties);
            ((ActiveReport)part).Run();

            Assert.Equal("Respiration", ((ActiveReport)part).Sections.SelectMany(s => s.Controls).OfType<Label>().Single(c => c.Name == "_titleLabel").Text);
        }
    }
}
