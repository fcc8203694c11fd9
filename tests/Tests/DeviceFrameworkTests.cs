using System;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.FingerLinkDevice;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // Issue 21: the recording devices' plugins, each driver run through a stand-in of its transport with made packets.
    [Collection("PluginLoader")]
    public class DeviceFrameworkTests
    {
        static string NewFolder(string name)
        {
            var dir = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void The_programs_loader_lists_the_device_plugins()
        {
            var plugins = Path.Combine(NewFolder("devplugins"), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var t in new[] { typeof(LorvitorFingerLinkDevicePlugin) })
            {
                var dll = new Uri(t.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins(PluginType.Device, plugins).Select(p => p.GetType().Name).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "LorvitorFingerLinkDevicePlugin" }, found);
        }

        // The FingerLink's SpO2/pulse frame: [counter hi][counter lo][time hi][time lo][status][-][spo2][pulse]
        static SerializedPackage SpO2Frame(ushort counter, byte status, byte spo2, byte pulse) =>
            new SerializedPackage(1, PackageTypes.PulseSpO2DataPackageDataFormat, new byte[] { (byte)(counter >> 8), (byte)counter, 0, 0, status, 0, spo2, pulse });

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
            recording.Scorings.DeviceEvents.MarkerAdded += (s, e) => marker = e.Marker;

            var start = new DateTime(2024, 3, 1, 22, 0, 0);
            device.Parse(SpO2Frame(0, 0, 99, 70));                      // before the first time stamp: no channel yet
            device.Parse(new SerializedPackage(1, PackageTypes.PulseSpO2DataPackageDataFormat, start));
            device.Parse(SpO2Frame(256, 0, 97, 60));
            device.Parse(SpO2Frame(512, 0, 96, 61));
            device.Parse(SpO2Frame(768, 2, 95, 62));                    // sensor off
            Assert.Equal(OnlineStatus.Connected, device.Status);

            var spo2 = recording.Signals[SignalTypes.Saturation];
            var session = spo2.Sessions.Items.Single();
            Assert.Equal(start.AddSeconds(1), session.StartTime);
            Assert.Equal(new double[] { 97, 96, 95 }, session.ReadSamples(0, 3, ReadOptions.None));
            Assert.Equal(new double[] { 60, 61, 62 }, recording.Signals[SignalTypes.Pulse].Sessions.Items.Single().ReadSamples(0, 3, ReadOptions.None));
            Assert.Equal(start.AddSeconds(3), marker.Period.From);
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();
        }
    }
}
