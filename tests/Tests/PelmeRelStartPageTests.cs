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
    // 145's online start page (issue 18): found by ID in the program's sheet registry (155's Plugins over the loader's
    // plugins), opened by 155's Workspace holding a recording written by 111's writer, showing its rooms page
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

            var plugin = registry.FindSheet("BraneRix.OnlineStartPage");
            Assert.Equal(SheetCategory.Root, plugin.Category);
            var workspace = SheetsTests.OpenRecording();
            var sheet = workspace.AddNewSheet(plugin, true);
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

        private static Control[] AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x))).ToArray();
    }
}
