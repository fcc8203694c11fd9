/*
 * Builds the "add recording device" menu when the page loads and keeps a list of devices the user
 * picks from it. On Load, each device plugin whose IsVirtual is true gets a submenu holding a
 * "New..." entry plus one entry per existing device whose DeviceID equals the plugin ID.
 * item_Click reads the clicked entry's Tag to decide what to do. It either creates a device
 * through the plugin and the workspace's IDeviceUIHandler, or takes the existing device, and then
 * SelectDevice adds it to the list view as a tile. The remove button is enabled only while tiles
 * are selected, and it deletes them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.PSG
{
	/// <summary>
	/// An advanced device setup page for Dalbevik
	/// </summary>
	public class LorvitorPSGDeviceSelectionPage : WizardPage //BraneRix.UI.Forms.WizardPage
	{
        /// <summary>
        /// Set in the constructor and read by Load, item_Click and SelectDevice for Application,
        /// DeviceManager and Workspace, so it must be non-null before the page loads.
        /// </summary>
        DeviceUIContext _context;

        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private SplitButton splitButton1;
        private ContextMenuStrip _addDeviceContextMenu;
        private ListView _selectedDevicesListView;
        private Button _removeButton;
        private Label label1;

		/// <summary>
		/// Wizard page that allows you to select a recording device
		/// </summary>
		/// <param name="context">Device UI context</param>
		public LorvitorPSGDeviceSelectionPage(DeviceUIContext context)
		{
			InitializeComponent();

            _context = context;

            Title = CommonStrings.Strings.RecordingDevices;
		}

        /// <summary>
        /// Called when the wizard applies 
        /// </summary>
        public override void OnApply()
        {
        }

        /// <see cref="WizardPage.OnSetActive"/>
        public override void OnSetActive()
        {
            
            base.OnSetActive();
        }

        /// <see cref="WizardPage.OnKillActive"/>
        public override void OnKillActive()
        {
            base.OnKillActive();
        }

		/// <summary>
		/// Wired to Load in InitializeComponent, so the menu is filled from the plugins and devices
		/// that exist at that moment.
		/// </summary>
		private void LorvitorPSGDeviceSelectionPage_Load(object sender, EventArgs e)
		{
			var plugins = _context.Application.Plugins.FindByType(PluginType.Device);

			// Show each plugin in the list
			foreach (IPlugin p in plugins)
			{
				var dev = p as IDevicePlugin;

				// Plugins whose IsVirtual is false get no menu entry.
				if (!dev.IsVirtual)
					continue;

				// One top-level entry per plugin; its drop-down holds "New...", a separator, then
				// the matching existing devices.
				var item = _addDeviceContextMenu.Items.Add(p.Name) as ToolStripMenuItem;
				var noneitem = item.DropDownItems.Add("New...") as ToolStripMenuItem;
				item.DropDownItems.Add(new ToolStripSeparator());

				// Set the tag of the new menu item to the plugin
				noneitem.Tag = dev;
				// The Tag holds the plugin, which lets item_Click tell a "New..." click apart from
				// a device click by the Tag's type.
				noneitem.Click += new EventHandler(item_Click);

				// Add each device
				var devs = _context.Application.DeviceManager.Devices.Entries;
				foreach (IDeviceEntry devEntry in devs)
				{
					// string.Compare returns 0 only for equal strings, so a device is listed under
					// the plugin whose ID equals its DeviceID.
					if (string.Compare(devEntry.DeviceID, p.ID) == 0)
					{
						var sitem = item.DropDownItems.Add(devEntry.DisplayLabel);

						// The Tag holds the IDevice found for this entry, so item_Click takes its
						// existing-device branch.
						sitem.Tag = _context.Application.DeviceManager.Devices.Find(devEntry);
						sitem.Click += new EventHandler(item_Click);
					}
				}
			}
		}

		/// <summary>
		/// Shared by "New..." entries and device entries; the Tag's type chooses the branch.
		/// </summary>
		void item_Click(object sender, EventArgs e)
		{
			var menuitem = sender as ToolStripMenuItem;

			if (sender is ToolStripMenuItem)
			{
				IDevice selectedDevice = null;

				// They selected a new device
				if (menuitem.Tag is DevicePlugin)
				{
					var p = menuitem.Tag as DevicePlugin;

					// When the plugin reports CanCreate as false, nothing is created and
					// selectedDevice stays null.
					if (p.CanCreate)
					{
                        var dev = p.CreateDevice(); 

                        // Check the serial number
                        _context.Application.DeviceManager.Devices.FindUI(dev.ID);

                        // Show it in the UI
                        var handler = _context.Workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;

						// If the workspace offers no IDeviceUIHandler, the new device is neither
						// shown nor added to the list.
						if (handler != null)
						{
							handler.AddNewDeviceDirect(_context.Workspace, dev);
							selectedDevice = dev;
						}
					}
				}
				// They have selected an actual device
				else if(menuitem.Tag is IDevice)
				{
					selectedDevice = menuitem.Tag as IDevice;
				}

				// Null here when creation was skipped or the Tag is neither kind, and then the
				// list is left unchanged.
				if (selectedDevice != null)
					SelectDevice(selectedDevice);
			}

		}

        /// <summary>
        /// Adds one tile per call with no duplicate check, so picking the same device twice shows
        /// it twice.
        /// </summary>
        private void SelectDevice(IDevice selectedDevice)
        {
            var litem = new ListViewItem();

			// The tile label comes from the device manager's entry for the device, while the
			// serial comes from the device itself.
			var dev = _context.Workspace.Application.DeviceManager.Devices.FindEntry(selectedDevice);

            
            litem.Text = dev.DisplayLabel;
        
            litem.SubItems.Add("SN: " + selectedDevice.Serial);

            // The tile keeps its device in Tag.
            litem.Tag = selectedDevice;

            _selectedDevicesListView.Items.Add(litem);

            
        }

        /// <summary>
        /// Keeps the remove button enabled only while at least one tile is selected.
        /// </summary>
        private void _selectedDevicesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_selectedDevicesListView.SelectedItems.Count > 0)
            {
                _removeButton.Enabled = true;
            }
            else
                _removeButton.Enabled = false;
        }

        private void _removeButton_Click(object sender, EventArgs e)
        {
            if (_selectedDevicesListView.SelectedItems.Count > 0)
            {
                // The selected items are copied first because removing items shrinks SelectedItems
                // while it is being enumerated.
                var tmpList = new List<ListViewItem>();

                foreach (var item in _selectedDevicesListView.SelectedItems)
                {
                    tmpList.Add(item as ListViewItem);
                }


                foreach (var item in tmpList)
                {
                    item.Remove();
                }


            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// splitButton1 uses _addDeviceContextMenu both as its context menu and as its split menu,
        /// so the entries added on Load appear in both places.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorPSGDeviceSelectionPage));
            flowLayoutPanel1 = new FlowLayoutPanel();
            splitButton1 = new SplitButton();
            _addDeviceContextMenu = new ContextMenuStrip(components);
            _removeButton = new Button();
            _selectedDevicesListView = new ListView();
            label1 = new Label();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(splitButton1);
            flowLayoutPanel1.Controls.Add(_removeButton);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // splitButton1
            // 
            splitButton1.AlwaysShowDropDown = true;
            resources.ApplyResources(splitButton1, "splitButton1");
            splitButton1.ContextMenuStrip = _addDeviceContextMenu;
            splitButton1.Name = "splitButton1";
            splitButton1.SplitMenuStrip = _addDeviceContextMenu;
            splitButton1.UseVisualStyleBackColor = true;
            // 
            // _addDeviceContextMenu
            // 
            _addDeviceContextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(_addDeviceContextMenu, "_addDeviceContextMenu");
            // 
            // _removeButton
            // 
            resources.ApplyResources(_removeButton, "_removeButton");
            _removeButton.Name = "_removeButton";
            _removeButton.UseVisualStyleBackColor = true;
            _removeButton.Click += new EventHandler(_removeButton_Click);
            // 
            // _selectedDevicesListView
            // 
            resources.ApplyResources(_selectedDevicesListView, "_selectedDevicesListView");
            _selectedDevicesListView.Name = "_selectedDevicesListView";
            _selectedDevicesListView.UseCompatibleStateImageBehavior = false;
            _selectedDevicesListView.View = View.Tile;
            _selectedDevicesListView.SelectedIndexChanged += new EventHandler(_selectedDevicesListView_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // LorvitorPSGDeviceSelectionPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label1);
            Controls.Add(_selectedDevicesListView);
            Controls.Add(flowLayoutPanel1);
            Name = "LorvitorPSGDeviceSelectionPage";
            Load += new EventHandler(LorvitorPSGDeviceSelectionPage_Load);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
	}
}
