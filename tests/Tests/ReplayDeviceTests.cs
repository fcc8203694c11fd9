/*
 * Checks the replay device. WrittenRecording writes one second of a thorax channel with
 * RecordingWriter, closes it and scans it. The device, given that scan under "SourceRecording",
 * replays it into a second empty recording while the test waits for Offline or Error. PickOnPage
 * drives the locate-recording wizard page over interface fakes and returns the DeviceUIContext it
 * fills. A test without a source expects Error, and the last test copies the plugin assemblies
 * into a temporary Plugins folder and clears PluginLoader's static cache to list the device and
 * its UI.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraneRix.Devices.ReplayDeviceUI;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.DataManagementFW;
using System.IO;
using System.Linq;
using System.Threading;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.ReplayDevice;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The playback device: a recording written by the RecordingWriter is replayed by the device into a new one;
    // the start-recording page picks it from the library for the device.
    // PluginLoader's cache and the device clock are process-wide
    [Collection("PluginLoader")]
    public class ReplayDeviceTests
    {
        /// <summary>
        /// The start time of the written session and the recording date of the library entry.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// Creates an empty recording with "Data" storage in a unique temporary folder, plus a
        /// writer bound to it. The caller must dispose the writer.
        /// </summary>
        static (IRecording recording, RecordingWriter writer, string dir) NewRecording()
        {
            var dir = Path.Combine(Path.GetTempPath(), "replay-" + Guid.NewGuid().ToString("N"));
            var recording = RecordingCreator.CreateEmpty(dir, new LorvitorFileFormat(), new RecordingInfo(new RecordingStorage(dir, "Data")), null);
            return (recording, new RecordingWriter(recording), dir);
        }

        /// <summary>
        /// Concatenates every session's samples in session order; Single throws unless the
        /// recording has exactly one signal.
        /// </summary>
        static double[] Samples(IRecording recording) =>
            recording.Signals.Single().Sessions.Items.SelectMany(s => s.ReadSamples(0, s.NumberOfSamples, ReadOptions.None)).ToArray();

        /// <summary>
        /// With a null source the property is left unset, which the no-source test relies on.
        /// </summary>
        static IOnlineDevice NewDevice(object source)
        {
            var device = new ReplayDevicePlugin().CreateDevice();
            if (source != null)
                // as the start-recording page stores the chosen recording
                ((DeviceBase)device).Properties["SourceRecording"] = source;
            return (IOnlineDevice)device;
        }

        /// <summary>A second of a thorax signal written by the program's writer, closed, and its scan result.</summary>
        static (IScanResult scan, double[] written) WrittenRecording()
        {
            var (source, sourceWriter, dir) = NewRecording();
            // At 50 Hz with Int16 format and scale 1, the integer values 0 to 16 are stored
            // exactly, so exact equality can be asserted after replay.
            var template = new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 50, Format = DataFormat.Int16, Scale = 1, HASH = "replay-src" };
            int channel = sourceWriter.WriteChannelInfo(template, true);
            sourceWriter.CreateNewSession(channel, T0);
            // one second
            var written = Enumerable.Range(0, 50).Select(i => (double)(i % 17)).ToArray();
            sourceWriter.WriteChannelData(channel, written);
            // The writer is disposed before the recording is closed, so the files are complete
            // before they are scanned.
            sourceWriter.Dispose();
            source.Close();
            var scan = new LorvitorScanResult();
            // The scan is built from every .bin file under the folder, including subfolders.
            scan.Init(Directory.GetFiles(dir, "*.bin", SearchOption.AllDirectories), new RecordingStorage(dir, "Data"));
            return (scan, written);
        }

        [Fact]
        public void Replays_the_samples_of_a_written_recording_into_a_new_recording()
        {
            var (scan, written) = WrittenRecording();

            var (target, writer, _) = NewRecording();
            var device = NewDevice(scan);
            var stopped = new ManualResetEventSlim();
            // Subscribed before Start so a fast replay cannot finish unseen; both Offline and
            // Error end the wait.
            device.StatusChanged += (s, e) => { if (e.Status == OnlineStatus.Offline || e.Status == OnlineStatus.Error) stopped.Set(); };
            device.SetWriter(writer);
            device.Initialize();
            Assert.False(device.RequiresInitialization);
            device.Start();
            Assert.True(stopped.Wait(TimeSpan.FromSeconds(20)));
            // The writer is disposed before the target is read, so the replayed samples are on
            // disk.
            writer.Dispose();

            Assert.Equal(OnlineStatus.Offline, device.Status);
            var replayed = Samples(target);
            // Up to five trailing samples may be missing after replay, but those present must
            // equal the written prefix. For example, 48 replayed samples must match the first 48
            // written ones.
            Assert.InRange(replayed.Length, 45, 50);
            Assert.Equal(written.Take(replayed.Length), replayed);
            Assert.Equal(SignalTypes.ThoraxBeltAC.FullType, target.Signals.Single().Info.Type.FullType);
        }

        /// <summary>The start-recording page with the entry picked in its library and applied; the scan of its path answers scans.</summary>
        static DeviceUIContext PickOnPage(RecordingEntry entry, params IScanResult[] scans)
        {
            // The indexer's filter query returns a task holding just this entry, and its library
            // manager exposes an all-studies group.
            var indexer = Answering<IRecordingIndexer>.Make(new Dictionary<string, object>
            {
                ["FindByFilter"] = Task.FromResult<IEnumerable<RecordingEntry>>(new[] { entry }),
                ["get_LibraryManager"] = Answering<ILibraryManager>.Make(new Dictionary<string, object> { ["get_MainGroup"] = new AllStudiesLibrarySet() }),
            });
            var application = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_RecordingIndexer"] = indexer, ["Scan"] = scans });
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object> { ["get_Application"] = application });
            // The workspace fake supplies the application; the second argument is null and the
            // parser version is Unknown.
            var context = new DeviceUIContext(workspace, null, SetupParserVersion.Unknown);
            using (var form = new Form())
            using (var page = new LocateRecordingWizardPage(workspace) { DeviceUIContext = context })
            {
                form.Controls.Add(page);
                form.Show();
                // DoEvents lets the page load its library list. The page stays invalid until an
                // item is selected, and becomes valid after the next round of messages.
                System.Windows.Forms.Application.DoEvents();
                Assert.False(page.IsValid);
                page.Controls.OfType<RecordingLibraryControl>().Single().Controls.OfType<ListView>().Single().Items[0].Selected = true;
                System.Windows.Forms.Application.DoEvents();
                Assert.True(page.IsValid);
                // Applying stores the scan picked for the entry in context.Properties, which the
                // callers check.
                page.OnApply();
            }
            return context;
        }

        [Fact]
        public void Start_recording_page_puts_the_picked_recording_where_the_device_takes_it_from()
        {
            var (scan, _) = WrittenRecording();
            // The entry takes the scan's RecID and folder, so the page can match it to one of the
            // scans it is given.
            var entry = new RecordingEntry { Guid = scan.Info.RecID, Path = scan.Info.Storage.Directory, Subject = "Doe, Jane", RecordingDate = T0 };
            var context = PickOnPage(entry, scan);

            Assert.Same(scan, context.Properties["SourceRecording"]);
            // The device is built from the context's properties, as a recording started from this
            // page would be, and its template comes from the source's channel.
            var device = (IOnlineDevice)new ReplayDevicePlugin().CreateDevice(new DeviceInformation { Properties = context.Properties });
            device.Initialize();
            Assert.False(device.RequiresInitialization);
            Assert.Equal(SignalTypes.ThoraxBeltAC.FullType, device.RecordingTemplate.Channels.Single().Type.FullType);
        }

        [Fact]
        public void Start_recording_page_takes_the_scanned_recording_with_the_picked_entrys_id_not_the_first()
        {
            var (other, _) = WrittenRecording();
            var (scan, _) = WrittenRecording();
            // Distinct ids, with the other scan passed first, so a page that took the first scan
            // would fail Assert.Same.
            other.Info.RecID = "another-recording";
            scan.Info.RecID = "picked-recording";
            var entry = new RecordingEntry { Guid = scan.Info.RecID, Path = scan.Info.Storage.Directory, Subject = "Doe, Jane", RecordingDate = T0 };

            Assert.Same(scan, PickOnPage(entry, other, scan).Properties["SourceRecording"]);
        }

        [Fact]
        public void Without_a_recording_to_replay_it_reports_an_error_and_does_not_start()
        {
            var (_, writer, _) = NewRecording();
            var device = NewDevice(null);
            device.SetWriter(writer);
            // Without a source, Initialize leaves the device in Error and still needing
            // initialization.
            device.Initialize();
            Assert.Equal(OnlineStatus.Error, device.Status);
            Assert.True(device.RequiresInitialization);
            writer.Dispose();
        }

        [Fact]
        public void PluginLoader_lists_the_playback_device_and_its_UI()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "replay-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var t in new[] { typeof(ReplayDevicePlugin), typeof(BraneRix.Devices.ReplayDeviceUI.ReplayDeviceUIPlugin) })
            {
                // The path of each loaded assembly, taken from CodeBase; Copy overwrites any
                // earlier file of the same name.
                var dll = new Uri(t.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)), true);
            }
            // PluginLoader caches its results in the static _plugins field. It is cleared so each
            // LoadPlugins call reads this folder, and cleared again in finally so other tests in
            // the collection start from an empty cache.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            try
            {
                Assert.Contains("TelmeTec.PlaybackDevice", PluginLoader.LoadPlugins(PluginType.Device, plugins).Select(p => p.ID));
                cache.SetValue(null, null);
                // Single requires exactly one device UI plugin in the folder.
                var ui = Assert.Single(PluginLoader.LoadPlugins(PluginType.DeviceUI, plugins).OfType<Lorvitor.ApplicationModel.IDeviceUIPlugin>());
                // the UI plugin is found for the device's ID
                Assert.Equal("TelmeTec.PlaybackDevice", ui.DeviceID);
            }
            finally { cache.SetValue(null, null); }
        }
    }
}
