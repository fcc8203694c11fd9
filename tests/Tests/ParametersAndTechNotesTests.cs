/*
 * Runs WinForms controls and dialogs of the parameter and recording UI inside real forms, pumping
 * Application.DoEvents so layout and handlers run. Child controls are then found by type or
 * designer name through the recursive All walk. Each collaborator, from application and workspace
 * to recording info, template manager and download device, is an interface proxy. Its Answer
 * delegate switches on the invoked member's name, such as get_Parameters or add_LoadingFinished,
 * and returns null for anything else. Captured locals hold the state these proxies read and write,
 * so a setter call or event subscription made by a control can be checked afterwards. Private
 * initializers and click handlers are reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.Data.Sqlite;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using SelectConditions = BraneRix.ComponentModel.ViewModels.SelectConditions;
using Lorvitor.ComponentModel;
using Lorvitor.DynamicParameters;
using Lorvitor.ParameterLibrary;
using Xunit;

namespace Tests
{
    // The parameter list, conditions control, tech-notes editor, signal-templates page and additional-device
    // pairing control shown under Xvfb with data made here; application, workspace, recording and device are
    // answered by proxies (ArgsProxy, as UndoTests.AnswerProxy but seeing the arguments).
    public class ParametersAndTechNotesTests
    {
        /// <summary>
        /// Depth-first walk in which each control is followed by all its descendants, so nested
        /// controls are found at any depth. The sequence is lazy and re-reads the tree each time it
        /// is enumerated.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Builds a runtime implementation of interface T whose every call goes to the given
        /// delegate. The cast goes through object because T is an unconstrained type parameter.
        /// </summary>
        private static T Answer<T>(Func<MethodInfo, object[], object> answer)
        {
            var proxy = DispatchProxy.Create<T, ArgsProxy>();
            ((ArgsProxy)(object)proxy).Answer = answer;
            return proxy;
        }

        public class ArgsProxy : DispatchProxy
        {
            /// <summary>
            /// Receives the called interface member, with accessors named get_X, set_X or add_X,
            /// and its argument array. Its return value becomes the call's result.
            /// </summary>
            public Func<MethodInfo, object[], object> Answer;
            protected override object Invoke(MethodInfo method, object[] args) => Answer(method, args);
        }

        // the general parameters registered in the application's set
        private static IParameters MadeParameters() => GeneralParametersTests.Registered(GeneralParameters.RegisterParameters);

        [Fact]
        public void Parameters_control_lists_a_made_set_by_category_and_narrows_it_by_the_search_text()
        {
            var parameters = MadeParameters();
            using (var form = new Form { Width = 400, Height = 500 })
            using (var control = new ParametersControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                // Parameters are handed over after the form is shown, and DoEvents then lets the
                // control fill its list.
                control.SetParameters(parameters);
                Application.DoEvents();

                var list = All(control).OfType<ListView>().Single();
                // One item per parameter and one group per distinct category. Each item sits in
                // the group headed by its parameter's category and keeps the parameter in Tag.
                Assert.Equal(parameters.Count(), list.Items.Count);
                Assert.Equal(parameters.Select(p => p.Category).Distinct().Count(), list.Groups.Count);
                Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.Equal(((IParameter)i.Tag).Category, i.Group.Header));

                var dob = parameters.Get("SubjectDOB");
                // The first text box is taken as the search field. Typing the DOB parameter's
                // label and calling the private PopulateListBox refills the list with that text
                // applied.
                All(control).OfType<TextBox>().First().Text = dob.Label;
                control.GetType().GetMethod("PopulateListBox", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, null);
                Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Tag == dob);
                // The search keeps the DOB parameter but drops at least one other, so the list
                // really narrowed.
                Assert.True(list.Items.Count < parameters.Count());
                form.Close();
            }
        }

        [Fact]
        public void Tech_notes_editor_shows_the_recording_notes_and_the_parameter_fields_and_applies_the_edit()
        {
            var notes = "Slept well.";
            // Reading the notes returns the captured variable and setting them overwrites it, so
            // the test can see what the editor writes back.
            var info = Answer<IRecordingInfo>((m, a) => { if (m.Name == "set_InterpretationNotes") notes = (string)a[0]; return m.Name == "get_InterpretationNotes" ? notes : null; });
            var recording = Answer<IRecording>((m, a) => m.Name == "get_Info" ? info : null);
            var parameters = MadeParameters();
            using (var local = DefaultData.CreateInMemory())
            {
                // The application answers the parameter set and an in-memory local database, which
                // the using block disposes once the editor is gone.
                var app = Answer<IApplication>((m, a) => m.Name == "get_Parameters" ? parameters : m.Name == "get_LocalData" ? (object)local : null);
                // IsLoaded is true from the start, so the editor can read the recording's notes as
                // soon as it opens.
                var workspace = Answer<IWorkspace>((m, a) => m.Name == "get_IsLoaded" ? true : m.Name == "get_Application" ? app : m.Name == "get_Recording" ? (object)recording : null);
                using (var editor = new TechNotesEditor(workspace))
                {
                    editor.Show();
                    Application.DoEvents();
                    var box = All(editor).OfType<RichTextBox>().Single();
                    Assert.Equal("Slept well.", box.Text);
                    // The editor embeds a ParametersControl that lists the whole made set.
                    Assert.Equal(parameters.Count(), All(All(editor).OfType<ParametersControl>().Single()).OfType<ListView>().Single().Items.Count);

                    box.Text = "Slept well. Snored.";
                    // the editor's panel does not write live
                    Assert.Equal("Slept well.", notes);
                    // Only after Apply does the edited text reach the info's setter.
                    editor.Apply();
                    Assert.Contains("Snored.", notes);
                    editor.Close();
                }
            }
        }

        [Fact]
        public void Tech_notes_editor_opened_while_the_recording_loads_shows_its_notes_once_it_has_loaded()
        {
            // This info answers only reads; no setter is recorded here.
            var info = Answer<IRecordingInfo>((m, a) => m.Name == "get_InterpretationNotes" ? "Slept well." : null);
            var recording = Answer<IRecording>((m, a) => m.Name == "get_Info" ? info : null);
            // loaded starts as null, so the workspace reports neither a loaded state nor a
            // recording when the editor opens.
            IRecording loaded = null;
            EventHandler<RecordingArgs> finished = null;
            var workspace = Answer<IWorkspace>((m, a) =>
            {
                // The editor's LoadingFinished subscription is captured so the test can raise the
                // event itself.
                if (m.Name == "add_LoadingFinished") finished += (EventHandler<RecordingArgs>)a[0];
                return m.Name == "get_IsLoaded" ? loaded != null : m.Name == "get_Recording" ? (object)loaded : null;
            });
            using (var editor = new TechNotesEditor(workspace))
            {
                editor.Show();
                loaded = recording;
                // Raising the captured handler mimics the end of loading. Had the editor not
                // subscribed, finished would be null and this call would throw.
                finished(workspace, new RecordingArgs(recording));
                Assert.Equal("Slept well.", All(editor).OfType<RichTextBox>().Single().Text);
                editor.Close();
            }
        }

        [Fact]
        public void Signal_templates_page_lists_the_user_signal_templates_and_records_a_deleted_one()
        {
            var mine = new BraneRix.UI.Core.SignalSheetTemplate { Name = "My EEG" };
            // Of the four templates only mine is a plain user template; the others are flagged
            // system, overview or grid.
            var templates = new ISheetTemplate[]
            {
                mine,
                new BraneRix.UI.Core.SignalSheetTemplate { Name = "System PSG", IsSystem = true },
                new BraneRix.UI.Core.SignalSheetTemplate { Name = "Overview", IsOverviewSheet = true },
                new BraneRix.UI.Core.SignalSheetTemplate { Name = "Grid", IsGridSheet = true },
            };
            var manager = Answer<ITemplateManager>((m, a) => m.Name == "get_SheetTemplates" ? templates : null);
            var app = Answer<IApplication>((m, a) => m.Name == "get_Templates" ? manager : null);
            var workspace = Answer<IWorkspace>((m, a) => m.Name == "get_Application" ? app : null);
            using (var form = new Form { Width = 500, Height = 400 })
            using (var page = new SignalTemplatesPage(workspace) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                var items = All(page).OfType<BraneRix.UI.Forms.SheetTemplateControlItem>().ToList();
                // Only the user template gets an item on the page.
                Assert.Single(items);
                Assert.Same(mine, items[0].Template);
                // The private Delete link handler is invoked directly with a null sender and null
                // event args.
                items[0].GetType().GetMethod("_deleteTemplateLink_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                    // its Delete link
                    .Invoke(items[0], new object[] { null, null });
                // The page records the deleted template and removes its item. All is enumerated
                // anew, so it sees the current children.
                Assert.Equal(new ISheetTemplate[] { mine }, page.DeletedTemplates);
                Assert.Empty(All(page).OfType<BraneRix.UI.Forms.SheetTemplateControlItem>());
                form.Close();
            }
        }

        // A made set with one user (custom, writable) parameter besides the general ones.
        private static (IParameters, CustomWorkspaceParameter) MadeParametersWithCustom()
        {
            // The set is cast to the concrete Parameters class to reach Add.
            var parameters = (Lorvitor.ApplicationModel.Parameters)MadeParameters();
            // The custom parameter is built on the first model of the sorted method list.
            var custom = new Lorvitor.ParameterLibrary.Models.CustomParameter(new Lorvitor.ParameterLibrary.Models.MethodModels().ListSorted().First());
            custom.Name.Value = "My index";
            custom.Category.Value = "Mine";
            custom.Description = "Counts what I count.";
            // Added beside the general parameters, so the set holds one item more than
            // MadeParameters alone.
            var mine = new CustomWorkspaceParameter(custom, false);
            parameters.Add(mine);
            return (parameters, mine);
        }

        [Fact]
        public void Parameter_management_lists_the_set_and_offers_edit_and_delete_only_for_a_selected_custom_parameter()
        {
            // (its Delete asks through MessageBoxEx, whose icon comes from Windows' shell32: not callable under Mono)
            var (parameters, mine) = MadeParametersWithCustom();
            var app = Answer<IApplication>((m, a) => m.Name == "get_Parameters" ? parameters : null);
            using (var form = new Form { Width = 500, Height = 500 })
            using (var control = new ParametersManagementControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                // Initialize runs after Show, then DoEvents lets the list fill.
                control.Initialize(app);
                Application.DoEvents();
                var list = All(control.ListControl).OfType<ListView>().Single();
                Assert.Equal(parameters.Count(), list.Items.Count);
                // Both links are found by their designer names.
                var edit = (LinkLabel)All(control).Single(c => c.Name == "_editFieldLink");
                var delete = (LinkLabel)All(control).Single(c => c.Name == "_deleteFieldLink");
                // Selecting any general parameter must leave both links disabled.
                list.Items.Cast<ListViewItem>().First(i => i.Tag != mine).Selected = true;
                // a general parameter is not the user's to change
                Assert.False(delete.Enabled);
                Assert.False(edit.Enabled);
                // Selecting the custom item enables both links and fills the description box from
                // its Description.
                list.Items.Cast<ListViewItem>().Single(i => i.Tag == mine).Selected = true;
                Assert.True(delete.Enabled);
                Assert.True(edit.Enabled);
                Assert.Equal("Counts what I count.", All(control).Single(c => c.Name == "_descriptionTextBox").Text);
                form.Close();
            }
        }

        [Fact]
        public void Report_parameters_page_shows_the_application_parameters_in_its_management_list()
        {
            var (parameters, mine) = MadeParametersWithCustom();
            var app = Answer<IApplication>((m, a) => m.Name == "get_Parameters" ? parameters : null);
            using (var form = new Form { Width = 500, Height = 500 })
            using (var page = new ReportParametersPage(app) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();
                // The page's heading is the shared ReportParameters string.
                Assert.Equal(Lorvitor.CommonStrings.Strings.ReportParameters, page.Heading);
                var list = All(All(page).OfType<ParametersManagementControl>().Single().ListControl).OfType<ListView>().Single();
                Assert.Equal(parameters.Count(), list.Items.Count);
                // The custom parameter appears under its own category, Mine.
                Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Tag == mine && i.Group.Header == "Mine");
                form.Close();
            }
        }

        [Fact]
        public void Conditions_control_offers_the_method_conditions_and_moves_an_added_one_to_the_active_list()
        {
            // The first method in sorted order that offers any condition is chosen, so the
            // available list is not empty.
            var method = new Lorvitor.ParameterLibrary.Models.MethodModels().ListSorted().First(m => m.Conditions.Available.Any());
            // The second argument hands the text back unchanged.
            var vm = new SelectConditions(method, (text, args) => text);
            using (var form = new Form { Width = 500, Height = 400 })
            using (var control = new ParametersConditionsControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                // Initialize is private and takes the view model.
                control.GetType().GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { vm });
                Application.DoEvents();

                var available = (ListBox)All(control).Single(c => c.Name == "_availableList");
                var active = (ListBox)All(control).Single(c => c.Name == "_activeList");
                Assert.Equal(method.Conditions.Available.Count(), available.Items.Count);
                var before = active.Items.Count;
                // Before any change, the Ok command cannot run.
                Assert.False(vm.Ok.CanExecute(null));

                // Selecting the first available condition and clicking Add puts it in the active
                // list, one item more than before.
                available.SelectedIndex = 0;
                ((Button)All(control).Single(c => c.Name == "_addConditionButton")).PerformClick();
                Assert.Equal(before + 1, active.Items.Count);
                // a new condition is a change to apply
                Assert.True(vm.Ok.CanExecute(null));
                form.Close();
            }
        }
        [Fact]
        public void Additional_device_pairs_the_typed_Bluetooth_address_and_sets_the_oximeter_to_Bluetooth_mode()
        {
            // The device starts in sensor mode. The proxy's setter records the new mode and the
            // address it was set for.
            var mode = ActivationMode.SensorMode;
            string setFor = null;
            var device = Answer<IDownloadDevice>((m, a) =>
            {
                switch (m.Name)
                {
                    // The connection check and the mode read return completed tasks, so awaits on
                    // them finish at once.
                    case "CheckAuxiliaryDeviceConnectionStatus": return System.Threading.Tasks.Task.FromResult(true);
                    case "GetOximeterActivationMode": return System.Threading.Tasks.Task.FromResult(mode);
                    case "SetOximeterActivationMode": mode = (ActivationMode)a[0]; setFor = (string)a[1]; return null;
                    default: return null;
                }
            });
            // (Mono's MaskedTextBox takes no null text)
            var template = new SPPTemplate { Name = "Oximeter", BluetoothID = "", PinNumber = "" };
            // The forms context is kept for the whole test, so the control's asynchronous pairing
            // can complete on this thread while messages are pumped.
            using (new FormsContext())
            using (var form = new Form { Width = 500, Height = 200 })
            using (var control = new BraneRix.Devices.AlsaVia.Common.SelectAndEditAdditionalDevice(DeviceIdentificationType.BDA, true, false, device,
                template, "Oximeter", null, System.Threading.CancellationToken.None) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                // The address is typed in lower case, but the device is expected to receive it in
                // upper case.
                All(control).Single(c => c.Name == "_bdaTextBox").Text = "00:1a:7d:da:71:13";
                // not paired yet
                Assert.False(control.IsValid());

                ((Button)All(control).Single(c => c.Name == "_pairButton")).PerformClick();
                // Pairing completes asynchronously. Messages are pumped with 20 ms sleeps for at
                // most 100 rounds, roughly two seconds, until the control turns valid.
                for (var i = 0; i < 100 && !control.IsValid(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.True(control.IsValid());
                // Pairing switched the oximeter from sensor to Bluetooth mode for the typed
                // address, upper-cased.
                Assert.Equal(ActivationMode.BluetoothMode, mode);
                Assert.Equal("00:1A:7D:DA:71:13", setFor);
                // a paired address is locked
                Assert.True(((TextBoxBase)All(control).Single(c => c.Name == "_bdaTextBox")).ReadOnly);
                form.Close();
            }
        }
    }
}
