/*
 * Drives the device connection status dialog and the online-device initialize dialog with devices
 * made from remoting proxies, so no real device or device plugin is involved. Device answers each
 * interface call by looking the called method's name up in its Values table. The tests change that
 * table mid-test to change a device's status, then ask the dialog to refresh that device's line.
 * Root hands the dialog its device list through GetAllOnlineDevices, and StatusDialog only exposes
 * the protected RefreshDevice so a test can report a status the way a device would.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The device connection status dialog (shown while an online recording starts): one status line per online device of the
    // root device, each line follows its device's status, and a device in error cancels the recording (DialogResult Abort).
    public class DeviceConnectionStatusTests
    {
        // An online device that is also an IDevice (for its name), answering from a table of property values.
        private class Device : RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
        {
            /// <summary>
            /// Keyed by the called member's method name, so property getters appear as get_Name,
            /// get_Status and so on. Changing an entry changes what later calls return.
            /// </summary>
            public readonly Dictionary<string, object> Values;
            public Device(Dictionary<string, object> values) : base(typeof(IOnlineDevice)) { Values = values; }
            public string TypeName { get; set; }
            /// <summary>
            /// Lets the one transparent proxy be cast to both IOnlineDevice and IDevice; any other
            /// cast fails. TypeName is only there to satisfy IRemotingTypeInfo.
            /// </summary>
            public bool CanCastTo(Type fromType, object o) => fromType == typeof(IOnlineDevice) || fromType == typeof(IDevice);
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // A member not in the table returns null, because TryGetValue leaves value at its
                // default.
                Values.TryGetValue(call.MethodName, out object value);
                // A stored exception is thrown to the caller instead of being returned, which is
                // how the initialize test makes Initialize fail.
                if (value is Exception thrown) return new ReturnMessage(thrown, call);
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        private class Root : RealProxy
        {
            private readonly List<IOnlineDevice> _devices;
            public Root(List<IOnlineDevice> devices) : base(typeof(IRootDevice)) { _devices = devices; }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Only GetAllOnlineDevices is answered; any other call on the root returns null.
                return new ReturnMessage(call.MethodName == "GetAllOnlineDevices" ? _devices : null, null, 0, call.LogicalCallContext, call);
            }
        }

        private class StatusDialog : DeviceConnectionStatusDialog
        {
            public StatusDialog(IRootDevice root) : base(root) { }
            public void Report(IOnlineDevice device, string message) => RefreshDevice(device, message);
        }

        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        [Fact]
        public void Lists_each_online_device_follows_its_status_and_a_device_in_error_cancels_the_recording()
        {
            var headbox = new Device(new Dictionary<string, object> { ["get_ID"] = 1, ["get_Name"] = "Headbox", ["get_Status"] = OnlineStatus.Initializing, ["get_StatusMessage"] = "Connecting" });
            var oximeter = new Device(new Dictionary<string, object> { ["get_ID"] = 2, ["get_Name"] = "Oximeter", ["get_Status"] = OnlineStatus.Recording, ["get_StatusMessage"] = "" });
            var devices = new List<IOnlineDevice> { (IOnlineDevice)headbox.GetTransparentProxy(), (IOnlineDevice)oximeter.GetTransparentProxy() };

            using (var dialog = new StatusDialog((IRootDevice)new Root(devices).GetTransparentProxy()))
            {
                dialog.Show();
                var lines = All(dialog).OfType<DeviceStatusCtrl>().ToList();
                // There is one DeviceStatusCtrl per device, in the order the root returned them,
                // each taking its ID and status from the device's properties.
                Assert.Equal(new[] { 1, 2 }, lines.Select(l => l.DeviceId).ToArray());
                Assert.Equal(new[] { OnlineStatus.Initializing, OnlineStatus.Recording }, lines.Select(l => l.DeviceStatus).ToArray());
                Assert.Contains(All(lines[0]).OfType<Label>(), l => l.Text == "Headbox");
                Assert.Contains(All(lines[0]).OfType<Label>(), l => l.Text == "Connecting");

                // The table is changed first and Report then tells the dialog. The line must pick
                // up the new status from the device and show the reported message.
                headbox.Values["get_Status"] = OnlineStatus.Recording;
                dialog.Report(devices[0], "Recording");
                Assert.Equal(OnlineStatus.Recording, lines[0].DeviceStatus);
                Assert.Contains(All(lines[0]).OfType<Label>(), l => l.Text == "Recording");
                // A status other than Error leaves DialogResult at None, so the dialog stays open.
                Assert.Equal(DialogResult.None, dialog.DialogResult);

                dialog.Refresh();
                // About 400 ms of message pumping so the dialog is fully painted before the screen
                // is copied.
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                using (var bmp = new Bitmap(dialog.Width, dialog.Height))
                {
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(dialog.Location, Point.Empty, dialog.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), "device-connection-status.png"), ImageFormat.Png);
                }

                // An Error status must end the dialog with Abort.
                oximeter.Values["get_Status"] = OnlineStatus.Error;
                dialog.Report(devices[1], "Sensor lost");
                Assert.Equal(DialogResult.Abort, dialog.DialogResult);
                // closed at once: the line of the failed device is not updated any more
                Assert.False(dialog.Visible);
            }
        }

        [Fact]
        public void The_initialize_dialog_ends_with_OK_only_when_the_device_initialized()
        {
            // Runs the dialog twice. With no stored exception Initialize returns normally and
            // ShowDialog must give OK; with the exception Initialize throws and it must give
            // Cancel. The dialog has to close by itself in both cases or the test blocks.
            foreach (var failure in new[] { null, new InvalidOperationException("No answer from the headbox") })
            {
                var device = new Device(new Dictionary<string, object> { ["get_Name"] = "Headbox", ["get_Status"] = OnlineStatus.Initializing, ["Initialize"] = failure });
                using (var dialog = new InitializeOnlineDeviceDialog((IDevice)device.GetTransparentProxy()))
                    Assert.Equal(failure == null ? DialogResult.OK : DialogResult.Cancel, dialog.ShowDialog());
            }
        }
    }
}
