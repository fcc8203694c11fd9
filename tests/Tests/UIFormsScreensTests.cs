/*
 * Shows forms screens, each inside a form or as its own dialog, and checks what their controls
 * display and write back. Fakes for the application, workspace, settings and recording are built
 * from tables keyed by getter names. Small classes stand in for a plugin and a bio-calibration
 * manager. After Show, Application.DoEvents lets pending messages run before the control tree is
 * searched with All. Dialogs whose Initialize is private get their view model through reflection,
 * and a click on OK is checked through the Applied event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Models;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;
using Xunit;
using Application = System.Windows.Forms.Application;
using RecordingEntry = BraneRix.ComponentModel.RecordingEntry;
using SelectFormatting = BraneRix.ComponentModel.ViewModels.SelectFormatting;

namespace Tests
{
    // Screens of the forms part (and the impedance list) shown under Xvfb through their own classes.
    public class UIFormsScreensTests
    {
        /// <summary>
        /// Walks the control tree depth first, taking each child and then all its descendants
        /// before the next child; the control passed in is not included.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// A minimal detector plugin whose ID also serves as its name and description, with status
        /// OK.
        /// </summary>
        private class Plugin : IPlugin
        {
            public Plugin(string id) { ID = id; }
            public string ID { get; }
            public string Name => ID;
            public string Description => ID;
            public LicensingStatus Licensing => LicensingStatus.NoneRequired;
            public PluginType Type => PluginType.Detector;
            public PluginStatus Status { get; set; } = PluginStatus.OK;
            public Version Version => new Version(1, 0);
        }

        [Fact]
        public void Plugins_dialog_lists_the_application_plugins_and_the_excluded_plugin_ids()
        {
            // The excluded IDs form one semicolon-separated setting, and the security page must
            // list them one per entry in the same order.
            var settings = Answering<IAppSettings>.Make(new Dictionary<string, object> { ["get_PluginExcludes"] = "Old Importer;Beta Sheet" });
            var application = Answering<Lorvitor.ApplicationModel.IApplication>.Make(new Dictionary<string, object>
            {
                ["get_Plugins"] = new AppPlugins(new IPlugin[] { new Plugin("ECG Detector"), new Plugin("Spindle Detector") }),
                ["get_Settings"] = settings,
            });
            var workspace = Answering<Lorvitor.ApplicationModel.IWorkspace>.Make(new Dictionary<string, object> { ["get_Application"] = application });

            // Only the workspace is passed in; the fakes behind it answer Application, Plugins and
            // Settings.
            using (var dialog = new ToolsPluginsDialog(workspace))
            {
                dialog.Show();
                Application.DoEvents();

                var pages = All(dialog).OfType<SettingsPage>().ToList();
                // Exactly two settings pages appear, overview then security, and the overview's
                // single list view shows the plugins in the order given.
                Assert.Equal(new[] { typeof(PluginsOverviewPage), typeof(PluginSecurityPage) }, pages.Select(p => p.GetType()));
                Assert.Equal(new[] { "ECG Detector", "Spindle Detector" }, All(pages[0]).OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(new[] { "Old Importer", "Beta Sheet" }, All(pages[1]).OfType<ListBox>().Single().Items.Cast<object>().Select(i => i.ToString()));
            }
        }

        /// <summary>
        /// Keeps procedures and steps in memory. Saving replaces both arrays so a test can read
        /// what was saved, adding does nothing, and every procedure gets all the steps.
        /// </summary>
        private class Manager : IBioCalibrationManager
        {
            public BioCalibrationProcedure[] Procedures;
            public BioCalibrationStep[] Steps;
            public BioCalibrationProcedure[] LoadProcedures() => Procedures;
            public BioCalibrationStep[] LoadSteps() => Steps;
            public void SaveProceduresAndSteps(IEnumerable<BioCalibrationProcedure> procedures, IEnumerable<BioCalibrationStep> steps) { Procedures = procedures.ToArray(); Steps = steps.ToArray(); }
            public void AddProceduresAndSteps(IEnumerable<BioCalibrationProcedure> procedures, IEnumerable<BioCalibrationStep> steps) { }
            public BioCalibrationStep[] GetStepsForProcedure(BioCalibrationProcedure procedure) => Steps;
        }

        [Fact]
        public void Bio_calibration_page_lists_procedures_and_steps_and_saves_what_the_lists_hold()
        {
            var eyes = new BioCalibrationStep { Step = "Eyes closed", Result = "Alpha in O1/O2" };
            // Only this step is global, and the procedure lists both steps by ID.
            var blink = new BioCalibrationStep { Step = "Blink five times", Result = "Blinks in E1/E2", IsGlobal = true };
            var manager = new Manager
            {
                Procedures = new[] { new BioCalibrationProcedure { ID = "p1", Name = "Adult PSG", StepIds = new[] { eyes.ID, blink.ID } } },
                Steps = new[] { eyes, blink },
            };

            using (var form = new Form { Size = new Size(640, 480) })
            using (var page = new BioCalibrationPage(manager) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                // One list view shows the procedure's name. The steps list is the one with two
                // rows, and its second column holds each step's result.
                var lists = All(page).OfType<ListView>().ToList();
                Assert.Contains(lists, l => l.Items.Cast<ListViewItem>().Select(i => i.Text).SequenceEqual(new[] { "Adult PSG" }));
                var steps = lists.Single(l => l.Items.Count == 2);
                Assert.Equal("Blinks in E1/E2", steps.Items.Cast<ListViewItem>().Single(i => i.Text == "Blink five times").SubItems[1].Text);

                // Clearing the procedures first means a non-null value after OnApply can only come
                // from the save.
                manager.Procedures = null;
                page.OnApply().Wait();
                Assert.Equal("Adult PSG", manager.Procedures.Single().Name);
                // The steps are saved as blink, the global one, then eyes, which differs from the
                // order the manager held them in.
                Assert.Equal(new[] { blink, eyes }, manager.Steps);
            }
        }

        [Fact]
        public void Impedance_list_shows_each_sensor_with_its_impedance_and_state_by_the_limits()
        {
            // Builds a sensor with its label and unipolar flag; a handler is attached before
            // Impedance is set, so the change event has a subscriber when the value is assigned.
            SensorView Sensor(string label, double impedance, bool unipolar)
            {
                var sensor = new SensorView { Label = label, IsUnipolar = unipolar };
                sensor.ImpetanceChanged += (o, e) => { };
                sensor.Impedance = impedance;
                return sensor;
            }
            // Impedances show divided by 1000 with one decimal, so 3200 reads 3.2 and 15000 reads
            // 15.0. 3200 shows OK, and 7400 and the non-unipolar 15000 both show "StatusFair". 0
            // shows a dash with "StatusOff".
            var sensors = new List<SensorView> { Sensor("C3", 3200, true), Sensor("O1", 7400, true), Sensor("ECG", 15000, false), Sensor("A1", 0, true) };
            using (var form = new Form { Size = new Size(400, 300) })
            using (var list = new ImpedanceList())
            {
                form.Controls.Add(list);
                form.Show();
                // The sensors are given to the list only after it sits on a shown form.
                list.Update(sensors);
                Application.DoEvents();

                // Each row becomes its cells' formatted values joined by spaces, so label,
                // impedance and state read as one string.
                var rows = list.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray();
                Assert.Equal(new[] { "C3 3.2 OK", "O1 7.4 StatusFair", "ECG 15.0 StatusFair", "A1 - StatusOff" }, rows);
            }
        }

        [Fact]
        public void Reference_properties_page_shows_the_bridge_and_writes_the_typed_label_back()
        {
            // The page fills its text boxes from the bridge on OnSetActive and writes the edited
            // label back on OnKillActive.
            var bridge = new RereferencedSignalBridge { Label = "C3-A2", SignalType = SignalType.Parse("EEG") };
            using (var form = new Form())
            using (var page = new ReferencePropertiesPage(bridge, null))
            {
                form.Controls.Add(page);
                form.Show();
                page.OnSetActive();
                var label = All(page).OfType<TextBox>().Single(t => t.Name == "_signalLabelTextBox");
                Assert.Equal("C3-A2", label.Text);
                // The type box shows the parsed type's own text.
                Assert.Equal(bridge.SignalType.ToString(), All(page).OfType<TextBox>().Single(t => t.Name == "_signalTypeTextBox").Text);

                label.Text = "C4-A1";
                page.OnKillActive();
                Assert.Equal("C4-A1", bridge.Label);
            }
        }

        [Fact]
        public void Select_signal_dialog_shows_the_groups_and_enables_OK_once_another_group_is_chosen()
        {
            // There are two signal groups, with eeg as the initial choice. It starts selected and
            // OK stays disabled; picking the second group enables OK, and clicking it raises
            // Applied with that group's ID.
            var groups = new BraneRix.DataEngine.SignalTyping.SignalGroups();
            var eeg = groups.Add("eeg", "EEG");
            groups.Add("spo2", "Saturation");
            var vm = new SignalSelection(Answering<ISignalTypeManager>.Make(new Dictionary<string, object> { ["get_Groups"] = groups }), "eeg");
            string applied = null;
            vm.Applied += (s, e) => applied = e.Data;

            using (var dialog = new SelectSignalDialog())
            {
                // Initialize is private, so the view model is handed over by reflection before the
                // dialog is shown.
                typeof(SelectSignalDialog).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { vm });
                dialog.Show();
                var list = All(dialog).OfType<ListBox>().Single();
                var ok = All(dialog).OfType<Button>().Single(b => b.Name == "_okButton");
                Assert.Same(eeg, list.SelectedItem);
                Assert.False(ok.Enabled);

                list.SelectedIndex = 1;
                Assert.True(ok.Enabled);
                ok.PerformClick();
                Assert.Equal("spo2", applied);
            }
        }

        [Fact]
        public void General_page_shows_the_stored_application_settings()
        {
            // The settings are stored under the name ApplicationSettings. 25 shows as the autosave
            // text, HalfPageFlip false checks the full-page option, and the scroll mode is stored
            // as its int value.
            var properties = new SettingsProperties("ApplicationSettings", "tester");
            properties.Name = "ApplicationSettings";
            properties.SetValue("AutoSaveInterval", 25);
            properties.SetValue("HalfPageFlip", false);
            properties.SetValue("MouseWheelScrollMode", (int)MouseWheelScrollMode.OneEpoch);

            using (var form = new Form { Size = new Size(700, 700) })
            using (var page = new GeneralPage(null, properties) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                // Each named control must occur exactly once in the page's tree.
                Control Find(string name) => All(page).Single(c => c.Name == name);
                Assert.Equal("25", Find("_autoSaveDurationTextBox").Text);
                Assert.True(((RadioButton)Find("_fullPageDefaultRadioButton")).Checked);
                Assert.False(((RadioButton)Find("_halfPageDefaultRadioButton")).Checked);
                Assert.True(((RadioButton)Find("_oneEpochMouseWheelScrollRadioButton")).Checked);
            }
        }

        [Fact]
        public void Language_manager_lists_english_and_the_known_cultures_of_the_folders_with_satellite_assemblies()
        {
            // The general page offers these; it gives the program's folder. Upgrader assemblies and unknown names do not count.
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "languages-" + Guid.NewGuid().ToString("N"));
            // Each folder gets one empty file, so only the file's name and the folder it sits in
            // matter; of the four, only de holds a counted resources assembly under a known
            // culture name.
            foreach (var (folder, file) in new[] { ("de", "Lorvitor.resources.dll"), ("fr", "Lorvitor.Upgrader.resources.dll"), ("sv", "readme.txt"), ("qqzzy", "Lorvitor.resources.dll") })
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dir, folder));
                System.IO.File.WriteAllText(System.IO.Path.Combine(dir, folder, file), "");
            }
            var languages = new BraneRix.UI.Core.LanguageSupport.LanguageManager();
            languages.Initialize(dir);
            // English heads the list even though no folder exists for it.
            Assert.Equal(new[] { "en", "de" }, languages.Cultures.Select(c => c.Name));
        }


        [Fact]
        public void Select_formatting_dialog_offers_the_formats_of_the_method_output_and_applies_the_chosen_one()
        {
            // The combo must list exactly the formats that apply to the method's output type, in
            // that order. Choosing the last one enables OK, and clicking it reports that format's
            // Uid through Applied.
            var method = new Lorvitor.ParameterLibrary.Models.Methods.MarkerCount();
            var vm = new SelectFormatting(method);
            string applied = null;
            vm.Applied += (s, e) => applied = e.Data;

            using (var dialog = new SelectFormattingDialog())
            {
                typeof(SelectFormattingDialog).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { vm });
                dialog.Show();
                var combo = All(dialog).OfType<ComboBox>().Single();
                var formats = combo.Items.Cast<Lorvitor.ParameterLibrary.Models.MethodFormat>().Select(f => f.Uid).ToList();
                Assert.Equal(Lorvitor.ParameterLibrary.Models.MethodFormats.ApplicableTo(method.OutputType).Select(f => f.Uid), formats);

                combo.SelectedIndex = formats.Count - 1;
                var ok = All(dialog).OfType<Button>().Single(b => b.Name == "_okButton");
                Assert.True(ok.Enabled);
                ok.PerformClick();
                Assert.Equal(formats.Last(), applied);
            }
        }

        [Fact]
        public void Recording_device_page_lists_the_recording_device_with_its_serial_and_firmware()
        {
            // Nested fakes reach the device through workspace, recording and info. Other devices,
            // devices, templates and device-event markers are all empty, so the first row is
            // expected to be the recording device.
            var deviceInfo = Answering<IDeviceInfo>.Make(new Dictionary<string, object>
            {
                ["get_Name"] = "T3", ["get_Serial"] = "T3-0042", ["get_FirmwareVersion"] = "2.1", ["get_OtherDevices"] = new IOtherDeviceInfo[0],
            });
            var info = Answering<IRecordingInfo>.Make(new Dictionary<string, object>
            {
                ["get_DeviceInfo"] = deviceInfo, ["get_Devices"] = new DeviceInformation[0], ["get_RecordingTemplates"] = new List<RecordingTemplate>(),
            });
            var deviceEvents = Answering<IDeviceEvents>.Make(new Dictionary<string, object> { ["Find"] = Answering<IFindResult>.Make(new Dictionary<string, object> { ["ToMarkers"] = new Marker[0] }) });
            var recording = Answering<IRecording>.Make(new Dictionary<string, object>
            {
                ["get_Info"] = info, ["get_Scorings"] = Answering<IScorings>.Make(new Dictionary<string, object> { ["get_DeviceEvents"] = deviceEvents }),
            });
            var workspace = Answering<Lorvitor.ApplicationModel.IWorkspace>.Make(new Dictionary<string, object> { ["get_Recording"] = recording });

            using (var form = new Form { Size = new Size(600, 400) })
            using (var page = new RecordingDeviceInfoPage(workspace) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                var grid = All(page).OfType<DataGridView>().Single();
                // The first three cells of the first row are name, serial and firmware version.
                Assert.Equal(new[] { "T3", "T3-0042", "2.1" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Take(3).Select(c => c.FormattedValue));
            }
        }

        /// <summary>
        /// Exposes the protected OnKeyDown so that key presses reach the calendar without focus or
        /// real input.
        /// </summary>
        private class Calendar : BraneRix.UI.Forms.MonthCalendar
        {
            public void Press(Keys key) => OnKeyDown(new KeyEventArgs(key));
        }

        [Fact]
        public void Month_calendar_selects_recordings_in_time_order_and_pages_to_the_next_month()
        {
            // Two recordings fall in the same month, the second two days later and so last in time
            // order.
            var first = new RecordingEntry { Guid = "a", Subject = "Ann", RecordingDate = new DateTime(2025, 3, 10, 21, 30, 0) };
            var second = new RecordingEntry { Guid = "b", Subject = "Bob", RecordingDate = new DateTime(2025, 3, 12, 22, 0, 0) };
            using (var form = new Form { Size = new Size(700, 500) })
            using (var calendar = new Calendar { Dock = DockStyle.Fill, Entries = new[] { first, second } })
            {
                form.Controls.Add(calendar);
                form.Show();
                Application.DoEvents();

                // nothing selected: the last recording up to the shown month
                calendar.Month.SelectPrevious();
                Assert.Same(second, calendar.Month.SelectedEntry);
                // Left moves to the earlier recording.
                calendar.Press(Keys.Left);
                Assert.Same(first, calendar.Month.SelectedEntry);
                // no wrap-around
                calendar.Press(Keys.Left);
                Assert.Same(first, calendar.Month.SelectedEntry);

                // page down: March 2025 -> April 2025, selection dropped
                calendar.Press(Keys.Next);
                Assert.Equal(new[] { 4, 2025 }, new[] { calendar.ActiveMonth.Month, calendar.ActiveMonth.Year });
                Assert.Null(calendar.Month.SelectedEntry);
            }
        }
    }
}
