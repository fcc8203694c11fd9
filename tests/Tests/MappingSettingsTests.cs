/*
 * Exercises three settings screens in real windows, using in-memory data and interface objects
 * built by Answering<T>.Make from dictionaries keyed by getter names. The screens are the mappings
 * dialog with its marker mapping sub-dialog, the advanced page, and the overview templates page.
 * Each test shows its form and pumps the message loop with Application.DoEvents so the controls
 * finish loading, then looks up controls by type or Name through the recursive All walk. The
 * mappings test points the process-wide settings and event databases at one in-memory database and
 * sets them back to null in finally, so later tests in the collection do not inherit it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using BraneRix.Data.Sqlite;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW.EventTypes;
using Lorvitor.DataManagementFW.Mapping;
using Lorvitor.LocalSettingsProviders;
using Xunit;

namespace Tests
{
    // The mapping settings under Xvfb through their own classes, on a made MappingManager/EventManager.
    // the settings databases are process-wide too
    [Collection("PluginLoader")]
    public class MappingSettingsTests
    {
        /// <summary>
        /// Gives the application a file format plugin whose FileType is "EDF", the same text as the
        /// Category of the mapping stored in the first test; CreateScanner returns null because
        /// nothing is scanned here.
        /// </summary>
        public class EdfPlugin : FileFormatPlugin
        {
            public override string ID => "EDF File Format";
            public override string Name => ID;
            public override Version Version => new Version(1, 0);
            public override IScanner CreateScanner() => null;
            public override string FileType => "EDF";
        }

        /// <summary>
        /// Walks the control tree depth-first, yielding each child followed by all of its
        /// descendants but never the starting control itself; for a form holding a panel that holds
        /// a button, the result is panel, button.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        [Fact]
        public void Mappings_dialog_lists_the_category_mappings_and_a_marker_mapping_added_through_its_dialog_is_stored_on_apply()
        {
            // The in-memory database is disposed when this using ends, after the finally below has
            // already cleared both database registrations.
            using (var local = DefaultData.CreateInMemory())
            {
                SettingsPropertiesManager.SetDatabases(local, null);
                EventManager.SetDatabases(local);
                try
                {
                    // The mapping is saved through the provider before the manager loads, so the
                    // dialog's list starts with exactly this one row.
                    var provider = new MappingsLocalSettingsProvider(local, null);
                    provider.SaveMapping(new MappingItem("EEG C3-A2", "C3", "EEG", "", MappingType.Signal, "uV") { Category = "EDF" });
                    var mappings = new MappingManager(provider);
                    mappings.Load();
                    // These installed event types are what the marker mapping dialog must offer as
                    // completions, checked at the asserts after the click.
                    var events = ExeHandlersTests.InstalledEvents(local);
                    var application = Answering<Lorvitor.ApplicationModel.IApplication>.Make(new Dictionary<string, object>
                    {
                        ["get_Plugins"] = new AppPlugins(new IPlugin[] { new EdfPlugin() }), ["get_Mappings"] = mappings, ["get_Events"] = events,
                    });
                    var workspace = Answering<Lorvitor.ApplicationModel.IWorkspace>.Make(new Dictionary<string, object> { ["get_Application"] = application, ["get_IsLoaded"] = false });

                    using (var dialog = new MappingsSettingsDialog(workspace))
                    {
                        dialog.Show();
                        Application.DoEvents();
                        var page = All(dialog).OfType<MappingEditor>().Single();
                        var list = All(page).OfType<ListView>().Single();
                        // The row reads label, "EEG", "C3", type: the list's second and third
                        // columns hold the MappingItem's third and second constructor arguments,
                        // in that swapped order.
                        Assert.Equal(new[] { "EEG C3-A2", "EEG", "C3", MappingType.Signal.ToString() }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

                        // The marker mapping dialog is modal: a timer fills it in and presses OK.
                        string[] offered = null;
                        // A Windows Forms timer ticks on the UI thread, so it keeps firing inside
                        // the modal dialog's own message loop while PerformClick below is blocked.
                        var timer = new Timer { Interval = 50 };
                        timer.Tick += (s, e) =>
                        {
                            // Until the modal form has opened, the tick does nothing and waits for
                            // the next 50 ms interval.
                            var form = Application.OpenForms.OfType<AddEditMarkerMapping>().FirstOrDefault();
                            if (form == null) return;
                            // Stopping first keeps a later tick from filling in and confirming a
                            // second dialog.
                            timer.Stop();
                            // The text boxes are keyed by Name, so a renamed box in the dialog
                            // makes this lookup throw.
                            var boxes = All(form).OfType<TextBox>().ToDictionary(b => b.Name);
                            offered = boxes["_newTypeTextBox"].AutoCompleteCustomSource.Cast<string>().ToArray();
                            boxes["_originalTypeTextBox"].Text = "Obstructive Apnea";
                            boxes["_newTypeTextBox"].Text = FullTypes.Apnea.Obstructive.ToString();
                            All(form).OfType<Button>().Single(b => b.Name == "_okButton").PerformClick();
                        };
                        timer.Start();
                        // This click returns only after the timer's OK click has closed the modal
                        // dialog, so offered is set by the next lines.
                        All(page).OfType<Button>().Single(b => b.Name == "_markerMappingButton").PerformClick();
                        // Disposed only after the modal has closed, since the tick handler is what
                        // ends it.
                        timer.Dispose();

                        // the installed event types
                        Assert.Contains(FullTypes.Apnea.Obstructive.ToString(), offered);
                        // The completions must be exactly the installed type names, no more and no
                        // fewer, with order ignored.
                        Assert.Equal(events.Types.Select(t => t.Name).OrderBy(n => n), offered.OrderBy(n => n));
                        var added = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Obstructive Apnea");
                        // new, not yet stored
                        Assert.Equal(Color.Blue, added.ForeColor);
                        // Applying is what writes the new mapping; closing the dialog alone is not
                        // expected to store it.
                        page.OnApply();
                        dialog.Close();
                    }

                    // A fresh manager over the same provider shows the mapping was persisted, not
                    // just held in the first manager's memory.
                    var reloaded = new MappingManager(provider);
                    reloaded.Load();
                    // The stored destination must match the type parsed from "Apnea" and
                    // "Obstructive", the form the text typed into the new type box is expected to
                    // become.
                    Assert.Equal(MarkerType.Parse("Apnea", "Obstructive").ToString(), reloaded.FindCategory("EDF").Find("Obstructive Apnea", MappingType.Marker).DestinationType);
                }
                finally { SettingsPropertiesManager.SetDatabases(null, null); EventManager.SetDatabases(null); }
            }
        }

        [Fact]
        public void Advanced_page_shows_the_stored_application_settings_and_the_settings_locations()
        {
            // The settings are built in memory and never stored, so any key not set here falls
            // back to the page's default.
            var settings = new SettingsProperties("Settings", "tester");
            settings.Name = "ApplicationSettings";
            settings.SetValue("CopyRecordingToTemp", true);
            settings.SetValue("AllowUsersToOpenALockedRecording", false);
            var workspace = Answering<Lorvitor.ApplicationModel.IWorkspace>.Make(new Dictionary<string, object>());

            using (var form = new Form { Size = new Size(640, 600) })
            using (var page = new AdvancedPage(workspace, settings) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                var boxes = All(page).OfType<CheckBox>().ToDictionary(b => b.Name);
                Assert.True(boxes["_copyRecordingLocallyChBox"].Checked);
                Assert.False(boxes["_allowToOpenALockedRecording"].Checked);
                // nothing stored: its default
                Assert.True(boxes["_singleBodySourceCheckBox"].Checked);
                Assert.Equal(Lorvitor.ApplicationModel.PathInfo.DefaultUserSettingsPath, All(page).OfType<TextBox>().Single(t => t.Name == "_userSettingsPathTextBox").Text);
                form.Close();
            }
            // the page's write-access probe left a test value in the machine's registry
            Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Lorvitor.ApplicationModel.PathInfo.RegistrySoftwarePath, true)?.DeleteValue("WriteAccessTest", false);
        }

        [Fact]
        public void Overview_templates_page_lists_only_the_user_overview_templates_and_reports_a_deleted_one()
        {
            // Only the first template is both an overview and a user template: the second is a
            // system template and the third is not an overview.
            var templates = new Lorvitor.ApplicationModel.ISheetTemplate[]
            {
                new SignalSheetTemplate { Name = "Night overview", IsOverviewSheet = true },
                new SignalSheetTemplate { Name = "Factory overview", IsOverviewSheet = true, IsSystem = true },
                new SignalSheetTemplate { Name = "EEG page" },
            };
            var manager = Answering<Lorvitor.ApplicationModel.ITemplateManager>.Make(new Dictionary<string, object> { ["get_SheetTemplates"] = templates });
            var application = Answering<Lorvitor.ApplicationModel.IApplication>.Make(new Dictionary<string, object> { ["get_Templates"] = manager });
            var workspace = Answering<Lorvitor.ApplicationModel.IWorkspace>.Make(new Dictionary<string, object> { ["get_Application"] = application });

            using (var form = new Form { Size = new Size(480, 320) })
            using (var page = new OverviewTemplatesPage(workspace) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                var item = Assert.Single(All(page).OfType<SheetTemplateControlItem>());
                Assert.Same(templates[0], item.Template);
                var delete = All(item).OfType<LinkLabel>().Single(l => l.Name == "_deleteTemplateLink");
                // LinkLabel has no public way to perform a click, so its protected OnLinkClicked
                // is called by reflection to raise LinkClicked with the link's first Link.
                typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(delete, new object[] { new LinkLabelLinkClickedEventArgs(delete.Links[0]) });
                // Deleting both records the template in DeletedTemplates and removes its item from
                // the page.
                Assert.Equal(new[] { templates[0] }, page.DeletedTemplates);
                Assert.Empty(All(page).OfType<SheetTemplateControlItem>());
                form.Close();
            }
        }
    }
}
