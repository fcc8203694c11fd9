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
    // 145's online start page (issue 18): chosen by the /online handler's DefaultStartSheet, found by ID in the program's
    // sheet registry (155's Plugins over the loader's plugins) and opened by 155's Workspace on start, showing its rooms page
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
                Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet = "BraneRix.OnlineStartPage"; // as 130's /online handler sets it
                workspace.AddStaticSheets(); // what the main window does on start
                sheet = workspace.Sheets.ToArray().Single();
            }
            finally { Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet = saved; }
            Assert.Equal("OnlineStartPageSheet", sheet.GetType().Name); // the loader's copy of the plugin assembly
            Assert.Equal("StartPage", sheet.Name); // an empty name: the start page caption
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
