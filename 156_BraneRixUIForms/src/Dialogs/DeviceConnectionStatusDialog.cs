/*
 * Shows one status row per online device and keeps the rows current as the devices raise status
 * changes. Those updates are moved onto the UI thread. Any device error closes the dialog with
 * Abort. With CloseWhenDevicesReady set, the dialog closes once all devices report Recording;
 * otherwise it closes as soon as it loses focus. Subscriptions made when the list is filled are
 * removed on closing.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class DeviceConnectionStatusDialog : BraneRix.UI.Core.Dialogs.BaseDialog
    {
        public delegate void FirmwareUpgradeDelegate(object sender, EventArgs args);
        public delegate void PinNeededDelegate(object sender, PinNeededEventArgs e);
        /// <summary>
        /// Used to re-post RefreshDevice onto the UI thread.
        /// </summary>
        public delegate void RefreshDeviceDelegate(IOnlineDevice device, string message);

        /// <summary>
        /// Snapshot of the root device's online devices. It stays null with the parameterless
        /// constructor, which OnClosing checks for.
        /// </summary>
        protected List<IOnlineDevice> Devices;
        protected bool CloseWhenDevicesReady;

        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(DeviceConnectionStatusDialog));

        public DeviceConnectionStatusDialog()
        {
            InitializeComponent();
        }
        public DeviceConnectionStatusDialog(IRootDevice rootDevice)
        {
            this.Devices = rootDevice.GetAllOnlineDevices();
            this.InitializeComponent();
            PopulateDeviceList();
        }
        protected void PopulateDeviceList()
        {
            // since we get events from the devices as they update, stop all the painting for the form till we finish adding these new 
            // controls to the flow panel
            this.SuspendLayout();

            // if one of the devices fail to connect, don't close this window, show a button to cancel or retry recording
            this._buttonPanel.Visible = false;

            int count = Devices.Count;
            // The form grows 36 pixels for each device beyond five, so eight devices add 108.
            if (count > 5)
            {
                int extraheight = 36 * (count - 5);
                this.Height += extraheight;
            }

            try
            {
                // Each device gets a row keyed by its ID, and the dialog subscribes to its status
                // changes. The name is null for devices that are not IDevice. An exception stops
                // the remaining rows from being added and is only logged.
                Devices.ToList().ForEach(d =>
                {
                    d.StatusChanged += OnDeviceStatusChanged;
					var deviceStatus = new DeviceStatusCtrl(d.ID, (d as IDevice)?.Name, d.Status, d.StatusMessage);
					_deviceFlowPanel.Controls.Add(deviceStatus);
                });
            }
            catch (Exception ex)
            {
                _logger.Error("Error creating device status control", ex);
            }

            this.ResumeLayout();

        }
        private void OnDeviceStatusChanged(object sender, OnlineStatusChangeEventArgs e)
        {
            RefreshDevice(e.Device, e.Message);
        }

        protected virtual void RefreshDevice(IOnlineDevice device, string message)
        {
            // Status events may come from other threads. The call is re-posted to the UI thread
            // only while the form is undisposed and visible; otherwise the update is dropped.
            if (this.InvokeRequired)
            {
                if (!this.IsDisposed)
                {
                    if (this.Visible)
                    {
                        BeginInvoke(new RefreshDeviceDelegate(RefreshDevice), device, message);
                    }
                }
            }
            else
            {
                // An error closes the dialog with Abort; the row lookup below still runs
                // afterwards.
                if (device.Status == OnlineStatus.Error)
                {
                    // If they don't see the "cancel record" button they can't cancel
                    CancelRecording();
                }
                var statusCtrl = this._deviceFlowPanel.Controls.OfType<DeviceStatusCtrl>().FirstOrDefault(a => a.DeviceId == device.ID);
                if (statusCtrl != null)
                {
                    statusCtrl.SetStatus(device.Status, message);
                }
                else
                {
                    _logger.DebugFormat("Device control not found in flow panel.");
                }
                CloseIfAllDevicesRecording();
            }
        }
        private void CloseIfAllDevicesRecording()
        {
            this.InvokeIfRequired(() =>
            {
                if (this.CloseWhenDevicesReady)
                {
                    // The dialog closes by itself only when every device reports Recording.
                    if (this.Devices.All(a => a.Status == OnlineStatus.Recording))
                    {
                        Close();
                    }
                }
            });
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Unsubscribing stops devices from calling into a closed form.
            if (this.Devices != null)
            this.Devices.ToList().ForEach(d =>
            {
                d.StatusChanged -= OnDeviceStatusChanged;
            });
        }

        private void _closeBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // With CloseWhenDevicesReady unset, losing focus closes the dialog. When it is set,
            // the dialog stays open until the devices are ready or the user aborts.
            base.OnDeactivate(e);

            // this is called when the dialog is losing focus, so close it so the user can interact with the rest of the GUI.
            if (CloseWhenDevicesReady)
            {
                return;
            }
            Close();
        }

        private void OncancelRecordingBtn_Click(object sender, EventArgs e)
        {
            this.CancelRecording();
        }

        private void CancelRecording()
        {
            // Abort marks this path, taken by the abort button and by any device error, apart from
            // the Cancel result of the close button.
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }
    }
}
