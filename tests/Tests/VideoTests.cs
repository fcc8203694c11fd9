using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BraneRix.DataEngine;
using BraneRix.DataEngine.Network;
using BraneRix.Devices.AxisIPCameraDevice;
using BraneRix.Devices.VideoDevicesUI.Axis;
using BraneRix.UI.Core;
using BraneRix.VideoPlayer;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The camera drivers and their UPnP listener, the camera UI plugins and template wizard, and the synchronised video
    // pane). No camera is here: VidGrab is the stand-in (a player that opens a file at a position and shows no frames).
    [Collection("PluginLoader")]
    public class VideoTests
    {
        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "video-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void PluginLoader_lists_the_camera_device_UI_and_video_pane_plugins()
        {
            string plugins = Path.Combine(NewFolder(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(Axis_M1144_L_IPCameraDevicePlugin), typeof(Axis_M1144_L_IPCameraDeviceUIPlugin), typeof(VideoPlayerView2) })
            {
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }

            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            var ids = PluginLoader.LoadPlugins(null, plugins).Select(p => p.ID).ToList();
            cache.SetValue(null, null);

            Assert.Contains("TelmeTec.AxisM1144L", ids);
            Assert.Contains("TelmeTec.AxisP3364", ids);
            Assert.Contains("TelmeTec.DLinkDCS942L", ids);
            Assert.Contains("TelmeTec.AxisM1144LUI", ids);
            Assert.Contains("TelmeTec.DLinkDCS6113UI", ids);
            Assert.Contains("TelmeTec.GenericVideoUI", ids);
            Assert.Contains("BraneRix.VideoPlayer2", ids);
        }

        // A camera's UPnP description served over HTTP on loopback; the SSDP answer points at it, as a camera's would. Its
        // specVersion holds major and version, the elements the parser reads (UPnP names the second minor).
        static string Description(string modelName, string modelNumber) =>
            "<?xml version=\"1.0\"?><root xmlns=\"urn:schemas-upnp-org:device-1-0\"><specVersion><major>1</major><version>0</version></specVersion>" +
            "<device><deviceType>urn:schemas-upnp-org:device:Basic:1</deviceType><friendlyName>Ward camera</friendlyName>" +
            "<manufacturer>AXIS</manufacturer><modelName>" + modelName + "</modelName><modelNumber>" + modelNumber + "</modelNumber>" +
            "<serialNumber>00408C123456</serialNumber><UDN>uuid:Upnp-BasicDevice-1_0-00408C123456</UDN></device></root>";

        static DeviceInformation Discover(string description)
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            int port = ((IPEndPoint)server.LocalEndpoint).Port;
            var serving = new Thread(() =>
            {
                using (var client = server.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var buffer = new byte[4096];
                    stream.Read(buffer, 0, buffer.Length);
                    var body = Encoding.UTF8.GetBytes(description);
                    var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            });
            serving.Start();
            try
            {
                var ssdp = "HTTP/1.1 200 OK\r\nCACHE-CONTROL: max-age=1800\r\nEXT:\r\nLOCATION: http://127.0.0.1:" + port + "/rootdesc1.xml\r\n" +
                           "SERVER: Linux/2.6 UPnP/1.0 camera\r\nST: upnp:rootdevice\r\nUSN: uuid:Upnp-BasicDevice-1_0-00408C123456::upnp:rootdevice\r\n\r\n";
                var response = (Lorvitor.ComponentModel.IUPnPSearchResponse)UPnPSearchReponse.Parse(ssdp);
                var parsed = (Lorvitor.ComponentModel.IUPnPDescription)UPnPDescription.Parse(HTTPUtilities.HTTPRequest(response.Location, 5000));

                var listener = new Axis_M1144_L_IPCameraDevicePlugin().CreateListener();
                DeviceInformation found = null;
                listener.DeviceAdded += (s, e) => found = e.Device;
                ((IDeviceUPnPListener)listener).OnUPnPDeviceFound(NetworkUtilities.IPAddressFromURL(response.Location), parsed, response);
                return found;
            }
            finally
            {
                serving.Join(5000);
                server.Stop();
            }
        }

        [Fact]
        public void The_Axis_listener_turns_a_served_UPnP_description_into_a_camera()
        {
            var camera = Discover(Description("AXIS P3364-LVE", "P3364-LVE"));
            Assert.NotNull(camera);
            Assert.Equal("TelmeTec.AxisP3364", camera.Id);
            Assert.Equal("00408C123456", camera.Serial);
            Assert.Equal("127.0.0.1", camera.Properties["IPAddress"]);
            Assert.Equal(DeviceCategory.VideoCamera, camera.Category);

            // the M1145 variants are made as the M1144-L; a model number not in the table, or a maker other than AXIS, is dropped
            Assert.Equal("TelmeTec.AxisM1144L", Discover(Description("AXIS M1145-L", "M1145-L")).Id);
            Assert.Null(Discover(Description("AXIS Q1615", "Q1615")));
            Assert.Null(Discover(Description("Acme P3364", "P3364")));
        }

        class Dispatcher : IDispatcher
        {
            public object Invoke(Delegate method) => method.DynamicInvoke();
            public object Invoke(Delegate method, object[] args) => method.DynamicInvoke(args);
            public IAsyncResult BeginInvoke(Delegate method) { method.DynamicInvoke(); return null; }
            public IAsyncResult BeginInvoke(Delegate method, object[] args) { method.DynamicInvoke(args); return null; }
        }

        static readonly DateTime Start = new DateTime(2024, 3, 4, 22, 0, 0);

        // a recording made by the program's own writer (one belt signal, 60 s), opened in a workspace, with a video channel
        // whose one part (a file in the recording's folder, listed in its Video.idx) starts 10 s into the recording and lasts
        // 40 s: an AVI's headers (its main header: 40 ms a frame, 1000 frames)
        static Workspace RecordingWithVideo(out string videoFile)
        {
            var dir = NewFolder();
            videoFile = Path.Combine(dir, "Video_00_000.avi");
            using (var avi = new BinaryWriter(File.Create(videoFile)))
            {
                avi.Write(Encoding.ASCII.GetBytes("RIFF\0\0\0\0AVI LIST\0\0\0\0hdrlavih"));
                foreach (var field in new[] { 56, 40000, 0, 0, 0, 1000, 0, 1, 0, 320, 240, 0, 0, 0, 0 })
                    avi.Write(field);
            }
            File.WriteAllText(Path.Combine(dir, "Video.idx"), "Video_00_000.avi;" + Lorvitor.ComponentModel.Extensions.DateTimeExtensions.ToCompactISOString(Start.AddSeconds(10), true) + Environment.NewLine);
            var template = new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 10, Format = DataFormat.Int16, Scale = 0.5, HASH = "rec-v" };
            var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(Start);
            signal.ActiveSession.Write(Enumerable.Range(0, 600).Select(i => 0.5 * i).ToArray());
            signal.ActiveSession.Close();
            signal.Dispose();
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));

            var workspace = new Workspace(false, new BraneRix.UI.Core.Application(true)) { AddToLibrary = false };
            workspace.AddService(typeof(IDispatcher), new Dispatcher());
            // awaited off the test thread: once a control is made there, WinForms' synchronisation context would wait for a message loop
            Assert.True(System.Threading.Tasks.Task.Run(() => workspace.Open(scan)).Result);
            return workspace;
        }

        [Fact]
        public void A_recording_with_a_video_index_opens_with_its_video_parts()
        {
            var workspace = RecordingWithVideo(out var videoFile);
            var channel = Assert.Single(workspace.Recording.MediaChannels);
            Assert.Equal((MediaType.Video, 0), (channel.Type, channel.ChannelNumber));
            var part = Assert.Single(channel.Parts);
            Assert.Equal((videoFile, Start.AddSeconds(10), TimeSpan.FromSeconds(40)), (part.Path, part.StartTime, part.Duration));
        }

        // the pane's time from the sheet's time axis (VideoPlayerView2 hands Low + TimeMarker on), off the test thread as above
        static void Sync(VideoControl pane, DateTime time) => System.Threading.Tasks.Task.Run(() => pane.Renderers.SetSyncTimeAsync(time)).Wait();

        [Fact]
        public void The_video_pane_plays_the_part_that_covers_a_signal_time_at_its_offset()
        {
            var workspace = RecordingWithVideo(out var videoFile);
            var view = new VideoPlayerView2();
            var pane = (VideoControl)view.CreateUI(workspace);
            var renderer = (PlaybackVideoRenderer)Assert.Single(pane.Renderers.Items);
            var player = (VidGrab.VideoGrabber)renderer.Source;

            // before the part: nothing is opened
            Sync(pane, Start.AddSeconds(5));
            Assert.Null(renderer.ActivePart);

            // 25 s into the recording is 15 s into the part
            Sync(pane, Start.AddSeconds(25));
            Assert.Equal(videoFile, renderer.ActivePart.Path);
            Assert.Equal(videoFile, player.PlayerFileName);
            Assert.Equal(TimeSpan.FromSeconds(15).Ticks, player.PlayerTimePosition);

            // the part paused on its frame follows the time marker: first reopened at the time, then sought
            Sync(pane, Start.AddSeconds(31.5));
            Assert.Equal(TimeSpan.FromSeconds(21.5).Ticks, player.PlayerTimePosition);
            Sync(pane, Start.AddSeconds(40));
            Assert.Equal(TimeSpan.FromSeconds(30).Ticks, player.PlayerTimePosition);

            // the part's stop time belongs to no part: the player stays where it was
            Sync(pane, Start.AddSeconds(50));
            Assert.Equal(TimeSpan.FromSeconds(30).Ticks, player.PlayerTimePosition);
            pane.Dispose();
        }

        [Fact]
        public void A_cloned_video_view_makes_a_new_pane_once_the_shared_one_is_disposed()
        {
            var workspace = RecordingWithVideo(out _);
            var view = new VideoPlayerView2();
            var pane = view.CreateUI(workspace);
            var clone = (VideoPlayerView2)view.Clone();
            pane.Dispose();

            var newPane = clone.CreateUI(workspace);
            Assert.NotSame(pane, newPane);
            Assert.False(newPane.IsDisposed);
            newPane.Dispose();
        }

        [Fact]
        public void The_video_panes_volume_slider_shows_the_active_renderers_volume_and_sets_it()
        {
            var pane = (VideoControl)new VideoPlayerView2().CreateUI(RecordingWithVideo(out _));
            var renderer = Assert.Single(pane.Renderers.Items);
            // a left click on the ribbon's fourth item, the audio item
            var ribbon = pane.Controls.OfType<BraneRix.UI.Forms.RibbonControl>().Single();
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(ribbon, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 3 * 18 + 5, 0) });
            var slider = pane.Controls.OfType<AudioControl>().Single().Controls.OfType<TrackBar>().Single();

            Assert.Equal(1, renderer.AudioVolume);
            Assert.Equal(100, slider.Value);
            slider.Value = 25;
            Assert.Equal(0.25, renderer.AudioVolume, 3);
            pane.Dispose();
        }

        [Fact]
        public void The_camera_template_wizard_writes_the_typed_name_and_the_video_settings_into_the_template()
        {
            // the plugin's "RecordingTemplate" callback, as the device UI handler runs it: its wizard shown modally
            var plugin = new Axis_M1144_L_IPCameraDeviceUIPlugin();
            var registered = new List<object[]>();
            plugin.RegisterUIHandlers(Answering<IDeviceUIHandler>.Make(new Dictionary<string, object> { ["RegisterCallbackHandler"] = (Func<object[], object>)(a => { registered.Add(a); return null; }) }));
            var create = (DeviceUITemplate)registered.Single(a => (string)a[1] == "RecordingTemplate")[2];
            var template = new RecordingTemplate();
            bool? takenRefused = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // a taken name keeps Next off; a free one, then Next, 1280x720 at 30 fps on the settings page, and Finish
                timer.Tick += (s, e) =>
                {
                    var wizard = System.Windows.Forms.Application.OpenForms.OfType<BraneRix.UI.Forms.WizardDialog>().FirstOrDefault(f => f.Visible);
                    if (wizard == null) return;
                    timer.Stop();
                    var name = wizard.Controls.Find("_nameTextBox", true).Single();
                    name.Text = "Taken";
                    takenRefused = !wizard.Wizard.ActivePage.IsValid;
                    name.Text = "Bed 1 camera";
                    wizard.Wizard.Next();
                    ((ComboBox)wizard.Controls.Find("_resolutionCheckBox", true).Single()).SelectedIndex = 5;
                    ((ComboBox)wizard.Controls.Find("_frameRateCheckBox", true).Single()).SelectedIndex = 4;
                    ((Button)typeof(BraneRix.UI.Forms.WizardDialog).GetField("_finishButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wizard)).PerformClick();
                };
                timer.Start();
                Assert.Same(template, create(Answering<IWorkspace>.Make(new Dictionary<string, object>()), plugin.DeviceID, template, (n, id) => n != "Taken" && id == plugin.DeviceID));
            }
            Assert.True(takenRefused);
            Assert.Equal("Bed 1 camera", template.Name);
            Assert.Equal(new object[] { 1280, 720, 30.0, false }, new[] { "Video.Width", "Video.Height", "Video.Framerate", "Video.GenerateActivitySignal" }.Select(k => template.Properties[k]));
        }
    }
}
