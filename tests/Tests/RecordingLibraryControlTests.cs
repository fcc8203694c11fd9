/*
 * Drives the recording library control on a real form, with its indexer an Answering proxy whose
 * FindByFilter hands back fixed entries, taken either from a SQLite index repository or built from
 * EDF recordings scanned from a folder. The tests check the listing order and selection events,
 * the load request on a double click and its absence in browse-only mode, and selecting the row of
 * an opened recording from its storage. A further test checks the two-way link between the period
 * combo and its view model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Xunit;

namespace Tests
{
    // The recording library control under Xvfb lists the recordings indexed in the RecordingIndexRepository
    // for the library's main set (the AllStudiesLibrarySet); a double click asks to load the selected entry.
    public class RecordingLibraryControlTests
    {
        /// <summary>
        /// Implements an interface T by answering each call from a dictionary keyed by method name
        /// alone, so overloads share an answer and unlisted members return null; the call's
        /// arguments are handed to the answer.
        /// </summary>
        private class Answering<T> : System.Runtime.Remoting.Proxies.RealProxy
        {
            private readonly Dictionary<string, Func<object[], object>> _answers;
            private Answering(Dictionary<string, Func<object[], object>> answers) : base(typeof(T)) { _answers = answers; }
            /// <summary>
            /// The transparent proxy is typed as T, so it can be passed wherever T is expected.
            /// </summary>
            public static T Make(Dictionary<string, Func<object[], object>> answers) => (T)new Answering<T>(answers).GetTransparentProxy();
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
                var value = _answers.TryGetValue(call.MethodName, out var answer) ? answer(call.Args) : null;
                // The return message carries the answer back as the call's result, with no out
                // arguments.
                return new System.Runtime.Remoting.Messaging.ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void Library_control_lists_the_indexed_recordings_of_the_main_set_newest_first_and_hands_out_the_selection()
        {
            var path = Path.Combine(Path.GetTempPath(), "rl-" + Guid.NewGuid().ToString("N") + ".ndb");
            try
            {
                using (var data = BraneRix.Data.Sqlite.DefaultData.Create(path))
                using (var form = new Form { Size = new Size(700, 300), Text = "Recording library" })
                using (var control = new RecordingLibraryControl { Dock = DockStyle.Fill })
                {
                    var repository = new RecordingIndexRepository(data);
                    var ids = new[] { Guid.NewGuid().ToString(), Guid.NewGuid().ToString() };
                    repository.Store(new RecordingEntry { Guid = ids[0], Path = "/data/night1", SubjectID = "S-17", Subject = "Doe, Jane", SubjectGuid = Guid.NewGuid().ToString(), RecordingDate = new DateTime(2026, 3, 1, 22, 0, 0), RecordingDuration = TimeSpan.FromHours(8) });
                    // This entry is recorded later than the first, which is why it lists first
                    // below.
                    repository.Store(new RecordingEntry { Guid = ids[1], Path = "/data/night2", SubjectID = "S-18", Subject = "Roe, Ann", SubjectGuid = Guid.NewGuid().ToString(), RecordingDate = new DateTime(2026, 3, 2, 23, 0, 0), RecordingDuration = TimeSpan.FromHours(7) });
                    control.Indexer = Answering<IRecordingIndexer>.Make(new Dictionary<string, Func<object[], object>>
                    {
                        // The index's entries as the repository gives them back by id (its FindByFilter finds
                        // nothing on this SQLite index yet: see the report).
                        ["FindByFilter"] = args => Task.FromResult(ids.SelectMany(id => repository.FindById(id, null).Result)),
                    });
                    var selections = 0;
                    // Counts selection-change events; only whether any fired is checked.
                    control.SelectedRecordingChanged += (s, e) => selections++;
                    LoadRecordingArgs load = null;
                    control.LoadRecording += (s, e) => load = e;

                    form.Controls.Add(control);
                    form.Show();
                    // Loads the main set through the indexer; Wait blocks until the load task has
                    // finished.
                    control.SetActiveLibraryGroup(new AllStudiesLibrarySet()).Wait();
                    // Pumps pending messages so the list shows the loaded entries.
                    Application.DoEvents();

                    var list = control.Controls.OfType<ListView>().Single();
                    // Listed newest first: the later-recorded second entry comes before the first.
                    Assert.Equal(new[] { "Roe, Ann", "Doe, Jane" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    Assert.Equal(2, control.ActiveCount);
                    // Nothing is selected right after loading.
                    Assert.Null(control.ActiveEntry);

                    // Row 1 is the older entry, subject S-17.
                    list.Items[1].Selected = true;
                    Application.DoEvents();
                    Assert.Equal("S-17", control.ActiveEntry.SubjectID);
                    Assert.True(selections > 0);

                    form.Refresh();
                    // About 400 ms of message pumping so the form is painted before the screen
                    // copy, which is only saved as a picture.
                    for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                    using (var bmp = new Bitmap(form.Width, form.Height))
                    {
                        using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                        bmp.Save(Path.Combine(Path.GetTempPath(), "recording-library.png"), ImageFormat.Png);
                    }

                    // OnDoubleClick is protected on Control, so it is invoked by reflection on the
                    // list, raising what a real double click would.
                    var onDoubleClick = typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    onDoubleClick.Invoke(list, new object[] { EventArgs.Empty });
                    // The selected row's entry is the one asked to load.
                    Assert.Equal("/data/night1", load.Entry.Path);

                    // In browse-only mode the same double click raises no LoadRecording.
                    control.BrowseOnly = true;
                    load = null;
                    onDoubleClick.Invoke(list, new object[] { EventArgs.Empty });
                    Assert.Null(load);
                    form.Close();
                }
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Library_control_selects_the_listed_row_of_an_opened_EDF_recording()
        {
            // Two EDF+ exports of the same signals into one folder, named evening and night.
            var dir = EdfFileFormatTests.NewFolder();
            var signals = EdfFileFormatTests.WriteRecording(dir);
            EdfFileFormatTests.Export(new BraneRix.DataEngine.EDFFileFormat.EDFPlusExportPlugin(), Path.Combine(dir, "evening.edf"), signals);
            EdfFileFormatTests.Export(new BraneRix.DataEngine.EDFFileFormat.EDFPlusExportPlugin(), Path.Combine(dir, "night.edf"), signals);
            // Scanning with only the EDF plugin yields one recording info per file; ordering by
            // full path puts evening before night, so infos[1] is night.
            var infos = BraneRix.DataEngine.CompositeScanner.CreateNew(new IPlugin[] { new BraneRix.DataEngine.EDFFileFormat.EDFPlugin() }).ScanPath(dir)
                .Select(r => r.Info).OrderBy(i => i.Storage.FullPath).ToList();
            var info = infos[1];
            using (var form = new Form())
            using (var control = new RecordingLibraryControl())
            {
                form.Controls.Add(control);
                form.Show();
                // the index's entries of the folder's two recordings, as the library lists them
                control.Indexer = Answering<IRecordingIndexer>.Make(new Dictionary<string, Func<object[], object>>
                {
                    ["FindByFilter"] = args => Task.FromResult<IEnumerable<RecordingEntry>>(infos.Select(RecordingEntry.FromInfo).ToList()),
                });
                // Loads the two entries built from the scanned infos; the filter arguments are
                // ignored.
                control.SetActiveLibraryGroup(new AllStudiesLibrarySet()).Wait();
                // The event counter is attached after loading, so only the selection below is
                // counted.
                var selections = 0;
                control.SelectedRecordingChanged += (s, e) => selections++;

                // as SelectRecordingControl hands it the opened recording's storage
                control.SelectedRecording = info.Storage;
                Assert.Equal(Path.Combine(dir, "night.edf"), info.Storage.FullPath);
                Assert.Equal(info.Storage.RecordingName, control.ActiveEntry?.RecordingName);
                Assert.True(selections > 0);
            }
        }

        [Fact]
        public void Period_combo_lists_the_available_periods_and_sets_the_picked_one_active()
        {
            // A period view model built with null; the indexes used below need it to offer at
            // least three periods.
            var vm = new BraneRix.ComponentModel.ViewModels.SelectPeriod(null);
            using (var combo = new SelectPeriodCombo())
            {
                // Initialize fills the combo from the view model and selects the first period.
                combo.Initialize(vm);
                Assert.Equal(vm.AvailablePeriods.Count(), combo.Items.Count);
                Assert.Equal(0, combo.SelectedIndex);
                // Picking in the combo sets the view model's ActiveItem.
                combo.SelectedIndex = 1;
                Assert.Same(vm.AvailablePeriods.ElementAt(1), vm.ActiveItem);
                // Setting ActiveItem on the view model moves the combo's selection to match.
                vm.ActiveItem = vm.AvailablePeriods.ElementAt(2);
                Assert.Equal(2, combo.SelectedIndex);
            }
        }
    }
}
