/*
 * Shows the plugins overview settings page in a real form for an AppPlugins of five plugins and
 * checks the list it builds. Rows follow input order, with cells for name, supplier, version,
 * licence and status. Failing plugins get grey text or their own image, and rows are grouped by
 * plugin type in order of first appearance. A search box filters rows by name without regard to
 * case. The page reaches the plugins through a workspace whose application answers get_Plugins.
 * Between the checks and the filtering, a PNG of the screen area under the form is saved to the
 * temp folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The plugins overview settings page shown under Xvfb through its own class, filled from an AppPlugins.
    public class PluginsOverviewTests
    {
        public class NewPlugin : IPlugin
        {
            /// <summary>
            /// A plugin on the newer IPlugin only, so it has no supplier. Its fixed version 7, 2, 1
            /// shows as the text 7.2.1.
            /// </summary>
            public NewPlugin(string id, PluginType type, LicensingStatus licensing, PluginStatus status) { ID = id; Type = type; Licensing = licensing; Status = status; }
            public string ID { get; }
            public string Name => ID;
            public string Description => "about " + ID;
            public LicensingStatus Licensing { get; }
            public PluginType Type { get; }
            public PluginStatus Status { get; set; }
            public Version Version => new Version(7, 2, 1);
        }

        // A plugin on the older base as well (as the FileFormatPlugin): it has a supplier.
        public class OldBasePlugin : NewPlugin, BraneRix.ComponentModel.IPlugin
        {
            /// <summary>
            /// First in the input, so it becomes row 0 and FileFormat becomes the first group.
            /// </summary>
            public OldBasePlugin() : base("EDF File Format", PluginType.FileFormat, LicensingStatus.NoneRequired, PluginStatus.OK) { }
            public string Supplier => "Melbelor";
            public string SupplierURL => "example.org";
            /// <summary>
            /// These are implemented explicitly because the older interface's Licensing, Type and
            /// Status have the same names as the newer ones but enum types from another namespace.
            /// </summary>
            BraneRix.ComponentModel.LicensingStatus BraneRix.ComponentModel.IPlugin.Licensing => BraneRix.ComponentModel.LicensingStatus.NoneRequired;
            BraneRix.ComponentModel.PluginType BraneRix.ComponentModel.IPlugin.Type => BraneRix.ComponentModel.PluginType.FileFormat;
            BraneRix.ComponentModel.PluginStatus BraneRix.ComponentModel.IPlugin.Status { get; set; }
        }

        /// <summary>
        /// Walks the whole control tree, so the list and the search box are found however deeply
        /// the page nests them.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        [Fact]
        public void Plugins_overview_page_lists_the_application_plugins_by_type_greys_the_unlicensed_and_filters_by_name()
        {
            var plugins = new AppPlugins(new IPlugin[]
            {
                new OldBasePlugin(),
                new NewPlugin("ECG Detector", PluginType.Detector, LicensingStatus.HasValidLicense, PluginStatus.OK),
                new NewPlugin("Spindle Detector", PluginType.Detector, LicensingStatus.LicenseIsInvalid, PluginStatus.LicenseFailed),
                new NewPlugin("Marker Grid Sheet", PluginType.Sheet, LicensingStatus.NoneRequired, PluginStatus.LoadFailed),
                new NewPlugin("Cloud Upload", PluginType.Services, LicensingStatus.NoneRequired, PluginStatus.VersionIncompatibility),
            });
            // The workspace answers get_Application and the application answers get_Plugins: the
            // path the page takes to the plugin list.
            var application = Answering<Lorvitor.ApplicationModel.IApplication>.Make(new Dictionary<string, object> { ["get_Plugins"] = plugins });
            var workspace = Answering<Lorvitor.ApplicationModel.IWorkspace>.Make(new Dictionary<string, object> { ["get_Application"] = application });

            using (var form = new Form { Size = new Size(640, 440), Text = "Plugins" })
            using (var page = new PluginsOverviewPage(workspace) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                // Lets the form handle its pending messages so the page is laid out before its
                // list is read.
                Application.DoEvents();

                var list = All(page).OfType<ListView>().Single();
                Assert.Equal(new[] { "EDF File Format", "ECG Detector", "Spindle Detector", "Marker Grid Sheet", "Cloud Upload" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                var edf = list.Items[0];
                // Cells in column order: name, supplier, version, licence shown as Yes for a
                // plugin needing none, then status.
                Assert.Equal(new[] { "EDF File Format", "Melbelor", "7.2.1", "Yes", "PluginStatusOK" }, edf.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                // a plugin on the newer base only: no supplier
                Assert.Equal("", list.Items[1].SubItems[1].Text);
                Assert.Equal("No", list.Items[2].SubItems[3].Text);
                // The plugin with an invalid licence reads No and is drawn in grey.
                Assert.Equal(Color.Gray, list.Items[2].ForeColor);
                Assert.Equal(new[] { "PluginStatusNoLicense", "PluginStatusLoadFailed", "PluginStatusVersionIncompatibility" }, list.Items.Cast<ListViewItem>().Skip(2).Select(i => i.SubItems[4].Text));
                // Image index per row: 0 for both OK plugins, 1 for the load failure, and 2 for
                // both the licence failure and the version incompatibility.
                Assert.Equal(new[] { 0, 0, 2, 1, 2 }, list.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
                Assert.Same(list.Items[1].Group, list.Items[2].Group);
                // Groups are named after the types in the order each type first appears. Both
                // detectors share one group.
                Assert.Equal(new[] { "FileFormat", "Detector", "Sheet", "Services" }, list.Groups.Cast<ListViewGroup>().Select(g => g.Name));
                // The Services group's header text is PluginTypeMisc.
                Assert.Equal("PluginTypeMisc", list.Groups["Services"].Header);

                // A picture of the screen under the form (Mono's DrawToBitmap leaves the child controls out).
                form.Refresh();
                // Pumps messages for about 400 ms, 20 rounds of 20 ms, so the form is painted on
                // screen before its area is copied.
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                using (var bmp = new Bitmap(form.Width, form.Height))
                {
                    // Copies the screen rectangle at the form's position and size into the bitmap,
                    // child controls included.
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), "plugins-overview.png"), ImageFormat.Png);
                }

                // DETECTOR in capitals keeps the two rows whose names contain Detector and drops
                // the other three, so the filter ignores case.
                All(page).OfType<BraneRix.UI.Forms.SearchBox>().Single().Text = "DETECTOR";
                Assert.Equal(new[] { "ECG Detector", "Spindle Detector" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                form.Close();
            }
        }
    }
}
