/*
 * Checks that the Recording properties command opens the recording-information sheet on a
 * recording the test writes to disk, then drives that sheet's WinForms UI. Opened builds a
 * workspace over a DispatchProxy of IApplication, whose Invoke answers the sheet plugins, the
 * local data-wrapper factory and a lazily built in-memory indexer, and opens the single scan
 * result of the folder. Properties runs the command and hosts the sheet's control in a shown form.
 * Find and Pump let each test reach named child controls and wait on queued UI work. One test
 * checks that edits saved by OK persist across a reopen and are audited; the other adds, lists and
 * deletes an attachment.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.DataEngine;
using BraneRix.TXReportingSheets;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Settings;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.Dalbevik.Commands;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The main window's Recording properties (EditRecordingPropertiesCommand, as WorkspaceWindow.CommandsAndDocuments makes it) on a made
    // recording opened in the program's Workspace: 154's recording-information sheet, shown in a form as the window's tab holds it.
    [Collection("PluginLoader")]
    public class RecordingPropertiesSheetTests
    {
        // the library's application (settings over in-memory databases) with the indexer and its custom subject fields as the
        // program's Application makes them, its recording databases in the recording's folder, and the sheet's plugin
        public class PropertiesAppProxy : PelmeRelStartPageSheetTests.LibraryAppProxy
        {
            /// <summary>
            /// This is returned for the SheetPlugins getter and holds one plugin, so the command
            /// can find the recording-information sheet it opens.
            /// </summary>
            readonly ISheetPlugins _sheets = new BraneRix.UI.Core.Plugins(new IPlugin[] { new TXRecordingInfoheetPlugin() });
            /// <summary>
            /// Built on the first RecordingIndexer get and then kept, so later calls on the same
            /// proxy share the same in-memory databases.
            /// </summary>
            IRecordingIndexer _indexer;
            IRecordingIndexer Indexer()
            {
                // The repository and the custom subject fields share this in-memory database, and
                // the indexer's local data gets a second one. The proxy is passed as the
                // application through an object cast because the proxy class is not statically
                // typed as IApplication.
                var repository = new BraneRix.UI.Core.RecordingIndexRepository(BraneRix.Data.Sqlite.DefaultData.CreateInMemory());
                var local = BraneRix.Data.Sqlite.DefaultData.CreateInMemory();
                return new BraneRix.UI.Core.RecordingIndexer((IApplication)(object)this, local, null, repository, new CustomSubjectFields(repository, local, null));
            }
            /// <summary>
            /// One real Application shared by every proxy; calls to CreateLocalRecordingDataWrapper
            /// are forwarded to it with the original arguments.
            /// </summary>
            static readonly BraneRix.UI.Core.Application Files = new BraneRix.UI.Core.Application(false);
            /// <summary>
            /// Property getters reach a DispatchProxy as their accessor methods, hence names such
            /// as get_SheetPlugins. Any name not matched here falls through to the base library
            /// proxy.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) => method.Name == "get_SheetPlugins" ? _sheets
                : method.Name == "CreateLocalRecordingDataWrapper" ? method.Invoke(Files, args)
                : method.Name == "get_RecordingIndexer" ? _indexer ?? (_indexer = Indexer()) : base.Invoke(method, args);
        }

        /// <summary>
        /// Blocks on the Open task, and fails the calling test unless the workspace reports the
        /// recording as opened.
        /// </summary>
        internal static Workspace Opened(string dir)
        {
            var workspace = MainWindowCommandsTests.NewWorkspace(DispatchProxy.Create<IApplication, PropertiesAppProxy>());
            // found as the program's scanner finds it: the signal files with the workspace database the details are saved to
            var plugins = NativeSqliteFileFormatTests.LoadPlugins(typeof(BraneRix.DataEngine.LorvitorFileFormat.JaltaLia), typeof(BraneRix.DataEngine.SqliteFileFormat.SqlitePlugin));
            // Single throws unless the folder scans as exactly one recording, so each test folder
            // must hold only one.
            Assert.True(workspace.Open(CompositeScanner.CreateNew(plugins).ScanPath(dir).Single()).Result);
            return workspace;
        }

        // the command run; the sheet's UI in a shown form, as the window's tab holds it
        static Control Properties(Workspace workspace, Form form)
        {
            // Mono: the attachments page's shell image list comes from libWin32.so (stubs/Win32), looked for beside the shadow-copied Core.dll
            var core = typeof(SettingsPage).Assembly;
            SignalSheetViewsTests.Natives(core);
            MainWindowCommandsTests.Run(workspace, new EditRecordingPropertiesCommand(new ToolStripMenuItem(), new ToolStripButton()));
            // IsType fails unless the command left this sheet type active. CreateUI builds a new
            // control that the test hosts itself instead of the window's tab.
            var control = Assert.IsType<TXNotesEditorSheet>(workspace.ActiveSheet).CreateUI();
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Pump(() => true);
            return control;
        }

        /// <summary>
        /// Checks the condition before each round of DoEvents, so a condition that is already true
        /// returns without processing any messages. It throws TimeoutException once 10 seconds of
        /// wall-clock time pass.
        /// </summary>
        static void Pump(Func<bool> until)
        {
            for (var end = DateTime.Now.AddSeconds(10); DateTime.Now < end; System.Windows.Forms.Application.DoEvents())
                if (until()) return;
            throw new TimeoutException();
        }

        /// <summary>
        /// Searches every descendant by Name; Single throws if the name is missing or appears more
        /// than once.
        /// </summary>
        static T Find<T>(Control control, string name) where T : Control => (T)control.Controls.Find(name, true).Single();

        /// <summary>
        /// Writes one signal of 600 samples rising by 0.5, from 0 up to 299.5, into a fresh folder
        /// and returns that folder.
        /// </summary>
        internal static string Made()
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, Enumerable.Range(0, 600).Select(i => 0.5 * i).ToArray());
            return dir;
        }

        [Fact]
        public void The_subject_page_shows_the_recordings_subject_and_OK_saves_a_changed_name_and_an_unparsed_height_as_unknown()
        {
            var dir = Made();
            var workspace = Opened(dir);
            // The stored name and a valid height are saved before the sheet opens, so the page
            // must show the stored values. The height is later replaced by text that cannot be
            // parsed.
            workspace.SubjectInfo.LastName = "Doe";
            workspace.SubjectInfo.Height = 1.8;
            workspace.SaveSubjectInfo();
            // A MemoryAppender on the AuditLogger logger captures the audit event. Level All lets
            // every event through, and the hierarchy is marked Configured because log4net treats
            // an unconfigured repository as disabled.
            var audit = new log4net.Appender.MemoryAppender();
            var auditor = (log4net.Repository.Hierarchy.Logger)LogManager.GetLogger("AuditLogger").Logger;
            auditor.Level = log4net.Core.Level.All;
            auditor.AddAppender(audit);
            auditor.Hierarchy.Configured = true;
            using (new FormsContext())
            using (var form = new Form())
            {
                var control = Properties(workspace, form);
                // Each strip item's Tag holds the page it shows, and the first item's page must be
                // the one visible when the sheet opens.
                var first = Find<ToolStrip>(control, "_itemsToolStrip").Items[0];
                var page = Assert.IsType<SubjectInfoPage1>(first.Tag);
                Assert.True(page.Visible);
                Assert.Equal("Doe", Find<TextBox>(page, "_lastNameTextBox").Text);

                Find<TextBox>(page, "_lastNameTextBox").Text = "Smith";
                Find<TextBox>(page, "_heightTextBox").Text = "tall";
                var sheet = workspace.ActiveSheet;
                Find<Button>(control, "_okButton").PerformClick();
                // The sheet leaves workspace.Sheets only after OK has been handled, so waiting on
                // that keeps the close below from racing the save.
                Pump(() => !workspace.Sheets.Contains(sheet));
            }
            // Detached after the form is gone so the logger, which is shared through LogManager,
            // stops feeding this appender in later tests.
            auditor.RemoveAppender(audit);
            Assert.Contains(audit.GetEvents(), e => e.MessageObject.ToString().Contains("Message = Patient info changed"));
            workspace.Close().Wait();

            // Reopening from disk shows the values were saved to the workspace database and are
            // not just held in memory. "tall" does not parse, so the height is stored as not
            // valid.
            var again = Opened(dir);
            Assert.Equal("Smith", again.SubjectInfo.LastName);
            Assert.False(again.SubjectInfo.IsHeightValid);
        }

        [Fact]
        public void A_file_dropped_on_the_attachments_page_is_copied_into_the_recordings_folder_and_listed_and_deleted_from_it()
        {
            var dir = Made();
            var workspace = Opened(dir);
            // The file is made in a separate folder so that its copy in the recording folder has a
            // different path.
            var file = Path.Combine(LorvitorTasksTests.NewFolder(), "scan.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            using (new FormsContext())
            using (var form = new Form())
            {
                var control = Properties(workspace, form);
                // its button clicked (the strip's ItemClicked, as a mouse click raises it)
                var strip = Find<ToolStrip>(control, "_itemsToolStrip");
                // Single requires exactly one strip item whose Tag is the attachments page.
                var button = strip.Items.Cast<ToolStripItem>().Single(i => i.Tag is AttachmentsControl);
                // OnItemClicked is protected, so it is called through reflection to raise
                // ItemClicked as a mouse click would.
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(strip, new object[] { new ToolStripItemClickedEventArgs(button) });
                var page = (AttachmentsControl)button.Tag;
                var list = Find<ListView>(page, "_documentsListView");
                Pump(() => page.Visible);

                // A FileDrop payload of one path, at position 0,0, with every effect allowed and
                // chosen.
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
                // The parameter types pick the page's own (object, DragEventArgs) handler and not
                // Control.OnDragDrop(DragEventArgs), which would be an ambiguous match by name
                // alone.
                typeof(AttachmentsControl).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(DragEventArgs) }, null).Invoke(page, new object[] { page, drop });
                var copy = Path.Combine(dir, "scan.pdf");
                // The copy exists as soon as the handler returns, but the list is filled later,
                // hence the Pump that follows.
                Assert.True(File.Exists(copy));
                Pump(() => list.Items.Count > 0);
                // Each list item's Tag holds the full path of the copied file.
                Assert.Equal(copy, Assert.Single(list.Items.Cast<ListViewItem>()).Tag);

                // The item is selected and the list focused before the handler is called, because
                // the Delete key acts on the selection.
                list.Items[0].Selected = true;
                list.Focus();
                typeof(AttachmentsControl).GetMethod("OnListViewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { list, new KeyEventArgs(Keys.Delete) });
                // The file is removed synchronously, while the list catches up only on a later
                // message, so the test pumps until it is empty.
                Assert.False(File.Exists(copy));
                Pump(() => list.Items.Count == 0);
                Assert.Empty(list.Items);
            }
        }
    }
}
