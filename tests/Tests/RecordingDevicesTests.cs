/*
 * Tests the device plugins through the program's plugin loader, the R40 driver against a scripted
 * peer and hand-built headbox packets, the R40 montage page, sensor settings export and import
 * through a SQLite settings file, the sensors dialog and the recorder template wizards. Plugin
 * tests copy the plugin assemblies into a fresh folder and clear the loader's static cache around
 * each scan. Driver tests either wire the device's SendToDevice event to R40Peer, which answers
 * through Parse within the same call, or feed bytes straight into a PacketProcessor and pass the
 * decoded frames to a signal processor whose writer is wrapped by Tap. UI tests build proxies that
 * answer only the members the code under test reads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using QuadeZo.ObtaVo;
using Xunit;

namespace Tests
{
    // The program's own recorders' and the R40 amplifier's plugins, each driver run through a
    // stand-in of its transport with made packets, and their UI pages.
    [Collection("PluginLoader")]
    public class RecordingDevicesTests
    {
        /// <summary>
        /// Fixed start time: the headbox test stamps every fed chunk with it and expects the
        /// written session to start at it.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// Creates an empty recording in its own folder under the temp directory, with its
        /// storage's data under "Data", plus a writer over it; a new GUID per call keeps tests from
        /// sharing files.
        /// </summary>
        static (IRecording recording, RecordingWriter writer) NewRecording()
        {
            var dir = Path.Combine(Path.GetTempPath(), "recorders-" + Guid.NewGuid().ToString("N"));
            var recording = RecordingCreator.CreateEmpty(dir, new LorvitorFileFormat(), new RecordingInfo(new RecordingStorage(dir, "Data")), null);
            return (recording, new RecordingWriter(recording));
        }

        /// <summary>
        /// Scans a fresh Plugins folder holding only the assemblies of the given types, and returns
        /// the full type names of the plugins of the given kind that the program's loader finds
        /// there.
        /// </summary>
        static List<string> Loaded(PluginType type, params Type[] types)
        {
            string plugins = Path.Combine(Path.GetTempPath(), "recorders-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var t in types)
            {
                // CodeBase is a file URI and LocalPath turns it into a path; overwriting lets two
                // types from one assembly copy the same file twice without an error.
                var dll = new Uri(t.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)), true);
            }
            // The loader's plugin cache is a private static field, reached by reflection by its
            // name, so renaming it breaks these tests.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // Nulled before the scan and again after it, so the shared static cache holds nothing
            // from another test's folder; the PluginLoader collection keeps xUnit from running
            // these tests in parallel over that field.
            cache.SetValue(null, null);
            var found = PluginLoader.LoadPlugins(type, plugins).Select(p => p.GetType().FullName).ToList();
            cache.SetValue(null, null);
            return found;
        }

        [Fact]
        public void The_programs_loader_lists_the_R40_device_and_UI_plugins()
        {
            // Each Loaded call scans its own fresh folder: the first holds only the device
            // plugin's assembly, the second both the device plugin's and the UI plugin's.
            Assert.Contains(typeof(LifelinesNeuroR40DevicePlugin).FullName, Loaded(PluginType.Device, typeof(LifelinesNeuroR40DevicePlugin)));
            Assert.Contains(typeof(QuadeZo.ObtaVoUI.LifelinesNeuroR40DeviceUIPlugin).FullName,
                Loaded(PluginType.DeviceUI, typeof(LifelinesNeuroR40DevicePlugin), typeof(QuadeZo.ObtaVoUI.LifelinesNeuroR40DeviceUIPlugin)));
        }

        /// <summary>
        /// A stand-in R40 on the Wi-Fi link: it keeps what each write request sets (by parameter block) and answers a read
        /// with it as a data response, and answers heartbeats: [0x1C][type][pb+32][count+32][payload][CR].
        /// </summary>
        sealed class R40Peer
        {
            /// <summary>
            /// Payload of the last write to each parameter block; a second write to the same block
            /// replaces it, and a read of a block never written gets no reply.
            /// </summary>
            readonly Dictionary<byte, byte[]> blocks = new Dictionary<byte, byte[]>();
            /// <summary>
            /// Every request in arrival order, heartbeats included; the configuration test reads
            /// the type byte of each after its wait loop.
            /// </summary>
            public readonly ConcurrentQueue<byte[]> Sent = new ConcurrentQueue<byte[]>();
            /// <summary>
            /// Plays the amplifier's side of one request: records it, updates or reads the block
            /// store, and hands any reply straight back to the device.
            /// </summary>
            public void Answer(LifelinesNeuroR40Device device, byte[] request)
            {
                Sent.Enqueue(request);
                // Requests carry the type at offset 3, the block at 4 and the index at 5, two
                // places later than in the replies built below, which put the type at offset 1.
                byte type = request[3], pb = request[4], index = request[5];
                byte[] reply = null;
                // A write's payload runs from offset 6 to just before the last byte, dropping the
                // trailing CR: a 20-byte request stores 13 bytes.
                if (type == (byte)'w') blocks[pb] = request.Skip(6).Take(request.Length - 7).ToArray();
                else if (type == (byte)'r' && blocks.TryGetValue(pb, out var block))
                    reply = new byte[] { 0x1C, (byte)'d', pb, index }.Concat(block).Concat(new byte[] { 13 }).ToArray();
                else if (type == (byte)'h') reply = new byte[] { 0x1C, (byte)'h', 32, 32, 32, 13 };
                // Parsed on the thread that raised SendToDevice, before the event handler returns,
                // so the device has the reply before its send call returns.
                if (reply != null) device.Parse(new SerializedPackage(0, reply, DateTime.Now));
            }
        }

        /// <summary>One headbox data packet at 23 bits: each value v as three characters (hi, mid, lo, +32), decoded as 2v.</summary>
        static byte[] HeadboxPacket(int channels, int counter, Func<int, int> value)
        {
            // Start byte, 'q', then one fixed byte worked out as 32 + (5 | 8 << 3) = 32 + 69 =
            // 101.
            var bytes = new List<byte> { 0x1C, (byte)'q', (byte)(32 + (5 | 8 << 3)) };
            // Inclusive bound: the given number of channel values, then one more slot for the
            // frame counter, so two channels give three values.
            for (int c = 0; c <= channels; c++)
            {
                // the last value is the frame counter (stored doubled)
                int v = c == channels ? counter / 2 : value(c);
                // The high character is always 32, so only the middle and low ones carry v: v = 3
                // gives 32, 32, 35, and v = 200 gives 32, 33, 40.
                bytes.AddRange(new[] { (byte)32, (byte)(32 + v / 192), (byte)(32 + v % 192) });
            }
            // CR closes the packet, so a packet is 3 + 3 × (channels + 1) + 1 bytes long, 13 for
            // two channels.
            bytes.Add(13);
            return bytes.ToArray();
        }

        [Fact]
        public void R40_configuration_is_written_and_read_back_and_refused_when_a_block_does_not_read_back()
        {
            var (recording, writer) = NewRecording();
            // Created through the plugin as the program does it; the cast throws if the plugin
            // hands back another device type.
            var device = (LifelinesNeuroR40Device)new LifelinesNeuroR40DevicePlugin().CreateDevice();
            device.SetWriter(writer);
            device.CanStart = true;
            var peer = new R40Peer();
            // Every byte sequence the device sends goes to the peer, whose reply comes back
            // through Parse within the same call.
            device.SendToDevice += (o, e) => peer.Answer(device, e.Data);
            device.Start();
            // Waits up to 100 × 100 ms, ten seconds, leaving early once the device reports Error,
            // which the asserts below expect it to have reached.
            for (int i = 0; i < 100 && device.Status != OnlineStatus.Error; i++) System.Threading.Thread.Sleep(100);
            // The writer is finished with before the recording's signals are checked.
            writer.Dispose();

            // eleven blocks written (the header first), then read back: the reserved fields (".HardwareChannelNumber=N",
            // longer than their 16 characters) don't read back in their width, so the amplifier is not started
            var types = peer.Sent.Select(b => (char)b[3]).ToArray();
            // Eleven writes, then eleven reads and nothing else: no heartbeat or other request
            // type is sent.
            Assert.Equal(new string('w', 11) + new string('r', 11), new string(types));
            Assert.Equal(OnlineStatus.Error, device.Status);
            Assert.False(device.IsInitialized);
            // No channel reached the writer, since the amplifier never started.
            Assert.Empty(recording.Signals);
        }

        [Fact]
        public void R40_dimension_block_read_back_in_other_units_is_refused()
        {
            var header = new QuadeZo.ObtaVo.Models.EdfHeader();
            header.AddChannel(new QuadeZo.ObtaVo.Models.R40Channel(QuadeZo.ObtaVo.Models.TrackitChannelType.ReferentialEEG, 0, "C3", 250));
            var processor = new QuadeZo.ObtaVo.Models.PacketProcessor();
            // The manager gets a send callback that discards its bytes and a token that never
            // cancels; only its Validate is used here.
            var manager = new LifelinesNeuroR40ConfigManager(header, b => { }, processor, System.Threading.CancellationToken.None);
            // a data response to the dimension block (4) for one channel: millivolts where microvolts were set
            processor.ProcessData(new byte[] { 0x1C, (byte)'d', 32 + 4, 32 + 1 }.Concat(Encoding.ASCII.GetBytes("[mV]    \r")).ToArray(), null);
            // ProcessData has already queued the parsed response, so Take returns at once instead
            // of blocking.
            Assert.False(manager.Validate(processor.ReadResponseData.Take()).Valid);
        }

        [Fact]
        public void R40_dimension_block_sends_microvolts_in_ASCII()
        {
            var header = new QuadeZo.ObtaVo.Models.EdfHeader();
            header.AddChannel(new QuadeZo.ObtaVo.Models.R40Channel(QuadeZo.ObtaVo.Models.TrackitChannelType.ReferentialEEG, 0, "C3", 250));
            var request = new QuadeZo.ObtaVo.Models.Requests.EdfSignalsDimensionWriteRequest(QuadeZo.ObtaVo.Models.PacketPolarityOptionEnum.PolarityPositive, header);
            // The unit is padded to eight characters and followed by CR, the same layout the
            // refused response above carries with "[mV]".
            Assert.Contains("[uV]    \r", Encoding.ASCII.GetString(request.PacketBytes));
        }

        /// <summary>The recording's writer, keeping each sample a channel is handed (by channel).</summary>
        sealed class Tap : System.Runtime.Remoting.Proxies.RealProxy
        {
            readonly IRecordingWriter _to;
            /// <summary>
            /// Every value handed to WriteChannelData, in call order, keyed by the channel id in
            /// its first argument.
            /// </summary>
            public readonly Dictionary<int, List<double>> Samples = new Dictionary<int, List<double>>();
            public Tap(IRecordingWriter to) : base(typeof(IRecordingWriter)) { _to = to; }
            /// <summary>
            /// Handles each interface call made on the transparent proxy: WriteChannelData calls
            /// with a double array are recorded, and every call is then forwarded to the wrapped
            /// writer.
            /// </summary>
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
                // Calls whose second argument is not a double array pass through unrecorded.
                if (call.MethodName == "WriteChannelData" && call.Args[1] is double[] values)
                {
                    if (!Samples.ContainsKey((int)call.Args[0])) Samples[(int)call.Args[0]] = new List<double>();
                    Samples[(int)call.Args[0]].AddRange(values);
                }
                // The target's return value is passed back, so the caller gets the same results as
                // from the writer itself.
                return new System.Runtime.Remoting.Messaging.ReturnMessage(call.MethodBase.Invoke(_to, call.Args), null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void R40_headbox_data_responses_are_decoded_and_written_scaled_with_a_lost_frame_filled()
        {
            var (recording, writer) = NewRecording();
            var header = new QuadeZo.ObtaVo.Models.EdfHeader();
            header.AddChannel(new QuadeZo.ObtaVo.Models.R40Channel(QuadeZo.ObtaVo.Models.TrackitChannelType.ReferentialEEG, 0, "C3", 250));
            header.AddChannel(new QuadeZo.ObtaVo.Models.R40Channel(QuadeZo.ObtaVo.Models.TrackitChannelType.ReferentialEEG, 1, "C4", 250));
            var mapping = new Dictionary<int, int>();
            // mapping links each header channel's position (0, 1, ...) to the id the writer
            // assigned it; mapping.Count is the next position while the loop runs.
            foreach (QuadeZo.ObtaVo.Models.R40Channel c in header.Channels)
                mapping[mapping.Count] = writer.WriteChannelInfo(QuadeZo.ObtaVo.Models.Utilities.Extensions.ToChannelTemplate(c), true, null);
            var c0 = header.Channels[0];
            // Size of one digital step from the first channel's physical and digital ranges, times
            // 1e-06; the asserts divide by it to get back the decoded integers.
            double step = (double)(c0.PhysicalMaximum - c0.PhysicalMinimum) / (c0.DigitalMaximum - c0.DigitalMinimum) * 1e-06;
            var processor = new QuadeZo.ObtaVo.Models.PacketProcessor();
            var tap = new Tap(writer);
            // The signal processor writes through the Tap's proxy, so every sample it writes is
            // also recorded there.
            var signals = new LifelinesNeuroR40SignalProcessor((IRecordingWriter)tap.GetTransparentProxy(), mapping, step);
            // frames 10, 11 and 13 (12 is lost: frame 11's values stand in for it); the packet is split across two reads
            var bytes = HeadboxPacket(2, 20, c => 1 + c).Concat(HeadboxPacket(2, 22, c => 3 + c)).Concat(HeadboxPacket(2, 26, c => 5 + c)).ToArray();
            // The first 10 bytes end inside the first packet's frame counter value, so the
            // processor has to keep the partial packet until the second call completes it.
            processor.ProcessData(bytes.Take(10).ToArray(), T0);
            processor.ProcessData(bytes.Skip(10).ToArray(), T0);
            while (processor.HeadBoxData.TryTake(out var data)) signals.Process(data.Data, data.Timestamp);
            writer.Dispose();

            // each channel's values decoded (2v) and scaled by the step, frame 11's standing in for the lost one, in one
            // session from the first frame's time
            Assert.Equal(new[] { 2.0, 6, 6, 10 }, tap.Samples[mapping[0]].Select(v => Math.Round(v / step, 6)));
            // Channel 1 sent one more than channel 0 each time, 2, 4 and 6, so it reads 4, 8, 8,
            // 12.
            Assert.Equal(new[] { 4.0, 8, 8, 12 }, tap.Samples[mapping[1]].Select(v => Math.Round(v / step, 6)));
            // The first signal has a single session: three received frames plus the filled one
            // make four samples, starting at T0, the first chunk's timestamp.
            var session = recording.Signals.First().Sessions.Items.Single();
            Assert.Equal(4, session.NumberOfSamples);
            Assert.Equal(T0, session.StartTime);
        }

        [Fact]
        public void R40_connection_page_lists_the_montages_with_the_stored_one_chosen()
        {
            // the page edits the device's own properties in place (Save hands the same bag back), and MontageType holds
            // one montage: what it shows is the list and the device's montage chosen in it
            var info = new DeviceInformation();
            // The stored montage the page has to show as chosen.
            info.Properties["EEGMontage"] = MontageType.MonopolarReferencial;
            using (var form = new System.Windows.Forms.Form())
            {
                var page = new QuadeZo.ObtaVoUI.LifelinesR40MontageControl(info);
                form.Controls.Add(page);
                form.CreateControl();
                // Found by control name anywhere below the page; Single fails if the name is
                // missing or repeated.
                var list = (System.Windows.Forms.ComboBox)page.Controls.Find("_montageComboBox", true).Single();
                Assert.Equal(1, list.Items.Count);
                Assert.Equal(MontageType.MonopolarReferencial, list.SelectedValue);
                Assert.True(page.DataValid());
            }
        }

        [Fact]
        public void The_programs_loader_lists_the_virtual_A1_SAS_device_and_the_device_settings_import_export_plugins()
        {
            // One fresh folder holding only the virtual device plugin's assembly.
            Assert.Contains(typeof(QuadeZo.LorvitorDevicePlugins.LorvitorA1SASVirtualDevicePlugin).FullName,
                Loaded(PluginType.Device, typeof(QuadeZo.LorvitorDevicePlugins.LorvitorA1SASVirtualDevicePlugin)));
            // Only the sensors plugin's assembly is copied, yet four settings plugins are
            // expected, all of them found in that folder.
            var found = Loaded(PluginType.ImportExportSettings, typeof(BraneRix.Devices.ImportExport.ImportExportSensorsPlugin));
            // Compared by the last part of each full name, sorted, so namespace and scan order do
            // not matter.
            Assert.Equal(new[] { "ImportExportMediaProfilesPlugin", "ImportExportRecordingTemplatesPlugin", "ImportExportRecordingTypesPlugin",
                "ImportExportSensorsPlugin" }, found.Select(n => n.Split('.').Last()).OrderBy(n => n));
        }

        /// <summary>
        /// Builds an application whose DeviceManager.Sensors holds one EEG sensor per name, with
        /// Name and Label equal; property getters are matched by their get_ method names, and every
        /// other member asked of these proxies answers null.
        /// </summary>
        static Lorvitor.ApplicationModel.IApplication SensorsApplication(params string[] names)
        {
            // The sensors' settings provider answers null to every call.
            var sensors = new Lorvitor.DataManagement.DeviceSupport.Sensors(WorkspaceTests.Answers.Of<Lorvitor.ComponentModel.SettingsProviders.ISensorSettingsProvider>(m => null));
            foreach (var name in names) sensors.Add(new Sensor { Name = name, Label = name, MainType = "EEG", Category = "EEG" });
            var devices = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IDeviceManager>(m => m.Name == "get_Sensors" ? sensors : null);
            return WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IApplication>(m => m.Name == "get_DeviceManager" ? devices : null);
        }

        [Fact]
        public void Sensors_exported_to_a_settings_file_import_under_a_free_name()
        {
            var plugin = new BraneRix.Devices.ImportExport.ImportExportSensorsPlugin();
            // A settings file under a fresh name; export and import open it through separate
            // handles.
            var file = Path.Combine(Path.GetTempPath(), "recorders-" + Guid.NewGuid().ToString("N") + ".ndb");
            var source = SensorsApplication("Cup", "Belt");
            var export = plugin.GetExportableItems(source);
            // Only Cup is checked, so Belt stays out of the file.
            export.Children.Single(c => c.ID == "Cup").Checked = true;
            // The export handle is disposed before the import opens the file again.
            using (var data = BraneRix.Data.Sqlite.DefaultData.Create(file)) plugin.Export(source, export, data);

            // The target already has a sensor named Cup.
            var target = SensorsApplication("Cup");
            using (var data = BraneRix.Data.Sqlite.DefaultData.Create(file))
            {
                var import = plugin.GetImportableItems(data);
                // The file offers exactly what was exported.
                Assert.Equal(new[] { "Cup" }, import.Children.Select(c => c.ID));
                foreach (var c in import.Children) c.Checked = true;
                plugin.Import(target, import, data);
            }
            // the name is taken: the imported one is labelled "Cup (1)" and named without spaces and brackets
            var imported = target.DeviceManager.Sensors.Items.Last();
            // Compared as a tuple so a mismatch shows both values; Items.Last is the imported
            // sensor, added after the existing Cup.
            Assert.Equal(("Cup1", "Cup (1)"), (imported.Name, imported.Label));
        }

        [Fact]
        public void A_sensor_imported_where_its_label_and_derived_name_are_taken_gets_a_free_one()
        {
            var plugin = new BraneRix.Devices.ImportExport.ImportExportSensorsPlugin();
            var file = Path.Combine(Path.GetTempPath(), "recorders-" + Guid.NewGuid().ToString("N") + ".ndb");
            var source = SensorsApplication("Cup");
            var export = plugin.GetExportableItems(source);
            // The source holds one sensor, exported alone.
            export.Children.Single().Checked = true;
            using (var data = BraneRix.Data.Sqlite.DefaultData.Create(file)) plugin.Export(source, export, data);

            // "Cup (1)" would be named "Cup1", which is taken
            var target = SensorsApplication("Cup", "Cup1");
            using (var data = BraneRix.Data.Sqlite.DefaultData.Create(file))
            {
                var import = plugin.GetImportableItems(data);
                import.Children.Single().Checked = true;
                plugin.Import(target, import, data);
            }
            var imported = target.DeviceManager.Sensors.Items.Last();
            // Number 1 is passed over because its name is taken, so the search moves on to 2,
            // whose label and name are both free.
            Assert.Equal(("Cup2", "Cup (2)"), (imported.Name, imported.Label));
        }

        [Fact]
        public void Edit_asked_for_a_global_sensor_in_the_sensors_dialog_keeps_its_signal_label()
        {
            // A global EEG sensor with its own subtype and a label that differs from its name.
            var sensors = new Lorvitor.DataManagement.DeviceSupport.Sensors(WorkspaceTests.Answers.Of<Lorvitor.ComponentModel.SettingsProviders.ISensorSettingsProvider>(m => null));
            sensors.Add(new Sensor { Name = "Cup", Label = "Global cup", MainType = "EEG", SubType = "GlobalCup", Category = "EEG", IsGlobal = true });
            // The templates proxy answers Items with an empty array and null to anything else.
            var templates = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IRecordingTemplates>(m => m.Name == "get_Items" ? new RecordingTemplate[0] : null);
            // The device manager answers Sensors and Templates; the object cast gives the
            // conditional's two branches a common type.
            var devices = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IDeviceManager>(m => m.Name == "get_Sensors" ? sensors : m.Name == "get_Templates" ? (object)templates : null);
            var application = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IApplication>(m => m.Name == "get_DeviceManager" ? devices : null);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // The list is read only after Show, and the global sensor is expected in row 0.
            using (var dialog = new BraneRix.Devices.SensorsDialog(application))
            {
                dialog.Show();
                // The list is a private field and EditSensor a private method, both reached by
                // reflection with the flags above, so renaming either breaks the test.
                var list = (System.Windows.Forms.ListView)typeof(BraneRix.Devices.SensorsDialog).GetField("_sensorsList", flags).GetValue(dialog);
                list.Items[0].Selected = true;
                Assert.Single(list.SelectedItems);
                // as a double click on its row: a global sensor is not edited
                typeof(BraneRix.Devices.SensorsDialog).GetMethod("EditSensor", flags).Invoke(dialog, null);
            }
            // After the dialog is disposed, the signal type built from the sensor's main and sub
            // type still looks up the sensor's own label.
            Assert.Equal("Global cup", SignalType.LookupLabel(SignalType.Parse("EEG", "GlobalCup").ToString()));
        }

        [Fact]
        public void The_programs_loader_lists_the_device_options_page_plugin()
        {
            // The folder holds the T3 template wizard's assembly and the options plugin's; only
            // the options plugin is asserted.
            Assert.Contains(typeof(BraneRix.Devices.AlsaVia.ToolsOptions.DeviceOptionsPlugin).FullName,
                Loaded(PluginType.Options, typeof(BraneRix.Devices.AlsaVia.T3.LorvitorT3RecordingTemplateWizard), typeof(BraneRix.Devices.AlsaVia.ToolsOptions.DeviceOptionsPlugin)));
        }

        [Fact]
        public void The_programs_loader_lists_016s_recorder_UI_plugins()
        {
            // Two assemblies are copied, and all six UI plugins below must be found in that one
            // folder.
            var found = Loaded(PluginType.DeviceUI, typeof(BraneRix.Devices.AlsaVia.T3.LorvitorT3RecordingTemplateWizard), typeof(BraneRix.Devices.AlsaVia.T3S.LorvitorT3SDeviceUIPlugin));
            foreach (var t in new[] { typeof(BraneRix.Devices.AlsaVia.A1.LorvitorPSGDeviceUIPlugin), typeof(BraneRix.Devices.AlsaVia.A1S.LorvitorA1SDeviceUIPlugin),
                typeof(BraneRix.Devices.AlsaVia.T3.LorvitorT3DeviceUIPlugin), typeof(BraneRix.Devices.AlsaVia.T3S.LorvitorT3SDeviceUIPlugin),
                typeof(BraneRix.Devices.AlsaVia.A1.LorvitorA1OnlineDeviceUIPlugin), typeof(BraneRix.Devices.AlsaVia.C1.LorvitorC1AccessPointUiPlugin) })
                Assert.Contains(t.FullName, found);
        }

        [Fact]
        public void T3_recording_template_wizard_opens_on_the_template_and_offers_its_three_pages()
        {
            var application = SensorsApplication("Cup");
            // The workspace answers Application with the sensors application and null to
            // everything else.
            var workspace = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IWorkspace>(m => m.Name == "get_Application" ? application : null);
            var template = new RecordingTemplate { Name = "Night T3" };
            // The name-check delegate answers true to every call.
            using (var wizard = new BraneRix.Devices.AlsaVia.T3.LorvitorT3RecordingTemplateWizard(workspace, template, false, (a, b) => true))
            {
                // Placed at the screen's origin so the screen copy below starts where the wizard
                // is.
                wizard.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                wizard.Location = new System.Drawing.Point(0, 0);
                wizard.Show();
                // About 400 ms of pumped messages, 20 rounds of 20 ms, so the wizard is laid out
                // and painted before the copy.
                for (var i = 0; i < 20; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                // a picture of the screen under the wizard (Mono's DrawToBitmap leaves the child controls out)
                using (var bmp = new System.Drawing.Bitmap(wizard.Width, wizard.Height))
                {
                    // The picture is saved to the temp directory; nothing asserts on it.
                    using (var g = System.Drawing.Graphics.FromImage(bmp)) g.CopyFromScreen(wizard.Location, System.Drawing.Point.Empty, wizard.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), "t3-template-wizard.png"), System.Drawing.Imaging.ImageFormat.Png);
                }
                // The wizard exposes the same template it was opened on.
                Assert.Equal("Night T3", wizard.RecordingTemplate.Name);
                Assert.Equal(3, wizard.Wizard.WizardPages.Length);
                wizard.Close();
            }
        }

        [Fact]
        public void A1_plugin_opens_the_template_wizard_on_a_new_template_filled_with_the_A1s_channels_and_a_reference()
        {
            var application = SensorsApplication("Cup");
            var workspace = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IWorkspace>(m => m.Name == "get_Application" ? application : null);
            // Collects the third argument of each RegisterCallbackHandler call, which is the
            // handler being registered.
            var callbacks = new List<object>();
            // The UI handler proxy answers only RegisterCallbackHandler; every other call returns
            // null.
            new BraneRix.Devices.AlsaVia.A1.LorvitorPSGDeviceUIPlugin().RegisterUIHandlers(Answering<Lorvitor.ApplicationModel.IDeviceUIHandler>.Make(
                new Dictionary<string, object> { ["RegisterCallbackHandler"] = (Func<object[], object>)(a => { callbacks.Add(a[2]); return null; }) }));
            RecordingTemplate edited = null;
            var checkedAgainst = new List<string>();
            // The callback below does not return while the wizard is open: this timer, run by the
            // message loop, captures the template and closes the wizard.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a visible wizard counts, so a form created but not yet shown is passed
                // over.
                var wizard = System.Windows.Forms.Application.OpenForms.OfType<BraneRix.Devices.AlsaVia.A1.LorvitorPSGRecordingTemplateWizard>().FirstOrDefault(f => f.Visible);
                if (wizard == null) return;
                // Stopped first, so only one tick captures the template and closes the wizard.
                timer.Stop();
                edited = wizard.RecordingTemplate;
                // Reads the first page's IsValid and discards the value, so the page's check runs
                // before the wizard closes.
                _ = wizard.Wizard.WizardPages[0].IsValid;
                wizard.Close();
            };
            timer.Start();
            // as AddRecordingTemplateDialog hands it: a new template of the A1 recorder
            try { callbacks.OfType<Lorvitor.ApplicationModel.DeviceUITemplate>().Single()(workspace, "TelmeTec.A1Device", new RecordingTemplate(), (a, b) => { checkedAgainst.Add(b); return true; }); }
            finally { timer.Dispose(); }
            // the name is checked against the A1 recorder's templates
            Assert.Equal("TelmeTec.A1Device", Assert.Single(checkedAgainst.Distinct()));
            // 32 channels including Audio and a single reference: what the callback filled the
            // new, empty template with.
            Assert.Equal(32, edited.Channels.Count);
            Assert.NotNull(edited.Channels.FindByName("Audio"));
            Assert.Single(edited.References);
        }

        [Fact]
        public void Subject_page_applied_without_opening_the_tag_editor_keeps_the_templates_tags()
        {
            var workspace = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IWorkspace>(m => null);
            // The template starts with two tags in one semicolon-separated string; the workspace
            // proxy answers null to every call.
            var context = new Lorvitor.DataManagementFW.DeviceUIContext(workspace, null, SetupParserVersion.Unknown) { RecordingTemplate = new RecordingTemplate { Tags = "Study A;Night 2" } };
            using (var page = new BraneRix.Devices.AlsaVia.Common.SubjectInfoWizardPage(context, new DeviceInformation()))
                page.OnApply();
            Assert.Equal("Study A;Night 2", context.RecordingTemplate.Tags);
        }
    }
}
