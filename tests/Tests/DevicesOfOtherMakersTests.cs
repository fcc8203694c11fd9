/*
 * Drives device classes of other makers (SenTec serial, ResMed serial, ResMed S10, ResMed TxLink
 * 2) with bytes or JSON built in the test. Each test writes through a RecordingWriter into a fresh
 * recording in its own temp folder. The writer is disposed before the signal sessions and
 * device-event markers are read back. The plugin tests copy the needed assemblies into a temp
 * Plugins folder. They clear PluginLoader's private static cache through reflection before and
 * after loading, so each load reads that folder. The SenTec test switches DeviceClock to its mock
 * clock and restores the previous setting in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // SenTec, the playback device and ResMed (the S10 too): devices of other makers. No device is here:
    // each test hands the driver the bytes its link would deliver and reads back what the RecordingWriter wrote.
    // PluginLoader's cache and the device clock are process-wide
    [Collection("PluginLoader")]
    public class DevicesOfOtherMakersTests
    {
        static readonly DateTime T0 = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// An empty recording in a unique temp folder, plus the writer the device classes are
        /// handed through SetWriter.
        /// </summary>
        static (IRecording recording, RecordingWriter writer) NewRecording()
        {
            var dir = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"));
            var recording = RecordingCreator.CreateEmpty(dir, new LorvitorFileFormat(), new RecordingInfo(new RecordingStorage(dir, "Data")), null);
            return (recording, new RecordingWriter(recording));
        }

        static double[] Samples(IRecording recording, SignalType type)
        {
            // Takes the one signal whose type compares equal to the requested type, and the first
            // of its sessions.
            var session = recording.Signals.Single(s => s.Info.Type.CompareTo(type) == 0).Sessions.Items.First();
            // Values are rounded to two decimals, so results of scaling compare equal to literals
            // such as 37.5 or -0.6.
            var samples = session.ReadSamples(0, (int)session.NumberOfSamples, ReadOptions.None).Select(v => Math.Round(v, 2)).ToArray();
            // Keeps the first value and each value that differs from the one before it. For
            // example, 97, 97, 96, 96, 95 becomes 97, 96, 95. Assertions therefore list the
            // distinct steps, not the sample counts.
            return samples.Where((v, i) => i == 0 || v != samples[i - 1]).ToArray();
        }

        // a plugin folder holding the assemblies of the given types
        static string Plugins(params Type[] types)
        {
            // A unique folder ending in Plugins, so no test sees assemblies another test copied.
            string plugins = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            // CodeBase is a URI, and LocalPath turns it into the file path of the assembly to
            // copy. An existing copy is overwritten.
            foreach (var dll in types.Select(t => new Uri(t.Assembly.CodeBase).LocalPath))
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)), true);
            return plugins;
        }

        [Fact]
        public void PluginLoader_lists_the_SenTec_listener_and_ResMed_serial_adapter_TxLink_and_TxLink2_plugins()
        {
            string plugins = Plugins(typeof(BraneRix.Devices.SentecDevices.SentecSerialDevice), typeof(BraneRix.Devices.ResMedDevices.ResMedVirtualDevicePlugin));
            // The loader keeps loaded plugins in the private static field _plugins. Setting it to
            // null makes the next LoadPlugins read the given folder.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            try
            {
                var found = PluginLoader.LoadPlugins(PluginType.DeviceListener, plugins).Select(p => p.ID).ToList();
                Assert.Contains("SentecOnline", found);
                Assert.Contains("TelmeTec.ResMedTxLinkListener", found);
                // The second query, for PluginType.Device, also starts from an empty cache.
                cache.SetValue(null, null);
                var devices = PluginLoader.LoadPlugins(PluginType.Device, plugins).Select(p => p.ID).ToList();
                Assert.Contains("TelmeTec.ResMedSerialAdapter", devices);
                Assert.Contains("TelmeTec.ResMedTxLink2", devices);
                Assert.Contains("TelmeTec.ResMedTxLink", devices);
            }
            finally { cache.SetValue(null, null); }
        }

        // a TxLink 2 found on the network, decorated as the device list does with what its plugins give: its name and image
        [Fact]
        public void A_found_TxLink2_is_decorated_with_its_UI_plugins_name_and_image()
        {
            string plugins = Plugins(typeof(BraneRix.Devices.ResMedDevices.ResMedTxLink2Device), typeof(BraneRix.Devices.ResMedDevicesUI.ResMedTxLink2DeviceUIPlugin));
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            try
            {
                // The cast selects the overload that takes an event handler. With null, nothing is
                // notified as plugins load.
                PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
                // A network device whose Serial is its IP address.
                var device = new DeviceInformation { Id = "TelmeTec.ResMedTxLink2", Serial = "10.0.0.2" };
                // Fills in the device's name, type name and image from the loaded UI plugin for
                // the device's Id.
                Lorvitor.ApplicationModel.DeviceDecorator.AddImageAndLabelsToDevice(device);
                Assert.Equal(new[] { "ResMed TxLink 2", "ResMed TxLink 2" }, new[] { device.Name, device.TypeName });
                // The first four bytes of a PNG file signature, so the image is a PNG.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, device.Image.Take(4));
            }
            finally { cache.SetValue(null, null); }
        }

        // a TxLink 2 announced on the network whose certificate query is refused: nothing answers at its address
        [Fact]
        public void A_TxLink2_announced_that_does_not_answer_the_certificate_query_is_added_with_its_certificate_missing()
        {
            var listener = new BraneRix.Devices.ResMedDevices.ResMedTxLink2DeviceListener();
            DeviceInformation found = null;
            listener.DeviceAdded += (s, e) => found = e.Device;
            var description = WorkspaceTests.Answers.Of<IUPnPDescription>(m => m.Name == "get_DeviceManufacturer" ? "ResMed" : m.Name == "get_DeviceModelName" ? "TxLink 2" : null);
            // The loopback address, where no device answers the certificate query. The last
            // argument is null.
            listener.OnUPnPDeviceFound(System.Net.IPAddress.Loopback, description, null);
            // The device is still added. Its serial is the address text and its certificate status
            // is RequiredMissing.
            Assert.Equal(("127.0.0.1", CertificateStatus.RequiredMissing), (found?.Serial, found?.CertificateStatus));
        }

        [Fact]
        public void SenTec_serial_lines_are_written_as_PCO2_SpO2_and_pulse_with_status_markers()
        {
            var (recording, writer) = NewRecording();
            var device = new BraneRix.Devices.SentecDevices.SentecSerialDevice();
            device.SetWriter(writer);
            var markers = new List<Marker>();
            recording.Scorings.DeviceEvents.MarkerAdded += (s, e) => markers.Add(e.Marker);
            // The previous mock setting is kept so that finally can restore it for later tests.
            bool mock = DeviceClock.UseMockClock;
            DeviceClock.UseMockClock = true;
            try
            {
                // Sets the mock clock to T0 plus second and passes the text as ASCII with that
                // time, so each line is stamped with a known time.
                void Send(int second, string text)
                {
                    DeviceClock.MockClock = T0.AddSeconds(second);
                    device.Parse(new SerializedPackage(0, Encoding.ASCII.GetBytes(text), DeviceClock.Now));
                }
                // The monitor and sensor header lines. They include the barometric pressure of 760
                // mmHg that appears in the first marker.
                Send(0, "#Monitor1234\tMPB-SW:V08.1\tSMB-SW:V08.2\tMP:1\tBP:[mmHg]760\r\n#SensorV-Sign\tSN:5678\tSW:1.2\tT[C] 42.0\t-\r\n");
                // split line
                Send(0, "#DataTime[hh:mm:ss]\t#Status\tPCO2[mmHg]\tSpO2[%]\tPR[bpm]\r\n22:00:00\tOK\t5.0\t97\t6");
                // Completes the row cut off in the line before: "6" and "1" join into a pulse of
                // 61.
                Send(0, "1\r\n");
                // The + and - after the values do not stop them being read as 5.2 and 96.
                Send(1, "22:00:01\tOK\t5.2+\t96-\t62\r\n");
                // the streaming flag: values dropped
                Send(2, "22:00:02\tSTR\t9.9\t10\t10\r\n");
                Send(3, "22:00:03\tOK\t5.2\t95\t63\r\n");
            }
            finally { DeviceClock.UseMockClock = mock; }
            // Disposing the writer ends the sessions before they are read back.
            writer.Dispose();

            // mmHg columns scaled by 7.5
            Assert.Equal(new[] { 37.5, 39.0 }, Samples(recording, SignalTypes.TcCO2));
            Assert.Equal(new[] { 97.0, 96, 95 }, Samples(recording, SignalTypes.Saturation_CO2));
            Assert.Equal(new[] { 61.0, 62, 63 }, Samples(recording, SignalTypes.Pulse_CO2));
            // The signal of type CO2_Power may exist but holds no session.
            Assert.Empty(recording.Signals.Where(s => s.Info.Type.CompareTo(SignalTypes.CO2_Power) == 0).SelectMany(s => s.Sessions.Items));
            // the settings marker once, then the status: whole at first, then the flags that changed (twice)
            Assert.Equal("760 mmHg", markers[0].Properties[BraneRix.Devices.SentecDevices.SentecConstants.K_BAROMETRIC_PRESSURE].Value);
            // The STR row still adds a status marker even though its values are dropped.
            Assert.Equal(new[] { "OK", "STR", "OK" }, markers.Skip(1).Select(m => m.Properties["#Status"].Value));
        }

        /// <summary>A ResMed serial packet: "UJ", two characters, its descriptor, the fields, the CRC in four hex digits.</summary>
        static string ResMedPacket(char descriptor, string fields)
        {
            // The two characters after UJ are always "00" here.
            string body = "UJ00" + descriptor + fields;
            // Four placeholder characters are appended and then excluded from the CRC range, so
            // the CRC covers exactly the body, and its four uppercase hex digits take their place.
            var bytes = Encoding.ASCII.GetBytes(body + "0000");
            return body + BraneRix.Devices.ResMedDevices.ResMedUtilities.Crc(bytes, 0, bytes.Length - 4).ToString("X4");
        }

        [Fact]
        public void ResMed_serial_packets_are_written_as_flow_breath_values_and_apnea_events()
        {
            var (recording, writer) = NewRecording();
            var device = new BraneRix.Devices.ResMedDevices.ResMedSerialDevice();
            device.SetWriter(writer);
            var markers = new List<Marker>();
            recording.Scorings.DeviceEvents.MarkerAdded += (s, e) => markers.Add(e.Marker);
            // a second of 25 fast packets (flow -0.6, then 0, 0.6, ...; leak 25 = 30 l/min; mask pressure 50 = 10 cmH2O),
            // then a breath packet and an open apnea of 10 s; a packet with a wrong CRC before them is dropped
            var second = string.Concat(Enumerable.Range(0, 25).Select(i => ResMedPacket('A', (i == 0 ? "FFF" : (i - 1).ToString("X3")) + "193200")))
                + "UJ00A06419320012AB"
                + ResMedPacket('B', "000000FA19143228" + "2D3C") + ResMedPacket('C', "000000" + "2" + "0064323C");
            // The text is cut at character 100, so a packet crosses two Parse calls. The first
            // part is stamped T0 + 0.2 s and the rest T0 + 1 s.
            device.Parse(new SerializedPackage(0, Encoding.ASCII.GetBytes(second.Substring(0, 100)), T0.AddSeconds(0.2)));
            device.Parse(new SerializedPackage(0, Encoding.ASCII.GetBytes(second.Substring(100)), T0.AddSeconds(1)));
            writer.Dispose();

            var flow = Samples(recording, SignalTypes.FG_PatientFlow);
            Assert.Equal(new[] { -0.6, 0, 0.6, 1.2, 1.8 }, flow.Take(5));
            // the packet with the wrong CRC
            Assert.DoesNotContain(60.0, flow);
            Assert.Equal(new[] { 30.0 }, Samples(recording, SignalTypes.FG_FilteredLeak));
            Assert.Equal(new[] { 10.0 }, Samples(recording, SignalTypes.FG_MaskPressure));
            Assert.Equal(new[] { 0.5 }, Samples(recording, SignalTypes.FG_Flattening));
            Assert.Equal(new[] { 2.0 }, Samples(recording, SignalTypes.FG_Snore));
            Assert.Equal(new[] { 12.0 }, Samples(recording, SignalTypes.FG_SetPressure));
            // Only the C packet adds a marker. The packet with the bad CRC and the breath packet
            // add none.
            var apnea = Assert.Single(markers);
            Assert.Equal(FullTypes.Flowgenerator.ApneaOpen.ToString(), apnea.Key.Type.ToString());
            Assert.Equal(TimeSpan.FromSeconds(10), apnea.Period.Duration);
            // The apnea marker also carries the set pressure of 12 that the breath values show.
            Assert.Equal("12", apnea.Properties["SetPressure"].Value);
        }

        [Fact]
        public void S10_serial_frames_are_written_as_flow_breath_values_and_apnea_events()
        {
            var (recording, writer) = NewRecording();
            var device = new BraneRix.Devices.ResMedDevices.S10.ResmedS10Device();
            device.SetWriter(writer);
            var markers = new List<Marker>();
            recording.Scorings.DeviceEvents.MarkerAdded += (s, e) => markers.Add(e.Marker);
            // SerialParser.Frame builds the framed bytes for a descriptor and text, read back here
            // as an ASCII string.
            string Frame(char descriptor, string text) => Encoding.ASCII.GetString(BraneRix.Devices.ResMedDevices.S10.SerialParser.Frame(descriptor, text));
            // a second of 25 PMD samples (mask pressure 500 = 10 cmH2O, flow -0.6, then 0, 0.6, ...; leak 300 = 30 l/min),
            // a damaged one (flow 60, its CRC broken), the minute ventilation and rate answers and an open apnea of 10 s
            var second = string.Concat(Enumerable.Range(0, 25).Select(i => Frame('L', "PMD" + i.ToString("X2") + "01F4" + ((short)((i - 1) * 6)).ToString("X4") + "012C")))
                + Frame('L', "PMD1901F40258012C").Substring(0, 20) + "0000"
                + Frame('R', "S #MVT 0050") + Frame('R', "S #RRR 0050") + Frame('L', "APN0102000A");
            // As in the ResMed serial test, the text is cut at character 100 and delivered in two
            // stamped parts.
            device.Parse(new SerializedPackage(0, Encoding.ASCII.GetBytes(second.Substring(0, 100)), T0.AddSeconds(0.2)));
            device.Parse(new SerializedPackage(0, Encoding.ASCII.GetBytes(second.Substring(100)), T0.AddSeconds(1)));
            writer.Dispose();

            var flow = Samples(recording, SignalTypes.FG_PatientFlow);
            Assert.Equal(new[] { -0.6, 0, 0.6, 1.2, 1.8 }, flow.Take(5));
            // the damaged frame
            Assert.DoesNotContain(60.0, flow);
            Assert.Equal(new[] { 30.0 }, Samples(recording, SignalTypes.FG_FilteredLeak));
            Assert.Equal(new[] { 10.0 }, Samples(recording, SignalTypes.FG_MaskPressure));
            Assert.Equal(new[] { 10.0 }, Samples(recording, SignalTypes.FG_MinuteVentilation));
            Assert.Equal(new[] { 16.0 }, Samples(recording, SignalTypes.FG_RespiratoryRate));
            var apnea = Assert.Single(markers);
            Assert.Equal(FullTypes.Flowgenerator.ApneaOpen.ToString(), apnea.Key.Type.ToString());
            Assert.Equal(TimeSpan.FromSeconds(10), apnea.Period.Duration);
        }

        [Fact]
        public void TxLink2_signal_data_is_written_in_litres_per_minute_once_its_timing_is_steady()
        {
            var (recording, writer) = NewRecording();
            var device = new BraneRix.Devices.ResMedDevices.ResMedTxLink2Device();
            device.SetWriter(writer);
            // Each call wraps the JSON as a package with its format name and the PC time it
            // arrived.
            void Send(string format, string json, DateTime pcTime) => device.Parse(new JsonSerializedPackage(0, Encoding.UTF8.GetBytes(json), format, pcTime));
            // Channel info naming PatientFlow in litres per second, with a range of -2 to 2.
            Send("ChannelInfo", "{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"RealTimeDataConfiguration\":{\"PatientFlow\":{\"max\":2,\"min\":-2,\"unit\":\"litrespersecond\"}}}}", T0);
            // the TxLink 2 streams 5 flow samples (40 ms apart) every 200 ms; the first 49 packages only time the stream
            for (int k = 0; k < 55; k++)
            {
                // Packages start 200 ms apart, exactly 5 samples × 40 ms, so the stream's timing
                // stays steady.
                var start = T0.AddMilliseconds(200 * k);
                Send("SignalData", "{\"jsonrpc\":\"2.0\",\"method\":\"signals\",\"params\":{\"intervalMs\":40,\"startTime\":\"" + start.ToString("yyyy-MM-dd'T'HH:mm:ss.fff")
                    + "\",\"streamId\":1,\"data\":[{\"PatientFlow\":[0.1,0.2,0.3,0.4,0.5]}]}}", start);
            }
            writer.Dispose();

            // After the timing phase the device reports Online.
            Assert.Equal(OnlineStatus.Online, device.Status);
            // The flow is written as FG_PatientFlow2, with exactly one session.
            var session = recording.Signals.Single(s => s.Info.Type.CompareTo(SignalTypes.FG_PatientFlow2) == 0).Sessions.Items.Single();
            var flow = session.ReadSamples(0, (int)session.NumberOfSamples, ReadOptions.None).Select(v => Math.Round(v, 1)).ToArray();
            // packages 50 to 55
            Assert.Equal(30, flow.Length);
            // L/s converted to L/min
            Assert.Equal(new[] { 6.0, 12, 18, 24, 30 }, flow.Take(5));
        }

        [Fact]
        public void TxLink2_signal_data_is_written_past_a_signal_that_has_no_channel_info()
        {
            var (recording, writer) = NewRecording();
            var device = new BraneRix.Devices.ResMedDevices.ResMedTxLink2Device();
            device.SetWriter(writer);
            void Send(string format, string json, DateTime pcTime) => device.Parse(new JsonSerializedPackage(0, Encoding.UTF8.GetBytes(json), format, pcTime));
            Send("ChannelInfo", "{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"RealTimeDataConfiguration\":{\"PatientFlow\":{\"max\":2,\"min\":-2,\"unit\":\"litrespersecond\"}}}}", T0);
            // each package lists a signal the channel info did not name before the flow
            for (int k = 0; k < 55; k++)
            {
                var start = T0.AddMilliseconds(200 * k);
                // Unnamed comes before PatientFlow in every package and has no channel info.
                Send("SignalData", "{\"jsonrpc\":\"2.0\",\"method\":\"signals\",\"params\":{\"intervalMs\":40,\"startTime\":\"" + start.ToString("yyyy-MM-dd'T'HH:mm:ss.fff")
                    + "\",\"streamId\":1,\"data\":[{\"Unnamed\":[1,1,1,1,1]},{\"PatientFlow\":[0.1,0.2,0.3,0.4,0.5]}]}}", start);
            }
            writer.Dispose();

            var session = recording.Signals.Single(s => s.Info.Type.CompareTo(SignalTypes.FG_PatientFlow2) == 0).Sessions.Items.Single();
            // 30 samples, as when no unnamed signal is sent, so the unknown signal does not stop
            // the flow after it from being written.
            Assert.Equal(30, session.NumberOfSamples);
        }
    }
}
