/*
 * Drives the GDT exchange through its settings folders. Tests write request files built from GDT
 * lines into the input folder, read them with InitializeInput, and publish results to the output
 * folder. The recording, workspace and application are built with Answers.Of, each answering only
 * the members the exchange reads. Publishing shows a modal message box, which a timer closes once
 * it shows the success text. The result file is then read back with GDTFile and checked field by
 * field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BraneRix.DataEngine;
using BraneRix.GDTInterface;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI.Dialogs;
using Xunit;

namespace Tests
{
    // Publishing shows a modal MessageBoxEx, which other tests' timers (looking for any open MessageBoxExForm) would
    // take for theirs: this class runs apart from them.
    [CollectionDefinition("GDT message box", DisableParallelization = true)]
    public class GdtMessageBoxCollection { }

    // The GDT exchange: a request file a practice system leaves in the input folder becomes a scheduled subject, and
    // publishing a recording writes a result file in the output folder whose fields carry the subject and recording.
    [Collection("GDT message box")]
    public class GdtInterfaceTests
    {
        /// <summary>
        /// A GDT line starts with a three-digit length that counts itself, the four-digit field id,
        /// the data and the CRLF. Line(3000, "P-17") gives 3+4+4+2 = 13, producing
        /// "0133000P-17\r\n". The length is correct only for four-digit ids.
        /// </summary>
        static string Line(int id, string data) => $"{3 + 4 + data.Length + 2:000}{id}{data}\r\n";

        /// <summary>
        /// Each call gets its own temporary folder. Only "in" is created here, and the optional
        /// callback can add settings before the exchange is built from them.
        /// </summary>
        static (GDTDataExchange exchange, string input, string output) Exchange(Action<SettingsProperties> more = null)
        {
            var dir = Path.Combine(Path.GetTempPath(), "gdt-" + Guid.NewGuid().ToString("N"));
            var properties = new SettingsProperties("Settings", "user") { Name = "ApplicationSettings" };
            properties.SetValue("GDT.InputFolder", Path.Combine(dir, "in"));
            properties.SetValue("GDT.OutputFolder", Path.Combine(dir, "out"));
            properties.SetValue("GDT.ArchiveFolder", Path.Combine(dir, "archive"));
            more?.Invoke(properties);
            Directory.CreateDirectory(Path.Combine(dir, "in"));
            // The application answers null for every member it is asked about.
            var app = WorkspaceTests.Answers.Of<IApplication>(m => null);
            return (new GDTDataExchange(app, properties), Path.Combine(dir, "in"), Path.Combine(dir, "out"));
        }

        static void WriteRequest(string folder, string name, int action, string id, string last)
        {
            // The request carries id 3000, last name 3101, first name 3102, birth date 3103, sex
            // 3110, height 3622 and weight 3623. 8000 is the request type, and 8315 is the value
            // the receiver-id check compares against.
            var text = Line(8000, action.ToString()) + Line(8315, "LORVITOR_T3") + Line(3000, id) + Line(3101, last) +
                       Line(3102, "Anna") + Line(3103, "02031960") + Line(3110, "2") + Line(3622, "170") + Line(3623, "65");
            File.WriteAllText(Path.Combine(folder, name), text, Encoding.ASCII);
        }

        [Fact]
        public void A_request_file_is_read_as_a_scheduled_subject_and_the_result_file_carries_its_fields()
        {
            var (exchange, input, output) = Exchange();
            WriteRequest(input, "gdt2nox.gdt", 6302, "P-17", "Berg");
            // InitializeInput reads the input folder and sorts its requests into the scheduled and
            // review lists.
            exchange.InitializeInput();

            var subject = exchange.ScheduledSubjects.Single().Subject;
            Assert.Equal("P-17", subject.ID);
            Assert.Equal("Berg", subject.LastName);
            // The asserts show how the fields are read: "2" in 3110 is Female, "02031960" is read
            // day-month-year as 2 March 1960, and 170 in 3622 becomes a height of 1.7.
            Assert.Equal(GenderType.Female, subject.Gender);
            Assert.Equal(new DateTime(1960, 3, 2), subject.DateOfBirth);
            Assert.Equal(1.7, subject.Height, 6);

            var start = new DateTime(2024, 3, 1, 22, 5, 9);
            var info = WorkspaceTests.Answers.Of<IRecordingInfo>(m =>
                m.Name == "get_SubjectInfo" ? subject : m.Name == "get_RecordingStart" ? (object)(DateTime?)start :
                m.Name == "get_TechnicianInfo" ? new TechnicianInfo { Notes = "calm night" } : null);
            var recording = WorkspaceTests.Answers.Of<IRecording>(m => m.Name == "get_Info" ? info : null);
            var sheets = WorkspaceTests.Answers.Of<ISheets>(m => m.Name == "GetEnumerator" ? Enumerable.Empty<ISheet>().GetEnumerator() : null);
            var workspace = WorkspaceTests.Answers.Of<IWorkspace>(m =>
                m.Name == "get_Recording" ? recording : m.Name == "get_Sheets" ? sheets :
                m.Name == "get_Properties" ? WorkspaceTests.Answers.Of<IWorkspaceProperties>(p => null) : (object)null);
            // Mono: MessageBoxEx's icon comes from libWin32.so (stubs/Win32), looked for beside the shadow-copied Core.dll
            var core = typeof(MessageBoxExForm).Assembly;
            SignalSheetViewsTests.Natives(core);
            // closes only its own message (other tests run beside it)
            var done = Lorvitor.CommonStrings.Strings.GDT_StudyResultsPublishedSuccessfully;
            // PublishResults blocks on a modal box, but the timer's Tick still runs inside its
            // message loop. Every 200 ms it looks for the box showing the success text and closes
            // it, which lets PublishResults return.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<MessageBoxExForm>().FirstOrDefault(f => f.Controls.Find("textBox1", true).Single().Text == done);
                if (form == null) return;
                timer.Stop();
                form.Close();
            };
            timer.Start();

            exchange.PublishResults(workspace);
            // The timer is stopped here as well, because the Tick may never have found the form.
            timer.Stop();

            var result = new GDTFile();
            Assert.True(result.Open(Path.Combine(output, "lorvitor2gdt.gdt"), 2));
            string Field(int id) => result.Entries.First(e => e.ID == id).Data;
            // The result is written as type 6310 in reply to the 6302 request, and it repeats the
            // subject's fields.
            Assert.Equal("6310", Field(8000));
            Assert.Equal("P-17", Field(3000));
            Assert.Equal("Berg", Field(3101));
            Assert.Equal("02031960", Field(3103));
            Assert.Equal("2", Field(3110));
            // Field 6200 holds the recording start as day-month-year, and 6201 as hours, minutes
            // and seconds: 22:05:09 becomes "220509".
            Assert.Equal("01032024", Field(6200));
            Assert.Equal("220509", Field(6201));
            Assert.Equal("calm night", Field(8480));
        }

        [Fact]
        public void Only_new_study_and_review_requests_are_taken_and_with_receiver_ids_only_those_for_this_program()
        {
            // With receiver ids enabled, c.gdt is skipped even though it is a 6302 study request,
            // because its 8315 is "OTHER".
            var (exchange, input, _) = Exchange(p => p.SetValue("GDT.EnableSenderAndReceiverID", true));
            WriteRequest(input, "a.gdt", 6311, "R-1", "Review");
            WriteRequest(input, "b.gdt", 6310, "X-1", "Result");
            File.WriteAllText(Path.Combine(input, "c.gdt"), Line(8000, "6302") + Line(8315, "OTHER") + Line(3000, "O-1"));
            exchange.InitializeInput();

            // b.gdt is a 6310 result, so it fills neither list, and a.gdt (6311) goes only to
            // ReviewSubjects.
            Assert.Empty(exchange.ScheduledSubjects);
            Assert.Equal("R-1", exchange.ReviewSubjects.Single().Subject.ID);
        }
    }
}
