/*
 * Drives the room manager and the recording-types manager through their controllers, each over an
 * in-memory settings store that the test fills. A modal dialog blocks the test thread, so a
 * Windows Forms timer ticking inside that dialog's message loop does the work. It finds the form
 * by type name, pumps events, saves a screenshot, reads or acts on the controls and closes the
 * form. Fake device plugins go into PluginLoader's static cache, which these tests clear before
 * and after.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using BraneRix.Data.Sqlite;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls.DeviceManager;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement;
using Lorvitor.DataManagementFW;
using Lorvitor.RecordingTypes;
using Lorvitor.Rooms;
using Xunit;

namespace Tests
{
    // The room manager and the recording-types manager opened through their controllers, made as the
    // DeviceUIHandler makes them, over managers on the test's own settings store; the modal dialog is read, shot and
    // closed from a timer while it runs.
    // registers device plugins in PluginLoader's process-wide cache
    [Collection("PluginLoader")]
    public class RoomAndRecordingTypeControllerTests
    {
        private static readonly string ShotFolder = Path.Combine(Path.GetTempPath(), "rooms-recordingtypes-shots");

        /// <summary>
        /// Depth-first list of every descendant control, each parent before its children; the root
        /// itself is not included.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // Runs the controller's modal dialog; once it shows, reads it, saves a screenshot from the screen and closes it.
        private static T WhileShown<T>(Action showDialog, string formType, string shotName, Func<Form, T> read)
        {
            // Set inside the tick and read only after showDialog returns, which happens once the
            // tick has closed the form.
            T result = default(T);
            Exception failure = null;
            using (var timer = new Timer { Interval = 300 })
            {
                // A Windows Forms timer ticks on the UI thread through the message loop, so its
                // ticks run inside the modal loop that showDialog starts.
                timer.Tick += (sender, args) =>
                {
                    var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType);
                    if (form == null) return;
                    // Stopped before acting, so a read that pumps messages or opens a nested
                    // dialog does not run this handler again.
                    timer.Stop();
                    try
                    {
                        // About 400 ms of event pumping lets the dialog lay itself out and paint
                        // before its pixels are copied.
                        for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                        Directory.CreateDirectory(ShotFolder);
                        using (var bmp = new Bitmap(form.Width, form.Height))
                        {
                            // CopyFromScreen takes whatever is on screen at the form's bounds, so
                            // the shot shows the form only if it is on top.
                            using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                            bmp.Save(Path.Combine(ShotFolder, shotName + ".png"), ImageFormat.Png);
                        }
                        result = read(form);
                    }
                    catch (Exception e) { failure = e; }
                    finally { form.Close(); }
                };
                timer.Start();
                showDialog();
            }
            // An exception thrown in the tick would surface inside the dialog's message loop, so
            // it is kept and rethrown here, after the finally has closed the dialog.
            if (failure != null) throw new Exception("reading the dialog failed", failure);
            return result;
        }

        // Answers a dialog that the code under test opens later (inside another's modal loop): acts on it once it shows.
        private static Timer When(string formType, Action<Form> act, List<Exception> failures)
        {
            // Unlike WhileShown it returns at once; the caller keeps the timer alive, usually in a
            // using block, while code that opens the awaited dialog runs, and disposing it stops
            // polling.
            var timer = new Timer { Interval = 300 };
            Form acted = null;
            timer.Tick += (sender, args) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType && f.Visible);
                if (acted == null)
                {
                    if (form == null) return;
                    // Recorded before act runs, so even a failing act sends the next tick to the
                    // check that the dialog has closed.
                    acted = form;
                    // Failures, including failed assertions inside act, are collected for the test
                    // to check after the dialogs are gone, instead of escaping into a modal loop.
                    try { act(form); }
                    catch (Exception e) { failures.Add(e); }
                    return;
                }
                // a tick later the dialog should have closed itself
                timer.Stop();
                // No visible form of the type, or a different one, means the acted-on dialog has
                // closed; the timer is already stopped, so nothing more is checked.
                if (form != acted) return;
                failures.Add(new Exception(formType + " stayed open"));
                form.Close();
            };
            timer.Start();
            return timer;
        }

        private static Image Picture(Color color)
        {
            var bmp = new Bitmap(48, 48);
            using (var g = Graphics.FromImage(bmp)) g.Clear(color);
            return bmp;
        }

        // A device type as the program finds it: a device plugin and its UI plugin (the room manager decorates devices from them).
        private static IEnumerable<IPlugin> DeviceType(string id, string typeName, Color color, DeviceFamily family = DeviceFamily.Unknown)
        {
            // Each dictionary key names a member, property getters written as get_ plus the name,
            // paired with the value it should answer.
            yield return Answering<IDevicePlugin>.Make(new Dictionary<string, object>
            {
                ["get_Type"] = PluginType.Device, ["get_ID"] = id, ["get_Name"] = typeName, ["get_Description"] = typeName,
                ["get_Family"] = family, ["get_Generation"] = DeviceGeneration.First, ["CanBeUsedInRecordingType"] = true
            });
            // The UI plugin points at its device plugin through DeviceID equal to id and has its
            // own ID, id plus ".UI".
            yield return Answering<IDeviceUIPlugin>.Make(new Dictionary<string, object>
            {
                ["get_Type"] = PluginType.DeviceUI, ["get_DeviceID"] = id, ["get_ID"] = id + ".UI", ["get_Name"] = typeName, ["get_Description"] = typeName,
                ["get_DisplaySerialNumber"] = true, ["get_Caps"] = DeviceUICaps.None, ["get_LargeImage"] = Picture(color), ["DeviceDescriptions"] = new List<DeviceDescription>()
            });
        }

        /// <summary>
        /// Each call makes a fresh Guid; the serial is the name's hash code in hexadecimal.
        /// </summary>
        private static DeviceInformation Device(string id, string name, ConnectionType connection) =>
            new DeviceInformation { Guid = Guid.NewGuid(), Id = id, Name = name, Serial = name.GetHashCode().ToString("X"), ConnectionType = connection };

        [Fact]
        public void Room_manager_opened_through_RoomController_shows_the_stored_rooms_with_their_device_trees()
        {
            // PluginLoader keeps loaded plugins in the private static _plugins field. Nulling it
            // empties the cache so RegisterPlugins starts from nothing, and the finally does the
            // same so later tests don't see these fake types.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            PluginLoader.RegisterPlugins(DeviceType("TelmeTec.LorvitorC1AccessPoint", "Lorvitor C1", Color.DarkOrange)
                .Concat(DeviceType("TelmeTec.A1OnlineDevice", "Lorvitor A1", Color.SteelBlue))
                .Concat(DeviceType("TelmeTec.A1SOnlineDevice", "Lorvitor A1S", Color.SeaGreen))
                .Concat(DeviceType("TelmeTec.Elratro3150BLEOximeter", "Elratro 3150", Color.Crimson))
                .Concat(DeviceType("TelmeTec.ElratroRespSense", "RespSense", Color.MediumPurple)).ToArray());
            try
            {
                using (var store = DefaultData.CreateInMemory())
                {
                    var provider = new SettingsProviderFactory(store, null, null).RoomAndDeviceProvider;
                    // One manager writes and a second one over the same provider reads, so the
                    // dialog shows rooms as loaded from the store rather than objects held in
                    // memory.
                    var saving = new RoomAndDeviceManager(provider);
                    // as RoomController adds devices to a room: RoomCreator builds the tree, then devices and room are saved
                    void Save(string name, params DeviceInformation[] devices)
                    {
                        // RoomCreator builds the room's device tree from the list; the devices are
                        // saved one by one, then the room.
                        var room = RoomCreator.CreateRoom(Guid.NewGuid(), name, devices.ToList());
                        foreach (var d in devices) saving.SaveDevice(d);
                        saving.SaveRoom(room);
                    }
                    Save("Sleep lab 1",
                        Device("TelmeTec.LorvitorC1AccessPoint", "C1 bed 1", ConnectionType.Original),
                        // under the C1
                        Device("TelmeTec.A1OnlineDevice", "A1 bed 1", ConnectionType.Lan),
                        // under the C1
                        Device("TelmeTec.Elratro3150BLEOximeter", "Oximeter bed 1", ConnectionType.Bluetooth));
                    // This room has no access point, so the device connected through one is left
                    // outside the tree as an orphan.
                    Save("Sleep lab 2",
                        Device("TelmeTec.A1SOnlineDevice", "A1S bed 2", ConnectionType.Original),
                        // no C1 here: an orphan
                        Device("TelmeTec.ElratroRespSense", "RespSense bed 2", ConnectionType.USB_Via_C1));

                    // read back from the store
                    var manager = new RoomAndDeviceManager(provider);
                    var controller = new RoomController(null, null, manager, null, null);
                    // Each room control gives its name, the first label starting with "Sleep lab",
                    // and the first label's text inside each of its device controls, in control
                    // order.
                    var shown = WhileShown(controller.ShowRoomManager, "RoomsForm", "roommanager", form =>
                        All(form).OfType<RoomControl>().Select(r => (Room:
                            All(r).OfType<Label>().Select(l => l.Text).First(t => t.StartsWith("Sleep lab")),
                            Devices: All(r).OfType<DeviceControl>().Select(d => All(d).OfType<Label>().First().Text).ToArray())).ToList());

                    Assert.Equal(2, shown.Count);
                    var lab1 = shown.Single(r => r.Room == "Sleep lab 1");
                    // Tree order: the access point first, then the devices under it.
                    Assert.Equal(new[] { "C1 bed 1", "A1 bed 1", "Oximeter bed 1" }, lab1.Devices);
                    var lab2 = shown.Single(r => r.Room == "Sleep lab 2");
                    // the orphan after the tree
                    Assert.Equal(new[] { "A1S bed 2", "RespSense bed 2" }, lab2.Devices);
                    // The orphan is also checked in the model the manager reads from the store,
                    // not only in the UI.
                    var stored = ((IRoomAndDeviceManager)manager).GetRooms().Single(r => r.Name == "Sleep lab 2");
                    Assert.Equal("RespSense bed 2", Assert.Single(stored.OrphanDevices).DeviceInformation.Name);
                }
            }
            finally { cache.SetValue(null, null); }
        }

        [Fact]
        public void A_room_takes_one_device_per_type_and_one_access_point_but_any_number_of_dongles()
        {
            // Only Id and Category are set; the check is a static method taking the room's current
            // devices and the device to add.
            var c1 = new DeviceInformation { Id = "TelmeTec.LorvitorC1AccessPoint", Category = DeviceCategory.AccessPoint };
            var otherAccessPoint = new DeviceInformation { Id = "Other.AccessPoint", Category = DeviceCategory.AccessPoint };
            var dongle = new DeviceInformation { Id = "TelmeTec.Dongle", Category = DeviceCategory.Dongle };
            var oximeter = new DeviceInformation { Id = "TelmeTec.Elratro3150BLEOximeter", Category = DeviceCategory.Oximeter };

            Assert.Equal(AddDeviceErrorEnum.OneDevicePerType, RoomController.CheckErrorOnAddingDeviceToRoom(new List<DeviceInformation> { c1, oximeter }, oximeter));
            // A second access point is refused even with a different Id, so this rule looks at
            // Category rather than Id.
            Assert.Equal(AddDeviceErrorEnum.OnlyOneAccessPointAllowed, RoomController.CheckErrorOnAddingDeviceToRoom(new List<DeviceInformation> { c1 }, otherAccessPoint));
            Assert.Equal(AddDeviceErrorEnum.None, RoomController.CheckErrorOnAddingDeviceToRoom(new List<DeviceInformation> { c1, dongle }, dongle));
        }

        [Fact]
        public void Recording_types_manager_opened_through_RecordingTypesController_lists_the_stored_types_by_kind()
        {
            using (var store = DefaultData.CreateInMemory())
            {
                // Four types over three kinds, two of them T3Ambulatory, so the list should group
                // them under three headers.
                var recordingTypes = new RecordingTypeManager(new SettingsProviderFactory(store, null, null).RecordingTypeSettingsProvider);
                recordingTypes.SaveRecordingType(new RecordingType { Id = Guid.NewGuid(), Name = "PSG in the lab", Description = "A1 with C1, full montage", Type = RecordingTypeEnum.Online });
                recordingTypes.SaveRecordingType(new RecordingType { Id = Guid.NewGuid(), Name = "Home PSG", Description = "A1 at home", Type = RecordingTypeEnum.A1Ambulatory });
                recordingTypes.SaveRecordingType(new RecordingType { Id = Guid.NewGuid(), Name = "Home respiratory", Description = "T3 polygraphy", Type = RecordingTypeEnum.T3Ambulatory });
                recordingTypes.SaveRecordingType(new RecordingType { Id = Guid.NewGuid(), Name = "Home respiratory + SpO2", Description = "T3 with oximeter", Type = RecordingTypeEnum.T3Ambulatory });

                var controller = new RecordingTypesController(null, new WorkspacePerspective[0], null, null, new List<ReportTemplateEntry>(), recordingTypes);
                // Reads the only ListView in the dialog: each item's text as name, its second
                // subitem as description and its group header as kind.
                var shown = WhileShown(controller.ShowRecordingTypesDialog, "RecordingTypesForm", "recordingtypesmanager", form =>
                    All(form).OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => (Name: i.Text, Description: i.SubItems[1].Text, Group: i.Group.Header)).ToList());

                Assert.Equal(new[] { "Home PSG", "Home respiratory", "Home respiratory + SpO2", "PSG in the lab" }, shown.Select(r => r.Name).OrderBy(n => n));
                Assert.Equal("T3 polygraphy", shown.Single(r => r.Name == "Home respiratory").Description);
                Assert.Equal(3, shown.Select(r => r.Group).Distinct().Count());
                Assert.Equal(shown.Single(r => r.Name == "Home respiratory").Group, shown.Single(r => r.Name == "Home respiratory + SpO2").Group);
                Assert.Equal(RecordingType.RecordingTypeString(RecordingTypeEnum.Online), shown.Single(r => r.Name == "PSG in the lab").Group);
            }
        }

        [Fact]
        public void Editing_a_type_in_the_recording_types_manager_opens_its_editor_with_its_devices()
        {
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            PluginLoader.RegisterPlugins(DeviceType("TelmeTec.T3Device", "Lorvitor T3", Color.SteelBlue, DeviceFamily.T3)
                .Concat(DeviceType("TelmeTec.Elratro3150Oximeter", "Elratro 3150", Color.Crimson, DeviceFamily.ElratroOximeter)).ToArray());
            try
            {
                using (var store = DefaultData.CreateInMemory())
                {
                    var recordingTypes = new RecordingTypeManager(new SettingsProviderFactory(store, null, null).RecordingTypeSettingsProvider);
                    var type = new RecordingType { Id = Guid.NewGuid(), Name = "Home respiratory + SpO2", Description = "T3 with oximeter", Type = RecordingTypeEnum.T3Ambulatory };
                    // An empty string is stored as the template for each device id; the keys give
                    // the type's devices.
                    type.DeviceAndTemplateIds["TelmeTec.T3Device"] = "";
                    type.DeviceAndTemplateIds["TelmeTec.Elratro3150Oximeter"] = "";
                    recordingTypes.SaveRecordingType(type);
                    var protocols = Answering<IAnalysisProtocols>.Make(new Dictionary<string, object> { ["List"] = new IAnalysisProtocol[0] });
                    var controller = new RecordingTypesController(null, new WorkspacePerspective[0], protocols, null, new List<ReportTemplateEntry>(), recordingTypes);

                    var editor = WhileShown(controller.ShowRecordingTypesDialog, "RecordingTypesForm", "recordingtypesmanager-edit", manager =>
                    {
                        // Selects the only stored type, then calls the private edit-link handler
                        // by reflection with no sender and a fresh link event, as a click would.
                        All(manager).OfType<ListView>().Single().Items[0].Selected = true;
                        var edit = manager.GetType().GetMethod("_editButton_LinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                        // A nested WhileShown runs inside the outer tick, whose timer is already
                        // stopped; its own timer catches the editor in the modal loop the handler
                        // opens, and the editor's result becomes the outer result.
                        return WhileShown(() => edit.Invoke(manager, new object[] { null, new LinkLabelLinkClickedEventArgs(new LinkLabel.Link()) }),
                            "RecordingTypeForm", "recordingtypeeditor", form => (
                                Name: All(form).OfType<TextBox>().Select(t => t.Text).ToArray(),
                                Devices: All(form).OfType<DeviceTypeControl>().Select(d => d.DeviceId).ToArray()));
                    });

                    // Name holds the text of every text box, so the name and the description are
                    // each looked for among them.
                    Assert.Contains("Home respiratory + SpO2", editor.Name);
                    Assert.Contains("T3 with oximeter", editor.Name);
                    Assert.Equal(new[] { "TelmeTec.Elratro3150Oximeter", "TelmeTec.T3Device" }, editor.Devices.OrderBy(d => d));
                }
            }
            finally { cache.SetValue(null, null); }
        }

        [Fact]
        public void Adding_a_type_in_the_recording_types_manager_asks_its_kind_and_stores_what_the_editor_holds()
        {
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            PluginLoader.RegisterPlugins(DeviceType("TelmeTec.T3Device", "Lorvitor T3", Color.SteelBlue, DeviceFamily.T3)
                .Concat(DeviceType("TelmeTec.Elratro3150Oximeter", "Elratro 3150", Color.Crimson, DeviceFamily.ElratroOximeter)).ToArray());
            // Collects exceptions from both When handlers, which run in timer ticks where a throw
            // would not reach the test.
            var failures = new List<Exception>();
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            try
            {
                using (var store = DefaultData.CreateInMemory())
                {
                    var recordingTypes = new RecordingTypeManager(new SettingsProviderFactory(store, null, null).RecordingTypeSettingsProvider);
                    var protocols = Answering<IAnalysisProtocols>.Make(new Dictionary<string, object> { ["List"] = new IAnalysisProtocol[0] });
                    // Answers every device lookup for templates with an empty list.
                    var templates = Answering<IRecordingTemplates>.Make(new Dictionary<string, object> { ["FindForDevice"] = new RecordingTemplate[0] });
                    var controller = new RecordingTypesController(null, new WorkspacePerspective[0], protocols, templates, new List<ReportTemplateEntry>(), recordingTypes);
                    string[] kinds = null;

                    // Both watchers start before the manager opens and tick inside the modal loops
                    // of the dialogs its add handler opens: first the kind picker, then the
                    // editor.
                    using (When("AddRecordingTypeDialog", kind =>
                    {
                        var list = All(kind).OfType<ListBox>().Single();
                        // GetItemText gives each item as the list box displays it, compared later
                        // with RecordingTypeString for each kind.
                        kinds = list.Items.Cast<object>().Select(list.GetItemText).ToArray();
                        // T3 ambulatory
                        list.SelectedIndex = 2;
                        // Setting DialogResult on a modal form closes it, ending its modal loop so
                        // the add handler can go on to the editor.
                        kind.DialogResult = DialogResult.OK;
                    }, failures))
                    using (When("RecordingTypeForm", editor =>
                    {
                        All(editor).OfType<TextBox>().Single(t => t.Name == "_recordingTypeNameTextBox").Text = "Home respiratory";
                        // With a name set and one device added through the editor's private add
                        // handler, save is expected to be enabled; a failed assertion lands in
                        // failures.
                        editor.GetType().GetMethod("_addDeviceTypeControl_AddDevice", flags).Invoke(editor, new object[] { "TelmeTec.Elratro3150Oximeter" });
                        var save = All(editor).OfType<Button>().Single(b => b.Name == "_saveButton");
                        Assert.True(save.Enabled, "save is enabled with a name and a device");
                        // PerformClick is expected to save and close the editor; When reports it
                        // if it stays open.
                        save.PerformClick();
                    }, failures))
                    {
                        // The read only triggers the add handler; its nested dialogs are answered
                        // by the watchers, and the returned 0 is not used.
                        WhileShown(controller.ShowRecordingTypesDialog, "RecordingTypesForm", "recordingtypesmanager-add", manager =>
                        {
                            manager.GetType().GetMethod("_addButton_LinkClicked", flags).Invoke(manager, new object[] { null, new LinkLabelLinkClickedEventArgs(new LinkLabel.Link()) });
                            return 0;
                        });
                    }

                    // Checked first, so a failure inside a dialog handler is reported rather than
                    // a later assertion it caused.
                    Assert.Empty(failures);
                    // Kinds appear in this order, so index 2 chosen above is T3Ambulatory.
                    Assert.Equal(new[] { RecordingTypeEnum.Online, RecordingTypeEnum.A1Ambulatory, RecordingTypeEnum.T3Ambulatory }.Select(RecordingType.RecordingTypeString), kinds);
                    var added = Assert.Single(recordingTypes.GetRecordingTypes());
                    Assert.Equal("Home respiratory", added.Name);
                    Assert.Equal(RecordingTypeEnum.T3Ambulatory, added.Type);
                    Assert.Equal(new[] { "TelmeTec.Elratro3150Oximeter" }, added.DeviceAndTemplateIds.Keys);
                }
            }
            finally { cache.SetValue(null, null); }
        }
    }
}
