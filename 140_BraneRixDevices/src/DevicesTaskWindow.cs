using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices
{
    // The devices task window, written from DevicesTaskWindowPlugin.CreateControl: the devices the
    // application's device manager has found, kept current by its DeviceAdded/DeviceRemoved events. A download device's
    // actions go through the workspace's device UI handler (DeviceUIHandler): Download (its study into the library, or
    // opened/merged when the library has it), Eject, and Configure; the selected one is the workspace's
    // SelectedDownloadDeviceInfo, which the handler's eject and reset act on.
    internal class DevicesTaskWindow : UserControl
    {
        private readonly IWorkspace _workspace;
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };

        public DevicesTaskWindow(IWorkspace workspace)
        {
            _workspace = workspace;
            Text = Strings.Devices;
            _list.DisplayMember = nameof(DeviceInformation.Name);
            _list.SelectedIndexChanged += (s, e) => _workspace.SelectedDownloadDeviceInfo = Selected;
            _list.DoubleClick += async (s, e) => { if (Selected != null) await Handler?.StartDownloadAsync(_workspace, Selected); };
            AddButton("Download", async () => await Handler.StartDownloadAsync(_workspace, Selected));
            AddButton("Eject", async () => await Handler.EjectDeviceAsync(_workspace, false));
            AddButton("Configure", () => { Handler.ConfigureDownloadDevice(_workspace, Selected); return System.Threading.Tasks.Task.CompletedTask; });
            Controls.Add(_list);
            Controls.Add(_buttons);

            var devices = _workspace.Application.DeviceManager.Devices;
            devices.GetScannedDevices().ForEach(AddDevice);
            devices.DeviceAdded += OnDeviceAdded;
            devices.DeviceRemoved += OnDeviceRemoved;
        }

        /// <summary>The selected download device, or null.</summary>
        public DownloadDeviceInformation Selected => _list.SelectedItem as DownloadDeviceInformation;

        private IDeviceUIHandler Handler => _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;

        private void AddButton(string text, Func<System.Threading.Tasks.Task> action)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += async (s, e) => { if (Selected != null && Handler != null) await action(); };
            _buttons.Controls.Add(button);
        }

        private void AddDevice(DeviceInformation device)
        {
            if (!_list.Items.Cast<DeviceInformation>().Any(d => d.Guid == device.Guid && d.Serial == device.Serial && d.Id == device.Id))
                _list.Items.Add(device);
        }

        private void OnDeviceAdded(object sender, DeviceInformationEventArgs e) => this.InvokeIfRequired(() => AddDevice(e.Device));

        private void OnDeviceRemoved(object sender, DeviceInformationEventArgs e) => this.InvokeIfRequired(() =>
        {
            foreach (var item in _list.Items.Cast<DeviceInformation>().Where(d => d == e.Device || (d.Serial == e.Device.Serial && d.Id == e.Device.Id)).ToList())
                _list.Items.Remove(item);
        });

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                var devices = _workspace.Application.DeviceManager.Devices;
                devices.DeviceAdded -= OnDeviceAdded;
                devices.DeviceRemoved -= OnDeviceRemoved;
            }
            base.Dispose(disposing);
        }
    }
}
