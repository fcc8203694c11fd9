/*
 * Each driver test builds an empty recording with NewRecording and gives its RecordingWriter to
 * the driver through SetWriter. It then feeds raw bytes as SerializedPackage objects to Parse,
 * disposes the writer and reads the written signals back with Samples. The loader tests copy
 * plugin assemblies into a fresh temporary Plugins folder and clear the loaders' private static
 * _plugins field by reflection around each load. The UI tests build settings, connection, wizard
 * and management controls, set their inputs and check what ends up in DeviceInformation or a
 * PropertyBag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using QuadeZo.ZentevikDevices;
using Xunit;

namespace Tests
{
    // Recording devices of other makers, and the manual TxLink UI plugin. No device is here: each test hands the driver the
    // bytes its transport would deliver and reads back what it wrote into a recording through the RecordingWriter.
    [Collection("PluginLoader")]
    public class OtherDevicesTests
    {
        /// <summary>
        /// Time stamp given to the fed packages; Samples reads by sample index, not by time.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>An empty recording in the program's own format, being written by the RecordingWriter.</summary>
        static (IRecording recording, RecordingWriter writer) NewRecording()
        {
            // Each call gets its own folder named by a new GUID, so two tests never write into the
            // same recording folder.
            var dir = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"));
            var recording = RecordingCreator.CreateEmpty(dir, new LorvitorFileFormat(), new RecordingInfo(new RecordingStorage(dir, "Data")), null);
            // The writer returned here is the one each driver test passes to SetWriter and
            // disposes before reading back.
            return (recording, new RecordingWriter(recording));
        }

        /// <summary>The values written to the signal of the type (its first session), each held value once.</summary>
        static double[] Samples(IRecording recording, SignalType type)
        {
            // Single throws unless exactly one signal of the type exists, and First throws if it
            // has no session, so a driver that wrote nothing fails the test here.
            var session = recording.Signals.Single(s => s.Info.Type.CompareTo(type) == 0).Sessions.Items.First();
            // Values are rounded to three decimals so that a stored 1.5200001 compares equal to
            // the literal 1.52 in an assertion.
            var samples = session.ReadSamples(0, (int)session.NumberOfSamples, ReadOptions.None).Select(v => Math.Round(v, 3)).ToArray();
            // Runs of equal values collapse to one, so 3, 3, 0.24, 0.24, 3 becomes 3, 0.24, 3;
            // assertions therefore list changes of value, not one entry per sample.
            return samples.Where((v, i) => i == 0 || v != samples[i - 1]).ToArray();
        }

        /// <summary>
        /// Every listed plugin type must be found when its assembly sits in the plugins folder;
        /// Device and DeviceUI results are merged into one list of full type names.
        /// </summary>
        [Fact]
        public void PluginLoader_lists_the_device_plugins_of_other_makers()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            var types = new[] { typeof(QuadeZo.MasimoDevices.MasimoRadical7DevicePlugin), typeof(BraneRix.Devices.RadiometerDevices.TCM4DevicePlugin),
                typeof(BraneRix.Devices.RadiometerDevices.TCM40DevicePlugin), typeof(LoFloDevicePlugin),
                typeof(BraneRix.Devices.ElratroDevices.Elratro3150OximeterDevicePlugin), typeof(BraneRix.Devices.ElratroDevices.ElratroRespSenseDevicePlugin),
                typeof(QuadeZo.ZentevikDevicesUI.LoFloDeviceUIPlugin), typeof(BraneRix.Devices.ResMedDevicesUI.ResMedTxLink2DeviceUIPlugin),
                typeof(BraneRix.Devices.ResMedDevicesUI.ResMedSerialDevicesUIPlugin) };
            foreach (var t in types)
            {
                // CodeBase is a file URI; LocalPath turns it into the plain path File.Copy needs.
                var dll = new Uri(t.Assembly.CodeBase).LocalPath;
                // Where two listed types share an assembly, overwriting lets the second copy
                // succeed instead of throwing IOException.
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)), true);
            }
            // The private static _plugins field is set to null before each load and after the
            // last, so no earlier result is in place when LoadPlugins runs and none is left for
            // later tests.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.Device, plugins).Select(p => p.GetType().FullName).ToList();
            cache.SetValue(null, null);
            found.AddRange(PluginLoader.LoadPlugins(PluginType.DeviceUI, plugins).Select(p => p.GetType().FullName));
            cache.SetValue(null, null);
            // Extra plugins found in the folder do not fail the test; only a missing one does.
            foreach (var t in types) Assert.Contains(t.FullName, found);
        }
    
        /// <summary>
        /// The driver is started against an event handler that answers like the sensor; the test
        /// checks the command bytes sent and the waveform and EtCO2 values written.
        /// </summary>
        [Fact]
        public void LoFlo_is_initialised_by_a_peer_and_its_waveform_packets_are_written()
        {
            var (recording, writer) = NewRecording();
            var device = new QuadeZo.ZentevikDevices.LoFloDevice();
            device.SetWriter(writer);
            // Builds a framed command of the given kind and payload, used both for the replies and
            // for the waveform packets.
            byte[] Frame(LoFloConstants.Command command, params byte[] data) => LoFloDeviceHelper.CreateCommand(command, data);
            // Holds the first byte of each outgoing message; both the handler and the final
            // assertion read it.
            var sent = new System.Collections.Concurrent.ConcurrentQueue<byte>();
            // the stand-in sensor on the serial line: it answers Stop, and the start of the waveform mode with three packets
            device.SendToDevice += (o, e) =>
            {
                sent.Enqueue(e.Data[0]);
                if (e.Data[0] == (byte)LoFloConstants.Command.StopContinuousMode)
                    device.Parse(new SerializedPackage(0, Frame(LoFloConstants.Command.StopContinuousMode), DateTime.Now));
                // The Count check answers only the first waveform-mode command with packets; a
                // repeated one gets no answer, so no value is written twice.
                if (e.Data[0] == (byte)LoFloConstants.Command.CO2WaveformDataMode && sent.Count(b => b == e.Data[0]) == 1)
                {
                    // sync 1, CO2 3.0
                    var packets = Frame(LoFloConstants.Command.CO2WaveformDataMode, 1, 10, 20)
                        // CO2 0.24
                        .Concat(Frame(LoFloConstants.Command.CO2WaveformDataMode, 2, 8, 0))
                        // CO2 1.52, DPI 2: EtCO2 17.2
                        .Concat(Frame(LoFloConstants.Command.CO2WaveformDataMode, 3, 9, 0, 2, 1, 44)).ToArray();
                    // split across reads
                    device.Parse(new SerializedPackage(0, packets.Take(7).ToArray(), T0));
                    // Both halves carry the same time stamp T0, so the split tests only the
                    // framing: a frame broken over two reads must still be decoded.
                    device.Parse(new SerializedPackage(0, packets.Skip(7).ToArray(), T0));
                }
            };
            device.Start();
            // Polls at most 100 times every 100 ms, about 10 s, until the driver is initialised
            // and OK; a timeout does not throw here, the status assertion below fails instead.
            for (int i = 0; i < 100 && !(device.IsInitialized && device.Status == OnlineStatus.OK); i++) System.Threading.Thread.Sleep(100);
            // The extra 300 ms after initialisation gives the packets parsed in the handler time
            // to be written before Stop.
            System.Threading.Thread.Sleep(300);
            device.Stop();
            // Disposed before Samples reads the recording, so reading starts only after writing
            // has ended.
            writer.Dispose();

            Assert.Equal(OnlineStatus.OK, device.Status);
            // Stop first, then the three settings (barometric pressure), the zero, the start of the waveform mode
            Assert.Equal(new byte[] { 0xC9, 0x84, 0x84, 0x84, 0x82, 0x80 }, sent.Take(6).ToArray());
            Assert.Equal(new[] { 3.0, 0.24, 1.52 }, Samples(recording, SignalTypes.EtCO2_Waveform));
            Assert.Equal(new[] { 17.2 }, Samples(recording, SignalTypes.EtCO2));
        }

        /// <summary>
        /// The response is built straight from one framed packet and T0, with no driver or
        /// transport involved.
        /// </summary>
        [Fact]
        public void LoFlo_CO2_status_shorter_than_its_five_bytes_asks_for_no_zero()
        {
            // sync 1, CO2 3.0, DPI 1 (CO2 status) with two bytes, neither asking for a zero
            var frame = LoFloDeviceHelper.CreateCommand(LoFloConstants.Command.CO2WaveformDataMode, new byte[] { 1, 10, 20, 1, 4, 1 });
            var response = new QuadeZo.ZentevikDevices.Models.Responses.LoFloCo2WaveformResponse(
                new QuadeZo.ZentevikDevices.Models.LoFloPacket(LoFloConstants.Command.CO2WaveformDataMode, frame, T0));

            // IsZeroRequired is called in its static form, the same call as the extension form on
            // response.
            Assert.False(QuadeZo.ZentevikDevices.Extensions.ILoFloWaveformResponseExtensions.IsZeroRequired(response));
        }
    
        /// <summary>One Elratro 3150 packet: 25 five-byte frames (status with the sync bit on the first, pleth, data, checksum).</summary>
        static byte[] ElratroPacket(uint timeCounter, byte spo2, byte pulse, byte spo2BeatBeat)
        {
            // One data byte per frame; pulse and time counter are each split into a high and a low
            // 7-bit part, so pulse 72 gives 0 and 72, and a counter of 200 would give 1 and 72.
            var data = new byte[25];
            data[0] = (byte)(pulse >> 7); data[1] = (byte)(pulse & 127); data[2] = spo2; data[3] = 1;
            data[5] = (byte)(timeCounter >> 7); data[6] = (byte)(timeCounter & 127); data[10] = spo2BeatBeat;
            return Enumerable.Range(0, 25).SelectMany(i =>
            {
                // Pleth rises by 10 per frame, 30000 to 30240 within a packet, and starts again at
                // 30000 in the next packet.
                int pleth = 30000 + 10 * i;
                var frame = new byte[] { (byte)(i == 0 ? 0x81 : 0x80), (byte)(pleth >> 8), (byte)pleth, data[i], 0 };
                // Checksum is the sum of the first four bytes modulo 256; for frame 0 with pulse
                // 72: 129 + 117 + 48 + 0 = 294, which gives 38.
                frame[4] = (byte)(frame.Take(4).Sum(b => b) % 256);
                return frame;
            }).ToArray();
        }

        /// <summary>
        /// Six packets arrive in three reads, with noise in front and one packet split across
        /// reads; SpO2, pulse, beat-to-beat SpO2 and pleth are checked.
        /// </summary>
        [Fact]
        public void Elratro3150_frames_over_the_serial_link_are_written_as_SpO2_pulse_and_pleth()
        {
            var (recording, writer) = NewRecording();
            var device = new BraneRix.Devices.ElratroDevices.Elratro3150OximeterDevice();
            device.SetWriter(writer);
            // three packets a second; the first read only sets the channels up (its packets find none yet)
            var first = Enumerable.Range(1, 3).SelectMany(k => ElratroPacket((uint)k, (byte)(90 + k), 72, 99)).ToArray();
            var second = Enumerable.Range(4, 3).SelectMany(k => ElratroPacket((uint)k, (byte)(90 + k), 72, 99)).ToArray();
            // noise before the first frame
            device.Parse(new SerializedPackage(0, new byte[] { 0x12, 0x34 }.Concat(first).ToArray(), T0));
            // The first 100 bytes are 20 frames of packet 4, so that packet is finished by the
            // next read along with packets 5 and 6.
            device.Parse(new SerializedPackage(0, second.Take(100).ToArray(), T0.AddSeconds(1)));
            device.Parse(new SerializedPackage(0, second.Skip(100).ToArray(), T0.AddSeconds(1.1)));
            writer.Dispose();

            // Only the second read's values 94 to 96 appear; 91 to 93 from the first read are not
            // written.
            Assert.Equal(new[] { 94.0, 95, 96 }, Samples(recording, SignalTypes.Saturation));
            Assert.Equal(new[] { 72.0 }, Samples(recording, SignalTypes.Pulse));
            Assert.Equal(new[] { 99.0 }, Samples(recording, SignalTypes.SaturationBB));
            // The test expects pleth without the 30000 baseline: 0, 10, ..., 240 for the first
            // packet written.
            Assert.Equal(Enumerable.Range(0, 25).Select(i => 10.0 * i), Samples(recording, SignalTypes.Pleth).Take(25));
        }
    
        /// <summary>
        /// Reflection reaches the decoder's private static FromArray, which returns a dictionary
        /// keyed by field name.
        /// </summary>
        [Fact]
        public void TCM_tcCO2_sent_in_mmHg_is_taken_in_kPa()
        {
            // a record's fields as the decoder splits them: name, value and unit
            var fromArray = typeof(BraneRix.Devices.RadiometerDevices.TCMSerialDecoder).GetMethod("FromArray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // The string array is wrapped in an object[] so Invoke passes it as the one parameter
            // instead of spreading it as arguments.
            var values = (Dictionary<string, double>)fromArray.Invoke(null, new object[] { new[] { "22:00:00", "TcCO2: 40 mmHg", "TcO2: 60 mmHg" } });
            // 40 mmHg is 5.333 kPa
            Assert.Equal(5.333, Math.Round(values["TcCO2"], 3));
        }

        [Fact]
        public void LoFlo_settings_page_shows_the_stored_pressure_and_checks_its_range()
        {
            var page = new QuadeZo.ZentevikDevicesUI.LoFloDeviceSettingsControl();
            // "0" until a device's pressure is shown
            Assert.False(page.IsBarometricPressureValid);
            var info = new DeviceInformation();
            // Stored as an int here and as a string below; the assertions show the page reads
            // both.
            info.Properties["BarometricPressure"] = 760;
            page.PopulateFromDeviceInformation(info);
            Assert.Equal(760, page.BarometricPressure);
            Assert.True(page.IsBarometricPressureValid);
            info.Properties["BarometricPressure"] = "300";
            page.PopulateFromDeviceInformation(info);
            // outside 400-850 mmHg
            Assert.False(page.IsBarometricPressureValid);
        }
    
        /// <summary>
        /// The page is built for a DeviceInformation holding only a Bluetooth address, and Save
        /// must copy that address into Serial and set the connection type.
        /// </summary>
        [Fact]
        public void Elratro3150_connection_page_saves_the_bluetooth_address_as_the_device_serial()
        {
            var info = new DeviceInformation();
            info.Properties["BluetoothAddress"] = "00:80:98:AA:BB:CC";
            // The page is hosted on a form whose handles CreateControl creates before DataValid
            // and Save run.
            using (var form = new System.Windows.Forms.Form())
            {
                var page = new BraneRix.Devices.ElratroDevicesUI.Elratro3150OximeterConnectionControl(info);
                form.Controls.Add(page);
                form.CreateControl();
                Assert.True(page.DataValid());
                page.Save();
            }
            // Checked after the form is disposed, so these read what Save wrote into info.
            Assert.Equal("00:80:98:AA:BB:CC", info.Serial);
            Assert.Equal(ConnectionType.Bluetooth, info.ConnectionType);
            Assert.Equal("00:80:98:AA:BB:CC", info.Properties["BluetoothAddress"]);
        }
    
        /// <summary>The ids of the device UI plugins the older loader (AppUtilities) finds in the plugin type's assembly.</summary>
        static List<string> OlderLoaderDeviceUIPlugins(Type pluginType)
        {
            // Only this one assembly is copied into the fresh folder.
            string plugins = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(pluginType.Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            var setPluginsPath = typeof(BraneRix.ComponentModel.PathInfo).GetMethod("SetPluginsPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var cache = typeof(BraneRix.ComponentModel.AppUtilities).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // The current path is kept so the finally block can put it back.
            string pluginsPath = BraneRix.ComponentModel.PathInfo.PluginsPath;
            setPluginsPath.Invoke(null, new object[] { plugins });
            cache.SetValue(null, null);
            try
            {
                // IDs are sorted so the comparison does not depend on load order.
                return BraneRix.ComponentModel.AppUtilities.LoadPlugins(null, BraneRix.ComponentModel.PluginType.DeviceUI).Select(p => p.ID).OrderBy(id => id).ToList();
            }
            finally
            {
                // Restoring the path and clearing the field in finally leaves both as other tests
                // expect even when LoadPlugins throws.
                setPluginsPath.Invoke(null, new object[] { pluginsPath });
                cache.SetValue(null, null);
            }
        }

        [Fact]
        public void The_older_loader_lists_the_SenTec_device_UI_plugins()
        {
            Assert.Equal(new[] { "TelmeTec.SenTecSDMOnlineUI", "TelmeTec.SenTecSDMOnlineUIManual" },
                OlderLoaderDeviceUIPlugins(typeof(BraneRix.Devices.SentecDevicesUI.SentecOnlineDevicesUIPlugin)));
        }

        /// <summary>
        /// After the loader check, the add-device wizard page and the management dialog of the
        /// manual UI plugin are driven through their text boxes.
        /// </summary>
        [Fact]
        public void The_older_loader_lists_the_manual_TxLink_UI_plugin_whose_configuration_page_and_management_dialog_take_an_address()
        {
            Assert.Equal(new[] { "TelmeTec.ResMedTxLinkUIManual" }, OlderLoaderDeviceUIPlugins(typeof(BraneRix.Devices.ResMedDevicesUI.ResMedTxLinkDeviceUIManualPlugin)));

            // the callbacks the plugin registers, its add-device wizard's page shown in a wizard dialog
            var callbacks = new Dictionary<string, object>();
            // For RegisterCallbackHandler the lambda stores the third argument under the name
            // given as the second; every call returns null.
            var handler = UICoreJobsTests.Calls.Of<BraneRix.ComponentModel.IDeviceUIHandler>((name, args) =>
            {
                if (name == "RegisterCallbackHandler") callbacks[(string)args[1]] = args[2];
                return null;
            });
            new BraneRix.Devices.ResMedDevicesUI.ResMedTxLinkDeviceUIManualPlugin().RegisterUIHandlers(handler);
            // The AddNewDevice callback is cast to DeviceUIWizard and called with two nulls;
            // Assert.Single fails unless it returns exactly one page.
            var page = (BraneRix.UI.Forms.WizardPage)Assert.Single(((BraneRix.ComponentModel.DeviceUIWizard)callbacks["AddNewDevice"])(null, null));
            using (var dialog = new BraneRix.UI.Forms.WizardDialog())
            {
                dialog.Wizard.AddWizardPage(page);
                dialog.Show();
                Assert.False(page.IsValid);
                // Single fails unless the page has exactly one TextBox among its direct child
                // controls.
                var address = page.Controls.OfType<System.Windows.Forms.TextBox>().Single();
                address.Text = "127.0.0.1";
                Assert.True(page.IsValid);
                RoomsAndRecordingTypesTests.Shot(dialog, "txlink-configuration-page");
            }

            // the management dialog shows the device's address and stores a changed one on OK
            var properties = new BraneRix.ComponentModel.PropertyBag();
            properties["IPAddress"] = "127.0.0.1";
            // Only the Properties getter answers, with the bag; every other member returns null.
            var device = UICoreJobsTests.Calls.Of<BraneRix.ComponentModel.IDevice>((name, args) => name == "get_Properties" ? properties : null);
            using (var manage = new BraneRix.Devices.ResMedDevicesUI.ResMedTxLinkDeviceManagementDialog(device))
            {
                manage.Show();
                var address = manage.Controls.OfType<System.Windows.Forms.TextBox>().Single();
                Assert.Equal("127.0.0.1", address.Text);
                address.Text = "not an address";
                // Passes when AcceptButton is not a Button or is disabled, so invalid text must
                // not leave an enabled OK button.
                Assert.False(manage.AcceptButton is System.Windows.Forms.Button ok && ok.Enabled);
                address.Text = "127.0.0.2";
                // Setting DialogResult to OK before Close makes this an OK close, the case in
                // which the dialog stores the new address.
                manage.DialogResult = System.Windows.Forms.DialogResult.OK;
                manage.Close();
            }
            Assert.Equal("127.0.0.2", properties["IPAddress"]);
        }
    }
}
