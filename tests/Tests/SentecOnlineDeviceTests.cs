/*
 * Loads the device plugin the way the program does, from a fresh Plugins folder, and checks that a
 * serial entry gives the serial device while a network entry gives an online device. The online
 * device is used only through the model's interfaces. SetWriter sends the begin-transmission
 * command through SendToDevice, and the test answers each command by parsing a reply line, which
 * moves the device to Started. Fragments parsed after that reach the recording through the shared
 * RecordingWriter, as samples per signal and as markers in the device-event scoring. The writer is
 * disposed before Samples reads them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BraneRix.DataEngine;
using BraneRix.Devices.SentecDevices;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The SenTec SDM device plugins: the program's loader lists them; for a network entry the plugin makes the
    // online device, which asks the monitor to transmit and writes its "name=value|quality" fragments through the writer.
    [Collection("PluginLoader")]
    public class SentecOnlineDeviceTests
    {
        static readonly DateTime T0 = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// Reads every sample of the first session of the one signal of this type, rounds each to
        /// two decimals and keeps a value only where it differs from the one before it, so one
        /// value per second remains whatever the sampling rate: 40.5, 40.5, 41, 41, 42 gives 40.5,
        /// 41, 42.
        /// </summary>
        static double[] Samples(IRecording recording, SignalType type)
        {
            // Single throws when no signal, or more than one, has the type.
            var session = recording.Signals.Single(s => s.Info.Type.CompareTo(type) == 0).Sessions.Items.First();
            var samples = session.ReadSamples(0, (int)session.NumberOfSamples, ReadOptions.None).Select(v => Math.Round(v, 2)).ToArray();
            // Each value is compared with its neighbour in the rounded array, not with the last
            // value kept.
            return samples.Where((v, i) => i == 0 || v != samples[i - 1]).ToArray();
        }

        [Fact]
        public void The_loaders_SenTec_plugin_makes_an_online_device_that_writes_the_monitors_values_and_events()
        {
            // A new folder each run, holding only this assembly, so the loader finds nothing else.
            string plugins = Path.Combine(Path.GetTempPath(), "sentec-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(SentecOnlineDevice).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            // The loader keeps what it found in a static field; clearing it before loading forces
            // a scan of this folder, and clearing it again in finally leaves no list behind for
            // the other tests of the PluginLoader collection.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            IDevicePlugin plugin;
            try { plugin = (IDevicePlugin)PluginLoader.LoadPlugins(PluginType.Device, plugins).Single(p => p.ID == "TelmeTec.SenTecSDM"); }
            finally { cache.SetValue(null, null); }
            Assert.Equal(nameof(SentecSerialDevice), plugin.CreateDevice(new DeviceInformation { ConnectionType = ConnectionType.Serial, Properties = new PropertyBag() }).GetType().Name);
            // Every call makes a new online device for a network entry.
            IOnlineDevice Online() => (IOnlineDevice) plugin.CreateDevice(new DeviceInformation { ConnectionType = ConnectionType.Lan, Name = "SDM", Properties = new PropertyBag() });

            var dir = Path.Combine(Path.GetTempPath(), "sentec-" + Guid.NewGuid().ToString("N"));
            var recording = RecordingCreator.CreateEmpty(dir, new LorvitorFileFormat(), new RecordingInfo(new RecordingStorage(dir, "Data")), null);
            var writer = new RecordingWriter(recording);

            // no monitor answers: not online (loaded from Plugins/, so its own types: used through the model's interfaces)
            var silent = Online();
            silent.SetWriter(writer);
            Assert.Equal(OnlineStatus.Error, silent.Status);

            var device = Online();
            // Wraps a reply line as a package stamped the given number of seconds after T0.
            void Send(int second, string text) => device.Parse(new SerializedPackage(0, Encoding.ASCII.GetBytes(text), T0.AddSeconds(second)));
            var sent = new List<string>();
            ((IOnlineMessagingDevice)device).SendToDevice += (s, e) => { sent.Add(Encoding.ASCII.GetString(e.Data)); Send(0, "SENSOR=20120101|ONLINEOFF\r\n"); };
            device.SetWriter(writer);
            // Exactly one command was sent.
            Assert.Equal(new[] { SentecCommands.BeginTransmission }, sent);
            Assert.Equal(OnlineStatus.Started, device.Status);

            var markers = new List<Marker>();
            // Subscribed before the first fragment so that the marker it produces is caught.
            recording.Scorings.DeviceEvents.MarkerAdded += (s, e) => markers.Add(e.Marker);
            Send(0, "APPSTATUS=READY;PCO2=40.5|Good;SpO2=97|Good\r\n");
            Send(1, "PCO2=41|Questionable;SpO2=96|Good;PR=60|Good\r\n");
            Send(2, "PCO2=42|Good;SpO2=95|Invalid\r\n");
            // invalid after invalid: dropped
            Send(3, "SpO2=20|Invalid\r\n");
            // Disposed before the recording is read back.
            writer.Dispose();

            Assert.Equal(new[] { 40.5, 41, 42 }, Samples(recording, SignalTypes.TcCO2));
            Assert.Equal(new[] { 97.0, 96, 95 }, Samples(recording, SignalTypes.Saturation_CO2));
            // The first marker carries the APPSTATUS value as its notification level.
            Assert.Equal("READY", markers[0].Properties[SentecConstants.MetadataKeys.NotificationLevel].Value);
            // the questionable PCO2 second
            Assert.Equal((T0.AddSeconds(1), T0.AddSeconds(2)), (markers[1].Period.From, markers[1].Period.To));
        }
    }
}
