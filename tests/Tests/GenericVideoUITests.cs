/*
 * Drives the generic video camera's add flow as the host would. A RealProxy stands in for the
 * host's handler and records each callback the plugin registers. The test calls the registered
 * AddNewDevice wizard to get its pages and shows them in a WizardDialog. It then picks the file
 * source, fills in and applies the properties page, and checks what landed in the
 * DeviceInformation. Both pages work on that one DeviceInformation, so the source picked on the
 * first page is already in info.Properties when the second page opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using BraneRix.Devices.VideoDevicesUI.Generic;
using BraneRix.UI.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    // The generic video camera: its UI plugin hands the host its "add" pages (source, then properties), which the host
    // shows in a WizardDialog as the DeviceUIHandler does. No capture device is here (VidGrab's lists are empty).
    public class GenericVideoUITests
    {
        /// <summary>
        /// Shot writes the path of each saved screenshot here, so the images can be found from the
        /// test output.
        /// </summary>
        readonly ITestOutputHelper _out;
        public GenericVideoUITests(ITestOutputHelper output) { _out = output; }

        // the host's handler: keeps what a plugin registers
        class Handler : RealProxy
        {
            /// <summary>
            /// Keys are "deviceId/name", for example plugin.DeviceID + "/AddNewDevice", and the
            /// value is the delegate the plugin passed. A second registration under the same key
            /// replaces the first.
            /// </summary>
            public readonly Dictionary<string, object> Callbacks = new Dictionary<string, object>();
            public Handler() : base(typeof(IDeviceUIHandler)) { }
            /// <summary>
            /// Every call made on the transparent proxy arrives here. Only RegisterCallbackHandler
            /// is recorded; any other member returns null with no out arguments.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "RegisterCallbackHandler")
                    Callbacks[call.Args[0] + "/" + call.Args[1]] = call.Args[2];
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void The_generic_camera_add_pages_keep_the_chosen_source_and_address()
        {
            var plugin = new GenericVideoDeviceUIPlugin();
            var handler = new Handler();
            // The plugin sees an ordinary IDeviceUIHandler, so its registrations go through Invoke
            // into Callbacks.
            plugin.RegisterUIHandlers((IDeviceUIHandler)handler.GetTransparentProxy());
            Assert.True(plugin.Caps.HasFlag(DeviceUICaps.Add));

            var info = new DeviceInformation { Id = plugin.DeviceID };
            // The stored object is cast back to the DeviceUIWizard delegate and called with a null
            // first argument, as the test only needs the pages. The pages come back in the order
            // the host adds them: source first, then properties.
            var pages = ((DeviceUIWizard)handler.Callbacks[plugin.DeviceID + "/AddNewDevice"])(null, info).Cast<WizardPage>().ToArray();
            Assert.IsType<GenericVideoSourceSelectionPage>(pages[0]);
            var properties = Assert.IsType<GenericVideoPropetiesPage>(pages[1]);
            // a new camera gets a serial until one is found
            Assert.False(string.IsNullOrEmpty(info.Serial));

            // A manual position at the screen origin makes Shot's CopyFromScreen capture the area
            // where the dialog really is.
            using (var dialog = new WizardDialog { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) })
            {
                foreach (var page in pages) dialog.Wizard.AddWizardPage(page);
                dialog.Show();
                Pump();
                Shot(dialog, "video-generic-source");
                // an IP camera unless the device says otherwise
                Assert.True(pages[0].IsValid);

                // a video file: the properties page opens on the file tab and is valid once a path is typed
                pages[0].Controls.OfType<RadioButton>().Single(r => r.Text == "Video file or URL").Checked = true;
                // The move to the properties page is what carries the radio choice into info,
                // checked two lines below as "vsFile".
                dialog.Wizard.Next();
                Pump();
                Assert.Same(properties, dialog.Wizard.ActivePage);
                Assert.Equal("vsFile", info.Properties["GenericVideo.Source"]);
                Assert.Equal("vsFile", properties.VideoSource.ToString());
                Assert.False(properties.IsValid);
                // Find with true searches nested controls by name, because the combo box sits
                // inside the page's own containers.
                properties.Controls.Find("_urlComboBox", true).Single().Text = "/tmp/ward.wmv";
                properties.Controls.Find("_videoDelayTextBox", true).Single().Text = "1.5";
                Assert.True(properties.IsValid);
                Pump();
                Shot(dialog, "video-generic-properties");
                // OnApply copies the page's fields into info.Properties. The delay is stored as
                // ticks cast to int: 1.5 s gives 15,000,000 ticks, which fits.
                properties.OnApply();
                Assert.Equal("/tmp/ward.wmv", info.Properties["GenericVideo.FileOrURL"]);
                Assert.Equal((int)TimeSpan.FromSeconds(1.5).Ticks, info.Properties["Video.Delay"]);
            }
        }

        /// <summary>
        /// Runs 20 rounds of DoEvents with a 20 ms sleep, about 400 ms in all, so layout and page
        /// changes are painted before the next assert or screenshot.
        /// </summary>
        static void Pump()
        {
            for (var i = 0; i < 20; i++) { System.Windows.Forms.Application.DoEvents(); Thread.Sleep(20); }
        }

        void Shot(Form form, string name)
        {
            var path = Path.Combine(Path.GetTempPath(), name + ".png");
            using (var bmp = new Bitmap(form.Width, form.Height))
            {
                // This copies whatever is on screen under the form, so a window lying over it
                // would show up in the image.
                using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                bmp.Save(path, ImageFormat.Png);
            }
            _out.WriteLine(path);
        }
    }
}
