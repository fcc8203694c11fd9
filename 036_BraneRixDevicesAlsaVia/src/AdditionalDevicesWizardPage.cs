/*
 * Lets the user attach extra virtual devices to a recording template and turns them into SPP
 * channels. On first activation OnSetActive fills the split button's menu with virtual device
 * plugins that support the current device ID. It also adds a pane for each plugin named by an
 * existing channel. Menu clicks add more panes through AddDevice, refusing plugins already shown.
 * OnApply then rebuilds the template's channel list from scratch by creating a device from each
 * pane's plugin and copying its channels.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.CommonStrings;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.AlsaVia
{
    public partial class AdditionalDevicesWizardPage : WizardPage
    {
        private DeviceUIContext _bridge;
        /// <summary>
        /// Becomes true after the first OnSetActive. It stops the menu and panes being filled twice
        /// and gates OnApply.
        /// </summary>
        private bool _dataSet;
        public AdditionalDevicesWizardPage(DeviceUIContext bridge)
        {
            _bridge = bridge;
            InitializeComponent();
        }

        public override void OnApply()
        {
            if (_dataSet)
            {
                // Channels are replaced, not merged: an existing channel whose DeviceID found no
                // plugin in OnSetActive gets no pane and is dropped here.
                _bridge.RecordingTemplate.SPPChannels.Clear();

                int count = _deviceTaskListBox.Controls.Count;
                // Walks from the highest control index down, so channels are appended in that
                // order. A pane whose control is not a DeviceEntryControl, or whose device
                // creation fails, lands in the catch and contributes nothing.
                for (int i = count - 1; i >= 0; i--)
                {
                    Control item = _deviceTaskListBox.Controls[i];
                    if (item is TaskPaneContainer)
                    {
                        try
                        {
                            DeviceEntryControl entryControl = (DeviceEntryControl)(object)((TaskPaneContainer)item).TaskControl;
                            IDevice device = entryControl.DevicePlugin.CreateDevice();
                            _bridge.RecordingTemplate.SPPChannels.AddRange(device.RecordingTemplate.SPPChannels);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        public override void OnSetActive()
        {
            if(!_dataSet)
            {
                IPlugin[] devPlugins = _bridge.Workspace.Application.Plugins.FindByType(PluginType.Device);
                foreach (IPlugin devPlugin in devPlugins)
                {
                    IDevicePlugin plugin = (IDevicePlugin)devPlugin;
                    if (plugin.IsVirtual)
                    {
                        IVirtualDevice virtualDevice = plugin.CreateDevice() as IVirtualDevice;
                        // A plugin is offered only if it is virtual, creates an IVirtualDevice,
                        // and that device supports this template's device ID. The plugin itself
                        // rides in the item's Tag for the click handler.
                        if (virtualDevice != null && DeviceUtilities.SupportsVirtualDevice(virtualDevice, _bridge.DeviceID))
                        {
                            ToolStripItem item = _devicesContextMenu.Items.Add(plugin.Name);
                            item.Tag = plugin;
                        }
                    }
                }

                // There is no duplicate check here, so two channels with the same DeviceID give
                // two panes and, on apply, two created devices.
                foreach (SPPTemplate template in _bridge.RecordingTemplate.SPPChannels)
                {
                    IDevicePlugin samplePlugin = _bridge.Workspace.Application.Plugins.Find(template.DeviceID) as IDevicePlugin;
                    if (samplePlugin != null) 
                        AddDevice(samplePlugin);
                }
            }

            _dataSet = true;
        }

        private void AddDevice(IDevicePlugin plugin)
        {
            if (plugin != null)
            {
                var deviceUIPlugin = _bridge.Workspace.Application.DeviceManager.Devices.FindUI(plugin.ID);
                // Without a UI plugin there is no image, and nothing is added.
                if (deviceUIPlugin != null)
                {
                    DeviceEntryControl entry = new DeviceEntryControl(plugin, deviceUIPlugin.LargeImage);
                    _deviceTaskListBox.AddTaskPane(DeviceUtilities.GetDeviceCategoryString(plugin.Category),
                                                    plugin.ID, string.Empty, entry, false);
                    UpdateControls();
                }
            }
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        private void _devicesContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            IDevicePlugin plugin = e.ClickedItem.Tag as IDevicePlugin;
            if (plugin != null)
            {
                // DeviceIsSelected compares plugin references, so this blocks the same menu entry
                // from being added twice.
                if (DeviceIsSelected(plugin))
                {
                    MessageBox.Show(this, global::BraneRix.CommonStrings.Strings.DeviceAlreadySelected, global::BraneRix.CommonStrings.Strings.Device, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                AddDevice(plugin);
            }
        }

        bool DeviceIsSelected(IDevicePlugin plugin)
        {
            foreach (var container in _deviceTaskListBox.Controls)
            {
                if (container is TaskPaneContainer)
                {
                    DeviceEntryControl entry = ((TaskPaneContainer)container).TaskControl as DeviceEntryControl;
                    if (entry != null && entry.DevicePlugin == plugin)
                        return true;
                }
            }

            return false;
        }

        private void _deviceTaskListBox_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Re-lays out and repaints after a pane is closed, then shows the instruction label
            // again if the list is now empty.
            _deviceTaskListBox.PerformLayout();
            _deviceTaskListBox.Refresh();
            this.PerformLayout();
            this.Invalidate(true);
            UpdateControls();
        }

        private void UpdateControls()
        {
            _instructionLabel.Visible = _deviceTaskListBox.Controls.Count == 0;
        }
    }
}
