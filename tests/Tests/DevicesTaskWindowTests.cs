using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.UI.Core;
using Application = System.Windows.Forms.Application;
using BraneRix.UI.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The devices plugin, listed by the program's loader and registered with a workspace as the main window
    // registers its add-ins: it hands the workspace its device UI handler and the device UI plugins (the playback UI) their
    // callbacks; its task window lists the devices the device manager finds; a new device goes through the handler's
    // device wizard (the plugin's pages, then the generic device page) and comes back named.
    [Collection("PluginLoader")]
    public class DevicesTaskWindowTests
    {
        public class DevicesAppProxy : WorkspaceTests.ApplicationProxy
        {
            internal static AppPlugins Plugins;
            internal static readonly BraneRix.UI.Core.Devices Devices = new BraneRix.UI.Core.Devices(null, null);
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == "get_Plugins" ? Plugins
                : method.Name == "get_DeviceManager" ? Answering<IDeviceManager>.Make(new Dictionary<string, object> { ["get_Devices"] = Devices })
                : base.Invoke(method, args);
        }

        [Fact]
        public void The_devices_plugin_registers_its_handler_lists_found_devices_and_adds_a_device_through_its_wizard()
        {
            var plugins = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "devices-tw-" + Guid.NewGuid().ToString("N"), "Plugins")).FullName;
            foreach (var type in new[] { typeof(BraneRix.Devices.DevicesTaskWindowPlugin), typeof(BraneRix.Devices.ReplayDeviceUI.ReplayDeviceUIPlugin) })
                File.Copy(type.Assembly.Location, Path.Combine(plugins, Path.GetFileName(type.Assembly.Location)));
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            DevicesAppProxy.Plugins = new AppPlugins(PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins));
            var taskWindow = DevicesAppProxy.Plugins.Items.OfType<ITaskWindowPlugin>().Single(p => p.ID == "BraneRix.DevicesTaskWindow");
            var workspace = new Workspace(true, DispatchProxy.Create<IApplication, DevicesAppProxy>()) { AddToLibrary = false };

            // as the main window registers the application's workspace add-ins
            foreach (var addin in DevicesAppProxy.Plugins.Items.OfType<IWorkspaceAddin>())
                addin.Register(workspace, null);
            var handler = workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            Assert.Equal("DeviceUIHandler", handler?.GetType().Name);
            var findCallback = handler.GetType().GetMethod("FindCallback", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.IsType<DeviceUIWizard>(findCallback.Invoke(handler, new object[] { "TelmeTec.PlaybackDevice", "AddNewDevice" }));

            // the task window lists a device the device manager finds
            var playback = new DeviceInformation { Id = "TelmeTec.PlaybackDevice", Serial = "P-1", Name = "Playback" };
            using (var form = new Form { Width = 320, Height = 240, StartPosition = FormStartPosition.Manual, Location = Point.Empty })
            {
                var control = taskWindow.CreateControl(workspace);
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                DevicesAppProxy.Devices.Add(playback);
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.Same(playback, Assert.Single(control.Controls.OfType<ListBox>().Single().Items.Cast<DeviceInformation>()));
                using (var bmp = new Bitmap(form.Width, form.Height))
                {
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), "devices-task-window.png"));
                }
            }

            // adding it: the plugin has no pages of its own; the generic device page names it and Finish applies
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var wizard = Application.OpenForms.OfType<WizardDialog>().FirstOrDefault(f => f.Visible);
                if (wizard == null) return;
                timer.Stop();
                All(wizard).OfType<TextBox>().First().Text = "Bed 3";
                ((Button)typeof(WizardDialog).GetField("_finishButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard)).PerformClick();
            };
            timer.Start();
            try { Assert.Same(playback, handler.AddNewDeviceViaDialogs(workspace, playback)); }
            finally { timer.Dispose(); }
            Assert.Equal("Bed 3", playback.Name);

            // a device no UI plugin handles gets no wizard
            Assert.Null(handler.AddNewDeviceViaDialogs(workspace, new DeviceInformation { Id = "Unknown.Device" }));
        }

        public class OnlineAppProxy : DevicesAppProxy
        {
            internal static Room Room;
            internal static RecordingType Online;
            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "get_RoomAndDeviceManager": return Answering<IRoomAndDeviceManager>.Make(new Dictionary<string, object> { ["GetRoom"] = Room, ["GetRooms"] = new List<Room> { Room } });
                    case "get_RecordingTypeManager": return Answering<IRecordingTypeManager>.Make(new Dictionary<string, object> { ["GetRecordingTypes"] = new List<RecordingType> { Online } });
                    case "get_DeviceManager":
                        return Answering<IDeviceManager>.Make(new Dictionary<string, object>
                        {
                            ["get_Devices"] = Devices,
                            ["get_Templates"] = Answering<IRecordingTemplates>.Make(new Dictionary<string, object> { ["FindForDevice"] = new RecordingTemplate[0] })
                        });
                    // each setting its default
                    case "get_Settings":
                        var settings = DispatchProxy.Create<IAppSettings, ParametersAndTechNotesTests.ArgsProxy>();
                        ((ParametersAndTechNotesTests.ArgsProxy)(object)settings).Answer = (m, a) => a?.Length == 2 && m.Name.StartsWith("Get") ? a[1]
                            : m.ReturnType.IsValueType && m.ReturnType != typeof(void) ? Activator.CreateInstance(m.ReturnType) : null;
                        return settings;
                    default: return base.Invoke(method, args);
                }
            }
        }

        /// <summary>The devices and playback UI plugins through the loader, a room "Bed 3" with the playback device, an online recording
        /// type naming it, and a workspace with the add-in registered; gives the workspace's device UI handler.</summary>
        static (Workspace, IDeviceUIHandler, DeviceInformation) OnlineSetUp(params Type[] more)
        {
            var plugins = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "devices-online-" + Guid.NewGuid().ToString("N"), "Plugins")).FullName;
            foreach (var type in new[] { typeof(BraneRix.Devices.DevicesTaskWindowPlugin), typeof(BraneRix.Devices.ReplayDeviceUI.ReplayDeviceUIPlugin) }.Concat(more))
                File.Copy(type.Assembly.Location, Path.Combine(plugins, Path.GetFileName(type.Assembly.Location)));
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            DevicesAppProxy.Plugins = new AppPlugins(PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins));
            var playback = new DeviceInformation { Id = "TelmeTec.PlaybackDevice", Serial = "P-1", Name = "Playback", Guid = Guid.NewGuid(), Category = DeviceCategory.OnlineRecorder };
            using (var image = new Bitmap(16, 16))
            using (var png = new MemoryStream())
            {
                image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                // a room's device keeps its plugin's image
                playback.Image = png.ToArray();
            }
            OnlineAppProxy.Room = Lorvitor.Rooms.RoomCreator.CreateRoom(Guid.NewGuid(), "Bed 3", new List<DeviceInformation> { playback });
            OnlineAppProxy.Online = new RecordingType { Id = Guid.NewGuid(), Name = "Online PSG", Type = RecordingTypeEnum.Online };
            OnlineAppProxy.Online.DeviceAndTemplateIds["TelmeTec.PlaybackDevice"] = "";
            var workspace = new Workspace(true, DispatchProxy.Create<IApplication, OnlineAppProxy>()) { AddToLibrary = false };
            foreach (var addin in DevicesAppProxy.Plugins.Items.OfType<IWorkspaceAddin>())
                addin.Register(workspace, null);
            var handler = (IDeviceUIHandler)workspace.GetService(typeof(IDeviceUIHandler));

            return (workspace, handler, playback);
        }

        [Fact]
        public void The_online_recording_wizard_opens_on_a_room_with_the_playback_device_and_cancelling_starts_nothing()
        {
            var (workspace, handler, _) = OnlineSetUp();

            var seen = ShowWizard(workspace, handler, "online-recording-wizard.png", out var result);
            Assert.Contains("OnlineRecordingTypeWizardPage", seen);
            // the room's playback device, offered for the recording type
            Assert.Contains("RecordingDeviceControl", seen);
            // an attended recording goes through a C1 access point: a room without one can't start (the page refuses Finish)
            Assert.Contains("OnlineRecordingTypeWizardPage invalid", seen);
            Assert.Contains("OnlineSubjectInfoWizardPage valid", seen);
            Assert.Equal(StartOnlineRecordingResult.Canceled, result);
            Assert.False(workspace.IsLoaded);
        }

        // opens the handler's online-recording wizard, notes its controls, its pages' validity and its device rows' ids, saves a
        // screenshot and cancels it
        static List<string> ShowWizard(Workspace workspace, IDeviceUIHandler handler, string png, out StartOnlineRecordingResult result)
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var wizard = Application.OpenForms.OfType<WizardDialog>().FirstOrDefault(f => f.Visible);
                if (wizard == null) return;
                timer.Stop();
                for (var i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                seen.AddRange(All(wizard).Select(c => c.GetType().Name));
                // the devices part as the loader loaded it
                seen.AddRange(All(wizard).Where(c => c.GetType().Name == "RecordingDeviceControl")
                    .Select(r => ((DeviceInformation)r.GetType().GetProperty("DeviceInformation").GetValue(r)).Id));
                seen.AddRange(All(wizard).OfType<WizardPage>().Select(pg => pg.GetType().Name + (pg.IsValid ? " valid" : " invalid")));
                using (var bmp = new Bitmap(wizard.Width, wizard.Height))
                {
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(wizard.Location, Point.Empty, wizard.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), png));
                }
                wizard.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            try { result = handler.ShowStartOnlineRecordingDialogAsync(workspace, OnlineAppProxy.Room.Id, null).Result; }
            finally { timer.Dispose(); }
            return seen;
        }

        // a room with a C1 access point and an online A1 under it (the device plugins): the C1 UI plugin gives the
        // C1 its row, and the room is legal, so the recording type page lets the recording start
        [Fact]
        public void The_online_recording_wizard_offers_a_rooms_C1_access_point_and_can_start()
        {
            var (workspace, handler, playback) = OnlineSetUp(typeof(BraneRix.Devices.AlsaVia.C1.LorvitorC1AccessPointUiPlugin), typeof(QuadeZo.LorvitorDevicePlugins.LorvitorC1AccessPointPlugin));
            var c1 = new DeviceInformation { Id = DeviceUtilities.DeviceIDs.LorvitorC1AccessPoint_Device_ID, Serial = "C1-0007", Name = "C1", Guid = Guid.NewGuid(), Category = DeviceCategory.AccessPoint, ConnectionType = ConnectionType.Original };
            // the C1's address: none answers there, so its description has no licence row
            c1.Properties["ControlURI"] = "127.0.0.1:1";
            var a1 = new DeviceInformation { Id = DeviceUtilities.DeviceIDs.LorvitorA1_OnlineDevice_ID, Serial = "A1-0042", Name = "A1", Guid = Guid.NewGuid(), Category = DeviceCategory.OnlineRecorder, ConnectionType = ConnectionType.Lan };
            c1.Image = a1.Image = playback.Image;
            OnlineAppProxy.Room = Lorvitor.Rooms.RoomCreator.CreateRoom(Guid.NewGuid(), "Bed 4", new List<DeviceInformation> { c1, a1 });
            OnlineAppProxy.Online.DeviceAndTemplateIds.Clear();
            OnlineAppProxy.Online.DeviceAndTemplateIds[c1.Id] = OnlineAppProxy.Online.DeviceAndTemplateIds[a1.Id] = "";

            var seen = ShowWizard(workspace, handler, "online-recording-wizard-c1.png", out var result);
            Assert.Contains(c1.Id, seen);
            Assert.Contains("OnlineRecordingTypeWizardPage valid", seen);
            Assert.Equal(StartOnlineRecordingResult.Canceled, result);
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // The A1S and T3S UI plugins (through the loader) on a second-generation recorder seen as a folder (DEVICE.INI) whose
        // command folder answers "drive format OK" in STATUS.TXT: their configure callback opens the configuration wizard
        [Theory]
        [InlineData("T3S", typeof(BraneRix.Devices.AlsaVia.T3S.LorvitorT3SDeviceUIPlugin), "LorvitorT3ConfigureDeviceDialog")]
        [InlineData("A1S", typeof(BraneRix.Devices.AlsaVia.A1S.LorvitorA1SDeviceUIPlugin), "LorvitorPSGDeviceConfigurationWizard")]
        public void A_second_generation_recorders_configure_callback_opens_its_configuration_wizard(string type, Type uiPlugin, string wizardName)
        {
            var seen = new List<string>();
            var (_, command) = Configure(type, uiPlugin, (wizard, workspace) =>
            {
                seen.Add(wizard.GetType().Name);
                seen.AddRange(wizard.Wizard.WizardPages.Select(pg => pg.GetType().Name));
                using (var bmp = new Bitmap(wizard.Width, wizard.Height))
                {
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(wizard.Location, Point.Empty, wizard.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), type + "-configuration-wizard.png"));
                }
            });
            Assert.Equal(new[] { wizardName, "LorvitorAmbulatoryRecordingTypeSelectionPage", "ScheduleRecordingWizardPage", "SubjectInfoWizardPage" }, seen);
            // the calibration started first
            Assert.Equal("$CMD$PressureAutoZeroCalibrate=Enable", File.ReadAllText(Path.Combine(command, "COMMAND.TXT")));
        }

        // the wizard's configuration done (its configuration page's ConfigurationCompleted), the workspace hands the eject to the
        // handler: the recorder (a folder here, which its download device ejects as a local one) leaves the device list
        [Fact]
        public void Configuring_a_folder_recorder_ends_with_it_ejected()
        {
            var (info, _) = Configure("A1S", typeof(BraneRix.Devices.AlsaVia.A1S.LorvitorA1SDeviceUIPlugin), (wizard, workspace) =>
            {
                DevicesAppProxy.Devices.Add(workspace.SelectedDownloadDeviceInfo);
                wizard.GetType().GetMethod("OnConfigurationCompleted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
            });
            for (var i = 0; i < 100 && DevicesAppProxy.Devices.GetScannedDevices().Contains(info); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            Assert.DoesNotContain(info, DevicesAppProxy.Devices.GetScannedDevices());
        }

        /// <summary>A second-generation recorder of the type seen as a folder, selected in a workspace set up with the UI plugin
        /// and the download plugins; its UI plugin's configure callback opens the configuration wizard, handed to shown and then
        /// cancelled. Gives the recorder and its command folder.</summary>
        static (DownloadDeviceInformation, string) Configure(string type, Type uiPlugin, Action<WizardDialog, Workspace> shown)
        {
            var (workspace, _, _) = OnlineSetUp(uiPlugin, typeof(QuadeZo.LorvitorDevicePlugins.LorvitorA1SDownloadDevicePlugin));
            var drive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "recorder-" + Guid.NewGuid().ToString("N"))).FullName;
            var command = Directory.CreateDirectory(drive + "-command").FullName;
            File.WriteAllText(Path.Combine(drive, "DEVICE.INI"), "[DeviceInfo]\r\nType=" + type + "\r\nSerialNumber=S-0009\r\n[DigitalBoard]\r\nFirmware=3.1\r\n");
            File.WriteAllText(Path.Combine(command, "STATUS.TXT"), "$CMD$DriveStatus=0;");
            var info = BraneRix.DataEngine.DeviceSupport.LorvitorDownloadDeviceUtilities.GetDeviceInfoFromIni(drive);
            info.CommandDriveName = command;
            var device = type == "T3S" ? new QuadeZo.LorvitorDevicePlugins.LorvitorT3SDevicePlugin().CreateDevice(info) : new QuadeZo.LorvitorDevicePlugins.LorvitorA1SDownloadDevicePlugin().CreateDevice(info);
            workspace.SelectedDownloadDeviceInfo = info;
            var registered = new List<object[]>();
            var plugin = DevicesAppProxy.Plugins.Items.OfType<DeviceUIPlugin>().Single(p => p.GetType().FullName == uiPlugin.FullName);
            plugin.RegisterUIHandlers(Answering<IDeviceUIHandler>.Make(new Dictionary<string, object> { ["RegisterCallbackHandler"] = (Func<object[], object>)(a => { registered.Add(a); return null; }) }));
            var configure = registered.Select(a => a[2]).OfType<DeviceUIBasic>().Single(d => d.Method.Name.Contains("Configur"));

            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var wizard = Application.OpenForms.OfType<WizardDialog>().FirstOrDefault(f => f.Visible);
                if (wizard == null) return;
                timer.Stop();
                for (var i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                shown(wizard, workspace);
                wizard.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            try { configure(workspace, device); }
            finally { timer.Dispose(); }
            return (info, command);
        }
    }
}
