/*
 * Drives a toolbar button that starts an impedance check on the workspace's current device. The
 * constructor styles the button and subscribes to its clicks and to the workspace's
 * CurrentDeviceChanged event. Each device change goes through the OnlineDevice setter, which moves
 * the StatusChanged subscription and refreshes the UI. A click awaits Invoke, and Execute asks the
 * workspace for an IDeviceUIHandler service and hands it the root device's impedance-check device.
 * UpdateUI shows the button only when such a device exists and enables it only while streaming
 * with an initialized check device. It also hides the button for recordings that stopped more than
 * a day ago.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class StartImpedanceCheckCommand : Command
    {
        private readonly ToolStripButton _button;
        /// <summary>
        /// Holds the current device only if it is an IOnlineDevice, otherwise null. It is written
        /// only through OnlineDevice, so the StatusChanged subscription follows it.
        /// </summary>
        private IOnlineDevice _onlineDevice;
        private readonly IWorkspace _workspace;

        public StartImpedanceCheckCommand(IWorkspace workspace, ToolStripButton button)
        {
            _button = button;
            _button.Margin = new Padding(1, 1, 5, 2);
            _button.Click += OnButtonClick;
            _button.ToolTipText = Strings.StartImpedanceCheck;
            _button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _button.ForeColor = System.Drawing.Color.DarkBlue;

            _workspace = workspace;
            _workspace.CurrentDeviceChanged += OnWorkspaceCurrentDeviceChanged;
        }

        private void OnWorkspaceCurrentDeviceChanged(object sender, DeviceEventArgs e)
        {
            OnlineDevice = e.Device as IOnlineDevice;
        }

        /// <summary>
        /// Event handlers must return void, so this is async void and awaits the task from Invoke.
        /// </summary>
        private async void OnButtonClick(object sender, System.EventArgs e)
        {
            await Invoke();
        }

        public override void Close()
        {
            OnlineDevice = null;
            _button.Click -= OnButtonClick;
            _workspace.CurrentDeviceChanged -= OnWorkspaceCurrentDeviceChanged;

            if (_onlineDevice != null)
            {
                _onlineDevice.StatusChanged -= OnStatusChanged;
            }
        }

        /// <summary>
        /// Assigning null removes the handler from the previous device, and a non-null value gets
        /// the handler attached. Every assignment ends with UpdateUI, so the button reflects the
        /// new device at once.
        /// </summary>
        private IOnlineDevice OnlineDevice
        {
            get => _onlineDevice;

            set
            {
                if (value == null && _onlineDevice != null)
                {
                    _onlineDevice.StatusChanged -= OnStatusChanged;
                }

                _onlineDevice = value;

                if (_onlineDevice != null)
                {
                    _onlineDevice.StatusChanged += OnStatusChanged;
                }
                UpdateUI();
            }
        }

        /// <summary>
        /// This is null when there is no device or the device is not an IRootDevice. UpdateUI
        /// treats that as disabled.
        /// </summary>
        private IRootDevice RootDevice => OnlineDevice as IRootDevice;

        private void OnStatusChanged(object sender, OnlineStatusChangeEventArgs e) => UpdateUI();

        protected override Task Execute(IWorkspace workspace)
        {
            // Without an online device Execute does nothing and returns a completed task.
            if (OnlineDevice == null) return Task.CompletedTask;
            // The check starts only when the workspace supplies an IDeviceUIHandler and the root
            // device reports an impedance-check device. Otherwise only the UI is refreshed.
            if (workspace.GetService(typeof(IDeviceUIHandler)) is IDeviceUIHandler uiHandler)
            {
                var device = RootDevice.GetImpedanceCheckDevice();
                if (device != null)
                {
                    uiHandler.StartImpedanceCheck(workspace, device as IDevice);
                }
            }

            // This refreshes against the manager's workspace, not the workspace passed in.
            UpdateUI(Manager.Workspace);

            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // With no root device the button is disabled, and its visibility is left as it was.
            if (RootDevice == null)
            {
                Enabled = false;
            }
            else
            {
                var impedanceCheckDevice = RootDevice.GetImpedanceCheckDevice();
                var hasImpedanceCheckDevice = impedanceCheckDevice != null;
                Visible = hasImpedanceCheckDevice;
                // Example: a streaming root device whose check device is not yet initialized
                // leaves the button visible but disabled.
                Enabled = hasImpedanceCheckDevice && OnlineDevice.Status == OnlineStatus.Streaming &&
                          impedanceCheckDevice is IOnlineDevice {IsInitialized: true};
            }

            // The recording-age rule applies only when the workspace has a recording and is
            // loaded.
            if (workspace?.Recording == null) return;

            if (!workspace.IsLoaded) return;
            
            // Example: a recording with signals that stopped 25 hours ago exceeds 24 hours, so the
            // button is hidden even if it is enabled.
            if (workspace.Recording?.Signals != null &&
                DateTime.Now - workspace.Recording.StopTime > TimeSpan.FromHours(24))
            {
                Visible = false;
            }
        }

        /// <summary>
        /// The command's state properties all read and write the wrapped button.
        /// </summary>
        public override bool Enabled { get => _button.Enabled; set => _button.Enabled = value; }

        public override bool Visible { get => _button.Visible; set => _button.Visible = value; }

        public override string Text { get => _button.Text; set => _button.Text = value; }

        public override bool Checked { get => _button.Checked; set => _button.Checked = value; }
    }
}
