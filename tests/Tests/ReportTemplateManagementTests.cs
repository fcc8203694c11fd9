/*
 * Drives the template management dialog through its private click and drop handlers, called by
 * reflection, and after each step checks that the report manager's names, the folder's files and
 * the dialog's list agree. The New, Rename and delete dialogs that the handlers open are modal and
 * block the call, so a WinForms timer started beforehand answers them from inside their own
 * message loop. A fresh temporary folder backs a real ReportManager, and stub application and
 * workspace objects hand that manager to the dialog. The steps depend on each other in order: New
 * closes the dialog, so a second dialog is created for the drop, and the rename and delete steps
 * work on the templates left by the steps before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ReportEngine;
using BraneRix.TXReportingSheets;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI.Dialogs;
using Xunit;

namespace Tests
{
    // The template management dialog (built in ReportingSheets) over the program's report manager on a report folder
    public class ReportTemplateManagementTests
    {
        /// <summary>
        /// Finds a non-public instance method by name and invokes it; if no such method exists,
        /// GetMethod returns null and the call throws, which fails the test.
        /// </summary>
        static void Call(object target, string handler, params object[] args) =>
            target.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(target, args);

        // answers the first modal form of type T that opens (the dialog's own New/Rename dialogs, its delete question)
        static Timer Answer<T>(Action<T> answer) where T : Form
        {
            // A 100 ms WinForms timer ticks on the UI thread, so it still fires while a modal
            // dialog runs its own message loop inside the handler call.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms count, so a form that exists but is not shown yet is skipped
                // until a later tick.
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Stopped before answering so that a tick during the answer cannot answer a second
                // form.
                timer.Stop();
                answer(form);
            };
            timer.Start();
            // Returned so the caller can dispose it with using; disposing stops the polling even
            // if no form ever appeared.
            return timer;
        }

        /// <summary>
        /// Looks only at the form's direct child controls: the first TextBox gets the name, and
        /// Single requires exactly one button whose DialogResult is OK, whose click closes the
        /// modal form.
        /// </summary>
        static void Ok(Form form, string name)
        {
            form.Controls.OfType<TextBox>().First().Text = name;
            form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
        }

        [Fact]
        public void Templates_created_renamed_and_deleted_in_the_dialog_are_the_report_managers_and_files()
        {
            // A GUID in the folder name keeps every run and every test in its own empty folder.
            var folder = Path.Combine(Path.GetTempPath(), "dalbevik-templates-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var reports = new ReportManager(new BraneRix.UI.Core.ReportFolderSettingsProvider(folder, null));
            // The keys name the members to answer, with property getters under their get_ accessor
            // names.
            var application = Answering<IApplication>.Make(new Dictionary<string, object>
                { ["get_ReportManager"] = reports, ["get_SheetPlugins"] = Answering<ISheetPlugins>.Make(new Dictionary<string, object>()) });
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object>
                { ["get_Application"] = application, ["GetService"] = Answering<BraneRix.UI.Core.IAppService>.Make(new Dictionary<string, object>()) });
            // Mono: MessageBoxEx's icon comes from libWin32.so (stubs/Win32), looked for beside the shadow-copied Core.dll
            var core = typeof(MessageBoxExForm).Assembly;
            SignalSheetViewsTests.Natives(core);
            // Both helpers read the current state on each call and sort it, so the comparisons do
            // not depend on enumeration order.
            string[] Names() => reports.Reports.Select(r => r.Name).OrderBy(n => n).ToArray();
            string[] Files() => Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray();

            var dialog = new ManageReportDialog(workspace);
            try
            {
                // New: a new empty template named in the New dialog; the management dialog closes (the editor would open)
                dialog.Show();
                // Disposing the timer when the handler returns stops it if the New dialog never
                // appeared.
                using (Answer<BraneRix.ReportingSheets.NewReportTemplateDialog>(f => Ok(f, "Sleep")))
                    Call(dialog, "OnNewReportClick", null, null);
                Assert.True(dialog.IsDisposed);
                // The first dialog is disposed, so the remaining steps need a new one.
                dialog = new ManageReportDialog(workspace);
                dialog.Show();
                var list = dialog.Controls.OfType<ListView>().Single();
                // a document dropped on the list: a template under its file name
                var rtf = Path.Combine(Path.GetTempPath(), "PSG-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".rtf");
                File.WriteAllText(rtf, @"{\rtf1 Apnea index\par}");
                Call(dialog, "OnReportListViewDragDrop", list, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { rtf }), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
                // Deleted right after the drop, so the checks that follow see only the template's
                // own stored copy.
                File.Delete(rtf);
                var psg = Path.GetFileNameWithoutExtension(rtf);
                Assert.Equal(new[] { psg, "Sleep" }, Names());
                // The dropped .rtf is stored as a .docx under the source's name without its
                // extension.
                Assert.Equal(new[] { psg + ".docx", "Sleep.docx" }, Files());
                Assert.Equal(Names(), list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
                // looked at: manage-report-dialog.png in the temp folder (a picture of the screen under it)
                Application.DoEvents();
                using (var bmp = new System.Drawing.Bitmap(dialog.Width, dialog.Height))
                {
                    using (var g = System.Drawing.Graphics.FromImage(bmp)) g.CopyFromScreen(dialog.Location, System.Drawing.Point.Empty, dialog.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), "manage-report-dialog.png"));
                }

                // Rename the selected one
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "Sleep").Selected = true;
                using (Answer<BraneRix.ReportingSheets.RenameReportTemplateDialog>(f => Ok(f, "Night")))
                    Call(dialog, "OnRenameReportClick", null, null);
                // "Night" sorts before "PSG-…", so the renamed template now comes first.
                Assert.Equal(new[] { "Night", psg }, Names());
                Assert.Contains("Night.docx", Files());
                Assert.Contains("Night", list.Items.Cast<ListViewItem>().Select(i => i.Text));

                // Delete it, answering Yes to the question
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "Night").Selected = true;
                // Setting DialogResult closes the modal message box with Yes.
                using (Answer<MessageBoxExForm>(f => f.DialogResult = DialogResult.Yes))
                    Call(dialog, "OnDeleteReportClick", null, null);
                Assert.Equal(new[] { psg }, Names());
                Assert.Equal(new[] { psg + ".docx" }, Files());
                Assert.Equal(new[] { psg }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
            finally
            {
                // Disposes whichever dialog is current, then removes the folder together with
                // every template file in it.
                dialog.Dispose();
                Directory.Delete(folder, true);
            }
        }
    }
}
