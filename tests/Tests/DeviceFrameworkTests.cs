/*
 * Exercises the recording-device plugins: the plugin loader's discovery, the FingerLink device
 * turning SpO2, pulse and pleth packets into recording signals and markers, the dispatcher moving
 * bytes between a TCP or UDP data pump and a device, the DeviceFactory building a room's device
 * tree, and the device listener reading an A1 from a folder. Most tests create a recording in a
 * fresh temp folder, wrap it in a RecordingWriter and give that writer to the device, the
 * dispatcher or the root. Devices come from LorvitorFingerLinkDevicePlugin.CreateDevice with a
 * SerialNumber property. The PluginLoader collection keeps these tests from running in parallel
 * with other tests in that collection.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.DeviceFrameworkCore;
using Lorvitor.DeviceFrameworkFW;
using Lorvitor.DeviceFrameworkFW.DataPumps;
using Lorvitor.DeviceFrameworkFW.Models;
using Lorvitor.FingerLinkDevice;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The recording devices' plugins, each driver run through a stand-in of its transport with made packets.
    [Collection("PluginLoader")]
    public class DeviceFrameworkTests
    {
        /// <summary>
        /// A GUID suffix makes each folder unique, so repeated or parallel runs never share a
        /// recording.
        /// </summary>
        static string NewFolder(string name)
        {
            var dir = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void The_programs_loader_lists_the_device_plugins()
        {
            // LoadPlugins is pointed at a folder holding only the two plugin assemblies, copied
            // from the files they were loaded from.
            var plugins = Path.Combine(NewFolder("devplugins"), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var t in new[] { typeof(LorvitorFingerLinkDevicePlugin), typeof(QuadeZo.LorvitorDevicePlugins.LorvitorDeviceListenerPlugin) })
            {
                var dll = new Uri(t.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }
            // Clears PluginLoader's private static _plugins field by reflection, so this call
            // scans the folder instead of returning what an earlier load found. The field name
            // must match the loader's.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // Type names are sorted so the check does not depend on load order. The expected list
            // includes recording type family plugins and an access point alongside the device
            // plugins.
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins).Select(p => p.GetType().Name).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "A1AmbulatoryRecordingTypeFamilyPlugin", "LorvitorA1DownloadDevicePlugin", "LorvitorA1OnlineDevicePlugin", "LorvitorA1SDownloadDevicePlugin", "LorvitorA1SOnlineDevicePlugin", "LorvitorC1AccessPointPlugin", "LorvitorDeviceListenerPlugin", "LorvitorFingerLinkDevicePlugin", "LorvitorT3DevicePlugin", "LorvitorT3SDevicePlugin",
                "OnlineRecordingTypeFamilyPlugin", "T3AmbulatoryRecordingTypeFamilyPlugin" }, found);
        }

        // The FingerLink's SpO2/pulse frame: [counter hi][counter lo][time hi][time lo][status][-][spo2][pulse]
        static SerializedPackage SpO2Frame(ushort counter, byte status, byte spo2, byte pulse, int id = 1) =>
            new SerializedPackage(id, PackageTypes.PulseSpO2DataPackageDataFormat, new byte[] { (byte)(counter >> 8), (byte)counter, 0, 0, status, 0, spo2, pulse });
        /// <summary>
        /// Frames before the first time stamp are dropped. After the stamp at 22:00:00 each frame
        /// adds one sample, the first at 22:00:01. The counter's high byte rises by one per frame,
        /// so 256, 512 and 768 are consecutive. Status 2 on the frame with counter 768 still writes
        /// 95 and 62, and it adds a device-event marker at that frame's time, 22:00:03.
        /// </summary>
        [Fact]
        public void A_FingerLink_SpO2_frame_relayed_by_the_dock_is_written_as_saturation_and_pulse_with_a_probe_off_marker()
        {
            var dir = NewFolder("fingerlink");
            var recording = RecordingCreator.Create(dir, new LorvitorFileFormat(), new RecordingTemplate(), null);
            var writer = new RecordingWriter(recording);
            var plugin = new LorvitorFingerLinkDevicePlugin();
            var info = new DeviceInformation { Properties = new PropertyBag() };
            info.Properties["SerialNumber"] = "FL-7";
            var device = (LorvitorFingerLinkDevice)plugin.CreateDevice(info);
            device.SetWriter(writer);
            Marker marker = null;
            // The handler keeps the last marker added to the device events.
            recording.Scorings.DeviceEvents.MarkerAdded += (s, e) => marker = e.Marker;

            var start = new DateTime(2024, 3, 1, 22, 0, 0);
            // before the first time stamp: no channel yet
            device.Parse(SpO2Frame(0, 0, 99, 70));
            // A package built from a DateTime is the time stamp for its package type; here it
            // stamps the SpO2 stream.
            device.Parse(new SerializedPackage(1, PackageTypes.PulseSpO2DataPackageDataFormat, start));
            device.Parse(SpO2Frame(256, 0, 97, 60));
            device.Parse(SpO2Frame(512, 0, 96, 61));
            // sensor off
            device.Parse(SpO2Frame(768, 2, 95, 62));
            // Receiving packets puts the device in Connected.
            Assert.Equal(OnlineStatus.Connected, device.Status);

            var spo2 = recording.Signals[SignalTypes.Saturation];
            var session = spo2.Sessions.Items.Single();
            Assert.Equal(start.AddSeconds(1), session.StartTime);
            Assert.Equal(new double[] { 97, 96, 95 }, session.ReadSamples(0, 3, ReadOptions.None));
            Assert.Equal(new double[] { 60, 61, 62 }, recording.Signals[SignalTypes.Pulse].Sessions.Items.Single().ReadSamples(0, 3, ReadOptions.None));
            // The sensor-off frame is the third after the stamp, so the marker starts at start
            // plus 3 s.
            Assert.Equal(start.AddSeconds(3), marker.Period.From);

            // a lost frame (the counter jumps two frames) resets the timing: nothing is written until the next time stamp,
            // and writing goes on in a new session
            var later = start.AddMinutes(5);
            // Going from 768 to 1536 skips 1024 and 1280. This frame and the next one (1792) are
            // dropped. The stamp at later starts a new session whose first sample, from counter
            // 2048, lands at later plus 1 s with the value 92.
            device.Parse(SpO2Frame(1536, 0, 90, 70));
            device.Parse(SpO2Frame(1792, 0, 91, 71));
            device.Parse(new SerializedPackage(1, PackageTypes.PulseSpO2DataPackageDataFormat, later));
            device.Parse(SpO2Frame(2048, 0, 92, 72));
            var second = spo2.Sessions.Items.Last();
            Assert.Equal(2, spo2.Sessions.Items.Count());
            Assert.Equal(later.AddSeconds(1), second.StartTime);
            Assert.Equal(new double[] { 92 }, second.ReadSamples(0, 1, ReadOptions.None));
            // Closes the disposable signals so their data files are released.
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();
        }
    
        // The FingerLink's pleth frame: [counter hi][counter lo], then 30 six-byte segments, each [counter hi][counter lo][status][pleth, 22 bits little-endian]
        static SerializedPackage PlethFrame(ushort counter, int first) =>
            new SerializedPackage(1, PackageTypes.PlethDataPackageDataFormat, new byte[] { (byte)(counter >> 8), (byte)counter }
                .Concat(Enumerable.Range(first, 30).SelectMany(v => new byte[] { (byte)(counter >> 8), (byte)counter, 0, (byte)v, (byte)(v >> 8), 0 })).ToArray());
        /// <summary>
        /// Each pleth frame yields its 30 segment values. The frame starting at 1000 gives 1000 to
        /// 1029 and the next gives 1030 to 1059, so the session holds 60 consecutive values. The
        /// 900 frame, sent before the time stamp, writes nothing. PlethFrame fills only the low two
        /// bytes of each value field, so it can build values up to 65535.
        /// </summary>
        [Fact]
        public void A_FingerLink_pleth_frame_is_written_as_30_pulse_wave_samples()
        {
            var recording = RecordingCreator.Create(NewFolder("fingerlinkpleth"), new LorvitorFileFormat(), new RecordingTemplate(), null);
            var info = new DeviceInformation { Properties = new PropertyBag() };
            info.Properties["SerialNumber"] = "FL-6";
            var device = (LorvitorFingerLinkDevice)new LorvitorFingerLinkDevicePlugin().CreateDevice(info);
            device.SetWriter(new RecordingWriter(recording));

            // before the first time stamp: no channel yet
            device.Parse(PlethFrame(0, 900));
            device.Parse(new SerializedPackage(1, PackageTypes.PlethDataPackageDataFormat, new DateTime(2024, 3, 1, 22, 0, 0)));
            device.Parse(PlethFrame(256, 1000));
            device.Parse(PlethFrame(512, 1030));

            var pleth = recording.Signals[SignalTypes.Photoplethysmogram];
            Assert.NotNull(pleth);
            Assert.Equal(Enumerable.Range(1000, 60).Select(v => (double)v), pleth.Sessions.Items.Single().ReadSamples(0, 60, ReadOptions.None));
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void The_dispatcher_hands_the_bytes_a_data_pump_reads_from_a_TCP_peer_to_the_device_and_the_pump_writes_back()
        {
            // Port 0 lets the system choose a free port. The accepted stream is the peer's end,
            // and the client's stream goes to the DataPump.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var client = new System.Net.Sockets.TcpClient();
            client.Connect(System.Net.IPAddress.Loopback, ((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
            var peer = listener.AcceptTcpClient().GetStream();
            var recording = RecordingCreator.Create(NewFolder("dispatch"), new LorvitorFileFormat(), new RecordingTemplate(), null);
            var info = new DeviceInformation { Properties = new PropertyBag() };
            info.Properties["SerialNumber"] = "FL-8";
            var device = (LorvitorFingerLinkDevice)new LorvitorFingerLinkDevicePlugin().CreateDevice(info);
            var connected = new System.Threading.ManualResetEventSlim();
            // Connected only comes once data has arrived, so the test waits for the event with a
            // timeout instead of checking Status at once.
            device.StatusChanged += (s, e) => { if (e.Status == OnlineStatus.Connected) connected.Set(); };
            var dispatcher = new Dispatcher(new RecordingWriter(recording));
            var pump = new DataPump(device.Name, device.ID, client.GetStream());
            try
            {
                dispatcher.AddDevice(pump, device);
                dispatcher.Start();
                // Start alone moves the device to Started; the three bytes written next are what
                // make it Connected.
                Assert.Equal(OnlineStatus.Started, device.Status);
                peer.Write(new byte[] { 1, 2, 3 }, 0, 3);
                Assert.True(connected.Wait(TimeSpan.FromSeconds(10)));

                // Bytes written through the pump must reach the peer unchanged. The 10 s read
                // timeout makes a lost write fail the test instead of hanging it.
                pump.Write(new byte[] { 9, 8 });
                var back = new byte[2];
                peer.ReadTimeout = 10000;
                Assert.Equal(2, peer.Read(back, 0, 2));
                Assert.Equal(new byte[] { 9, 8 }, back);
            }
            finally
            {
                // The dispatcher is stopped before the client socket is closed and the listener
                // stopped.
                dispatcher.Stop();
                client.Close();
                listener.Stop();
            }
        }
    
        [Fact]
        public void DeviceFactory_builds_a_rooms_device_tree_whose_root_dispatches_the_recordings_packets_to_its_devices()
        {
            // Registers the FingerLink plugin with the factory, so room entries carrying its ID
            // can become devices.
            DeviceFactory.InjectPossibleDevice(new LorvitorFingerLinkDevicePlugin());
            var room = new Room { Name = "Room 1" };
            var info = new DeviceInformation { Id = DeviceIds.LorvitorFingerLinkID, Properties = new PropertyBag() };
            info.Properties["SerialNumber"] = "FL-9";
            room.Devices.Add(new RoomDevice(info));
            // A room entry whose ID matches no plugin; the Single check below shows that it yields
            // no online device.
            room.Devices.Add(new RoomDevice(new DeviceInformation { Id = "no-such-plugin" }));

            var root = DeviceFactory.GetRootDevices(room);
            var device = (LorvitorFingerLinkDevice)Assert.Single(root.GetAllOnlineDevices());
            // The SerialNumber property becomes the device's Serial.
            Assert.Equal("FL-9", device.Serial);

            var recording = RecordingCreator.Create(NewFolder("root"), new LorvitorFileFormat(), new RecordingTemplate(), null);
            root.Start(new RecordingWriter(recording));
            try
            {
                // Starting the root puts it in Recording and its device in Started.
                Assert.Equal(OnlineStatus.Recording, root.Status);
                Assert.Equal(OnlineStatus.Started, device.Status);
                var start = new DateTime(2024, 3, 1, 22, 0, 0);
                // Packets carry the device's ID so the root can route them. As in the FingerLink
                // test, the frame before the stamp is dropped and the 256 frame gives one sample,
                // 94.
                root.Parse(SpO2Frame(0, 0, 99, 70, device.ID));
                root.Parse(new SerializedPackage(device.ID, PackageTypes.PulseSpO2DataPackageDataFormat, start));
                root.Parse(SpO2Frame(256, 0, 94, 58, device.ID));
                Assert.Equal(new double[] { 94 }, recording.Signals[SignalTypes.Saturation].Sessions.Items.Single().ReadSamples(0, 1, ReadOptions.None));
            }
            finally
            {
                root.Stop();
            }
            // Stopping returns the root to Offline.
            Assert.Equal(OnlineStatus.Offline, root.Status);
        }
    
        [Fact]
        public void The_device_listener_finds_an_A1_that_the_portable_device_setting_presents_with_its_files()
        {
            // Builds a device folder for the listener: a subfolder named Lorvitor#A1-0042 holding
            // DEV_INFO.INI and a Data folder with a four-byte signal file, next to a folder named
            // not-a-device.
            var devices = NewFolder("portable");
            var a1 = Directory.CreateDirectory(Path.Combine(devices, "Lorvitor#A1-0042")).FullName;
            // The serial is read from SerialNumber under [DeviceInfo] and the firmware version
            // from Firmware under [DigitalBoard].
            File.WriteAllText(Path.Combine(a1, "DEV_INFO.INI"), "[DeviceInfo]\r\nSerialNumber=A1-0042\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
            Directory.CreateDirectory(Path.Combine(a1, "Data"));
            File.WriteAllBytes(Path.Combine(a1, "Data", "WOZ.INI.SIGNAL.DAT"), new byte[] { 1, 2, 3, 4 });
            Directory.CreateDirectory(Path.Combine(devices, "not-a-device"));
            var listener = new QuadeZo.LorvitorDevicePlugins.LorvitorDeviceListenerPlugin().CreateListener(null);
            DeviceInformation found = null;
            listener.DeviceAdded += (s, e) => found = e.Device;
            // The listener looks for device folders at the path in this environment variable. It
            // is cleared in finally so later tests don't inherit it.
            Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, devices);
            try
            {
                ((QuadeZo.QuadeZo.LorvitorDeviceListener)listener).Scan();
            }
            finally
            {
                Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, null);
            }
            // The last device the listener reported must be an A1PortableDeviceInformation.
            var info = Assert.IsType<QuadeZo.QuadeZo.A1.A1PortableDeviceInformation>(found);
            Assert.Equal("A1-0042", info.Serial);
            Assert.Equal("2.1", info.FirmwareVersion);
            // Names from the device folder and its Data subfolder come back as one flat list,
            // sorted here for a stable comparison.
            Assert.Equal(new[] { "DEV_INFO.INI", "WOZ.INI.SIGNAL.DAT" }, info.FilesOnDevice.OrderBy(n => n));
            Assert.Equal(DownloadStatus.Downloaded, info.DownloadStatus);
            // The length is the four bytes written above.
            Assert.Equal(4, info.GetFileStreamLength("WOZ.INI.SIGNAL.DAT"));
        }
    
        /// <summary>
        /// The peer answers only the first three polls: replies starts at 3, and Decrement gives 2,
        /// 1 and 0, then -1 on the fourth poll, when replies stop. The replies make the device
        /// Connected. After they stop, the pump, with DataTimeout set to 700 ms, must raise
        /// ConnectionLost. Every datagram the peer received must carry the POLL text given in
        /// UDPSettings.
        /// </summary>
        [Fact]
        public void The_UDP_polling_pump_polls_a_loopback_peer_hands_its_replies_on_and_reports_a_lost_connection_when_they_stop()
        {
            var peer = new System.Net.Sockets.UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0));
            var replies = 3;
            var polls = new System.Collections.Concurrent.ConcurrentQueue<string>();
            var peerTask = System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        var from = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
                        // Receive blocks until a poll arrives and fills from with the sender's
                        // address, so the reply goes back to the pump.
                        polls.Enqueue(System.Text.Encoding.ASCII.GetString(peer.Receive(ref from)));
                        if (System.Threading.Interlocked.Decrement(ref replies) >= 0)
                            peer.Send(new byte[] { 7, 7 }, 2, from);
                    }
                }
                // closed
                catch (Exception) { }
            });
            var info = new DeviceInformation { Properties = new PropertyBag() };
            info.Properties["SerialNumber"] = "FL-U";
            var device = (LorvitorFingerLinkDevice)new LorvitorFingerLinkDevicePlugin().CreateDevice(info);
            var connected = new System.Threading.ManualResetEventSlim();
            device.StatusChanged += (s, e) => { if (e.Status == OnlineStatus.Connected) connected.Set(); };
            var port = ((System.Net.IPEndPoint)peer.Client.LocalEndPoint).Port;
            var pump = new UDPDataPollingPump(device.ID, new UDPSettings("127.0.0.1", port, TimeSpan.FromMilliseconds(100), "POLL"))
            {
                DataTimeout = TimeSpan.FromMilliseconds(700)
            };
            var lost = new System.Threading.ManualResetEventSlim();
            pump.ConnectionLost += (s, e) => lost.Set();
            var dispatcher = new Dispatcher(new RecordingWriter(RecordingCreator.Create(NewFolder("udp"), new LorvitorFileFormat(), new RecordingTemplate(), null)));
            try
            {
                dispatcher.AddDevice(pump, device);
                dispatcher.Start();
                Assert.True(connected.Wait(TimeSpan.FromSeconds(10)));
                Assert.True(lost.Wait(TimeSpan.FromSeconds(10)));
                Assert.All(polls, p => Assert.Equal("POLL", p));
            }
            finally
            {
                dispatcher.Stop();
                // Closing the peer makes its blocked Receive throw, which ends the peer task
                // through the empty catch.
                peer.Close();
            }
        }
    }
}
