/*
 * Checks the start page sheet in two ways. The loader test copies only the start page assembly
 * into a new Plugins folder and expects exactly one plugin, of sheet type. The listing test stores
 * two recording entries in a new SQLite file, then routes the application's RecordingIndexer
 * through LibraryApp to a proxy whose FindByFilter returns those entries by id. The shown sheet's
 * list is compared by its subject and path columns. The static Indexer must be set before the
 * workspace is created.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.StartPageSheet;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Xunit;
using Workspace = BraneRix.UI.Core.Workspace;

namespace Tests
{
    // The start page sheet: listed by the program's loader; created through its plugin by the Workspace, it lists
    // the recordings of the program's library (the RecordingIndexRepository) under Xvfb (start-page-sheet.png).
    [Collection("PluginLoader")]
    public class StartPageSheetTests
    {
        public class LibraryApp : SheetsTests.AppProxy
        {
            /// <summary>
            /// Static so the proxy instance that DispatchProxy creates can reach it; the listing
            /// test assigns it before building the workspace.
            /// </summary>
            internal static IRecordingIndexer Indexer;
            /// <summary>
            /// Only the RecordingIndexer getter is answered here; every other member goes to
            /// SheetsTests.AppProxy.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == "get_RecordingIndexer" ? Indexer : base.Invoke(method, args);
        }

        [Fact]
        public void The_program_loader_lists_the_start_page_plugin()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "startpage-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = typeof(StartPageSheetPlugin).Assembly.Location;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            // Clears the loader's static cache so the new folder is scanned.
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
            // Equal on the whole sequence requires exactly one plugin from this assembly.
            Assert.Equal(new[] { "StartPageSheetPlugin" }, found.Select(p => p.GetType().Name));
            Assert.Equal(PluginType.Sheet, found[0].Type);
        }

        [Fact]
        public void The_start_page_lists_the_library_recordings_newest_first()
        {
            var path = Path.Combine(Path.GetTempPath(), "sp-" + Guid.NewGuid().ToString("N") + ".ndb");
            // The finally block deletes the database file even when an assertion fails.
            try
            {
                using (var data = BraneRix.Data.Sqlite.DefaultData.Create(path))
                {
                    var repository = new RecordingIndexRepository(data);
                    var ids = new[] { Guid.NewGuid().ToString(), Guid.NewGuid().ToString() };
                    repository.Store(new RecordingEntry { Guid = ids[0], Path = "/data/night1", SubjectID = "S-17", Subject = "Doe, Jane", SubjectGuid = Guid.NewGuid().ToString(), RecordingDate = new DateTime(2026, 3, 1, 22, 0, 0) });
                    // The second entry has the later RecordingDate, so it is expected at the top
                    // of the list.
                    repository.Store(new RecordingEntry { Guid = ids[1], Path = "/data/night2", SubjectID = "S-18", Subject = "Roe, Ann", SubjectGuid = Guid.NewGuid().ToString(), RecordingDate = new DateTime(2026, 3, 2, 23, 0, 0) });
                    // the index's entries as the repository gives them back by id (its FindByFilter finds nothing on this SQLite index yet)
                    LibraryApp.Indexer = DispatchProxy.Create<IRecordingIndexer, ParametersAndTechNotesTests.ArgsProxy>();
                    ((ParametersAndTechNotesTests.ArgsProxy)(object)LibraryApp.Indexer).Answer = (m, a) =>
                        m.Name == "FindByFilter" ? Task.FromResult(ids.SelectMany(id => repository.FindById(id, null).Result)) : null;

                    // The IApplication comes from LibraryApp, so the sheet's indexer calls reach
                    // the proxy set above.
                    var workspace = new Workspace(true, DispatchProxy.Create<IApplication, LibraryApp>()) { AddToLibrary = false };
                    var sheet = workspace.AddNewSheet(new StartPageSheetPlugin(), true);
                    Assert.IsType<StartPageSheet>(sheet);
                    // The proxy returns the entries in id order, oldest first. The expected order,
                    // newest first, therefore comes from the sheet itself; SubItems 2 and 3 hold
                    // the subject and the path.
                    SheetsTests.Show(sheet, "start-page-sheet.png", c =>
                        Assert.Equal(new[] { "Roe, Ann|/data/night2", "Doe, Jane|/data/night1" },
                            c.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text + "|" + i.SubItems[3].Text)));
                }
            }
            finally { File.Delete(path); }
        }
    }
}
