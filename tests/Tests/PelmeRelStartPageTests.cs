using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.PelmeRel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The online start page: chosen by the /online handler's DefaultStartSheet, found by ID in the program's
    // sheet registry (the Plugins over the loader's plugins) and opened by the Workspace on start, showing its rooms page
    // (no room set up here: its empty-rooms panel).
    [Collection("PluginLoader")]
    public class PelmeRelStartPageTests
    {
        [Fact]
        public void The_online_start_page_opens_through_the_sheet_registry_and_shows_its_page()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "pelmerel-start-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            var location = typeof(OnlineStartPageSheetPlugin).Assembly.Location;
            File.Copy(location, Path.Combine(plugins, Path.GetFileName(location)));
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var registry = new BraneRix.UI.Core.Plugins(PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins));

            Assert.Equal(SheetCategory.Root, registry.FindSheet("BraneRix.OnlineStartPage").Category);
            StartAppProxy.Registry = registry;
            var workspace = new BraneRix.UI.Core.Workspace(true, DispatchProxy.Create<IApplication, StartAppProxy>()) { AddToLibrary = false };
            var saved = Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet;
            ISheet sheet;
            try
            {
                // as the /online handler sets it
                Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet = "BraneRix.OnlineStartPage";
                // what the main window does on start
                workspace.AddStaticSheets();
                sheet = workspace.Sheets.ToArray().Single();
            }
            finally { Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet = saved; }
            // the loader's copy of the plugin assembly
            Assert.Equal("OnlineStartPageSheet", sheet.GetType().Name);
            // an empty name: the start page caption
            Assert.Equal("StartPage", sheet.Name);
            SheetsTests.Show(sheet, "online-start-page.png", c =>
            {
                Assert.Equal("OnlineStartPageControl", c.GetType().Name);
                Assert.Same(workspace, c.GetType().GetProperty("Workspace").GetValue(c));
                // no online room is set up on this machine: the page shows its "create a room" panel
                Assert.Contains(AllControls(c), x => x.GetType().Name == "OnlineRoomsEmptyControl" && x.Visible);
            });
        }

        public class StartAppProxy : SheetsTests.AppProxy
        {
            internal static ISheetPlugins Registry;
            protected override object Invoke(MethodInfo method, object[] args) => method.Name == "get_SheetPlugins" ? Registry : base.Invoke(method, args);
        }

        private static Control[] AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x))).ToArray();
    }
}
