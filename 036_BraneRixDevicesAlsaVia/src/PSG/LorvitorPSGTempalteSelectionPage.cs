/*
 * Lists the recording templates for the context's device and lets the user pick one. When the
 * device's own template was read from the device, it is listed first. Each selection puts a clone
 * into the shared context and rebuilds one SelectAndEditAdditionalDevice control per SPP channel.
 * _knownDevices carries Bluetooth IDs and PINs across selections. Leaving the page calls OnApply,
 * which writes each valid control's values onto its Template. The edit link runs
 * LorvitorPSGRecordingTemplateWizard on a temporary clone and keeps only the latest modified entry
 * in the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.AlsaVia.PSG
{
    public class LorvitorPSGTempalteSelectionPage : WizardPage
    {
        /// <summary>
        /// The template in this context is replaced by a fresh clone on every selection.
        /// </summary>
        private DeviceUIContext _context;
        /// <summary>
        /// PIN and Bluetooth ID remembered for one device ID.
        /// </summary>
        private class KnownDevices
        {
            public string PinNumber;
            public string BluetoothID;
        }

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _recordingTemplateLabel;
        private TableLayoutPanel tableLayoutPanel2;
        private LinkLabel _editLinkLabel;
        private ComboBox _recordingTemplateComboBox;
        private Label label1;
        private Panel _additionalDevicesPanel;

        /// <summary>
        /// Holds the same controls as _additionalDevicesPanel. It serves IsValid, OnApply and
        /// unsubscribing from PinChanged.
        /// </summary>
        private List<SelectAndEditAdditionalDevice> _additionalDevices = new List<SelectAndEditAdditionalDevice>();
        /// <summary>
        /// Uses the default comparer for string keys, which is exact and case-sensitive, unlike the
        /// lookup in the selection handler.
        /// </summary>
        private Dictionary<string, KnownDevices> _knownDevices = new Dictionary<string, KnownDevices>(); 

        public LorvitorPSGTempalteSelectionPage(DeviceUIContext context)
        {
            InitializeComponent();

            _context = context;
        }

        protected override void OnLoad(EventArgs e)
        {
            Title = Strings.Configuration;
            Description = Strings.Configuration;

            base.OnLoad(e);
        }

        /// <summary>
        /// Every device control must be valid and a template must be selected. A selection with no
        /// SPP channels is valid as soon as index 0 is chosen.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (var additionalDevice in _additionalDevices)
                {
                    if (!additionalDevice.IsValid())
                    {
                        return false;
                    }
                }

                if (_recordingTemplateComboBox.SelectedIndex < 0)
                {
                    return false;
                }
                return true;
            }
        }

        public override void OnSetActive()
        {
            base.OnSetActive();
        }

        /// <summary>
        /// Leaving the page in any direction writes the device values through OnApply.
        /// </summary>
        public override void OnKillActive()
        {
            base.OnKillActive();

            OnApply();
        }

        /// <summary>
        /// Returns without a selected template. Invalid device controls are skipped, so their
        /// Template keeps its old PIN and Bluetooth ID.
        /// </summary>
        public override void OnApply()
        {
            var template = _recordingTemplateComboBox.SelectedItem as RecordingTemplate;
            if (template == null)
            {
                return;
            }

            foreach (var additionalDevice in _additionalDevices)
            {
                if (additionalDevice.IsValid())
                {
                    additionalDevice.Template.PinNumber = additionalDevice.PinNumber;
                    additionalDevice.Template.BluetoothID = additionalDevice.BluetoothID;
                }
            }
        }

        /// <summary>
        /// Nothing is listed when the context has no Application.
        /// </summary>
        private void LorvitorPSGTempalteSelectionPage_Load(object sender, EventArgs e)
        {
            if (_context.Application != null)
            {
                if (_context.RecordingTemplate != null &&
                    _context.RecordingTemplate.IsFromDevice)
                {
                    // Added before the stored templates, so the template read from the device gets
                    // index 0 and is selected by default. Its SPP credentials seed _knownDevices.
                    _recordingTemplateComboBox.Items.Add(_context.RecordingTemplate);

                    foreach (var spp in _context.RecordingTemplate.SPPChannels)
                    {
                        _knownDevices.Add(spp.DeviceID, new KnownDevices
                                                                {
                                                                    BluetoothID = spp.BluetoothID,
                                                                    PinNumber = spp.PinNumber
                                                                });
                    }
                }

                foreach (RecordingTemplate template in
                        _context.Application.DeviceManager.Templates.FindForDevice(_context.DeviceID))
                {
                    _recordingTemplateComboBox.Items.Add(template);
                }

                if (_recordingTemplateComboBox.Items.Count > 0)
                {
                    // Raises SelectedIndexChanged, which builds the first set of device controls.
                    _recordingTemplateComboBox.SelectedIndex = 0;
                }
            }
        }

        private void _recordingTemplateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_recordingTemplateComboBox.SelectedIndex < 0)
            {
                return;
            }

            // Saves the values of the controls about to be discarded. A known device gets only its
            // Bluetooth ID updated. An unknown one is added with both values, and only when it has
            // a Bluetooth ID.
            foreach (var device in _additionalDevicesPanel.Controls.OfType<SelectAndEditAdditionalDevice>())
            {
                var deviceId = device.Template.DeviceID;
                // The lookup ignores case, and the stored key it finds is used for the update.
                var knownKey = _knownDevices.Keys.FirstOrDefault(x => string.Equals(x, deviceId, StringComparison.OrdinalIgnoreCase));
                if (knownKey != null)
                {
                    _knownDevices[knownKey].BluetoothID = device.BluetoothID;
                }
                else if (!string.IsNullOrEmpty(device.BluetoothID))
                {
                    _knownDevices.Add(deviceId, new KnownDevices
                                                    {
                                                        BluetoothID = device.BluetoothID,
                                                        PinNumber = device.PinNumber
                                                    });
                }
            }

            var template = _recordingTemplateComboBox.SelectedItem as RecordingTemplate;
            if (template != null)
            {
                // A clone, so changes made on later pages never touch the item held by the combo.
                _context.RecordingTemplate = template.Clone();

                // The index was checked above, so this always enables the link.
                _editLinkLabel.Enabled = _recordingTemplateComboBox.SelectedIndex >= 0;

                // Detaches the old controls before the list and panel drop them.
                foreach(var device in _additionalDevices)
                {
                    device.PinChanged -= PinChanged;
                }

                _additionalDevices.Clear();
                _additionalDevicesPanel.Controls.Clear();
                foreach(var spp in _context.RecordingTemplate.SPPChannels)
                {
                    var plugin = _context.Workspace.Application.Plugins.Find(spp.DeviceID);
                    var uiPlugin = _context.Workspace.Application.DeviceManager.Devices.FindUI(spp.DeviceID);
                    var device = ((IDevicePlugin)plugin).CreateDevice() as IVirtualDevice;

                    // Fills only values that are empty and that the device needs, and looks up the
                    // key exactly as stored.
                    if (_knownDevices.ContainsKey(spp.DeviceID))
                    {
                        if (device.RequiresPinNumber && string.IsNullOrEmpty(spp.PinNumber))
                        {
                            spp.PinNumber = _knownDevices[spp.DeviceID].PinNumber;
                        }

                        if (device.RequiresBluetoothID && string.IsNullOrEmpty(spp.BluetoothID))
                        {
                            spp.BluetoothID = _knownDevices[spp.DeviceID].BluetoothID;
                        }
                    }

                    var asp = new SelectAndEditAdditionalDevice(device, spp, plugin.Name, uiPlugin.SmallImage);
                    asp.Dock = DockStyle.Top;
                    asp.PinChanged += PinChanged;
                    _additionalDevices.Add(asp);
                    _additionalDevicesPanel.Controls.Add(asp);
                    // Moving each new top-docked control to index 0 makes it dock last. The
                    // controls then appear top to bottom in SPPChannels order.
                    _additionalDevicesPanel.Controls.SetChildIndex(asp, 0);
                }
            }

            // Runs even without a template, so the wizard checks IsValid again.
            RaiseStatusChanged();
        }

        private void PinChanged(object sender, EventArgs e)
        {
            RaiseStatusChanged();
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            RaiseStatusChanged();
        }

        private void _editLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var template = _recordingTemplateComboBox.SelectedItem as RecordingTemplate;
            if (template == null)
            {
                return;
            }

            // A temporary clone with a new TemplateID keeps edits apart from the stored template.
            var clonedTemplate = template.Clone();

            clonedTemplate.IsTemporary = true;
            // The suffix is added only the first time. Editing an already modified clone keeps its
            // name instead of adding a second suffix.
            if (!clonedTemplate.Properties.ValueExists("modified", typeof(bool)))
            {
                clonedTemplate.Name = template.Name + string.Format(" ({0})", Strings.modified);
            }

            clonedTemplate.TemplateID = Guid.NewGuid().ToString();
            clonedTemplate.Properties["modified"] = true;
            // The template's DeviceType serves as the device ID. The additional-devices page is
            // shown, and no name validator is passed.
            using (var wizard = new LorvitorPSGRecordingTemplateWizard(_context.Workspace, clonedTemplate, template.DeviceType, true, null))
            {
                if (wizard.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                _recordingTemplateComboBox.BeginUpdate();

                // ToArray takes a snapshot, so items can be removed while looping. Every earlier
                // modified entry goes, and only the new clone stays.
                var templates =
                    _recordingTemplateComboBox.Items.OfType<RecordingTemplate>().Where(
                        x => x.Properties.GetBool("modified", false)).ToArray();

                foreach (var t in templates)
                {
                    _recordingTemplateComboBox.Items.Remove(t);
                }

                _recordingTemplateComboBox.Items.Add(clonedTemplate);
                // Raises SelectedIndexChanged, which clones this template again into the context
                // and rebuilds the device controls.
                _recordingTemplateComboBox.SelectedItem = clonedTemplate;
                _recordingTemplateComboBox.EndUpdate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The template combo starts empty; the Load handler fills it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvitorPSGTempalteSelectionPage));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._recordingTemplateLabel = new Label();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this._editLinkLabel = new LinkLabel();
            this._recordingTemplateComboBox = new ComboBox();
            this.label1 = new Label();
            this._additionalDevicesPanel = new Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._recordingTemplateLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _recordingTemplateLabel
            // 
            resources.ApplyResources(this._recordingTemplateLabel, "_recordingTemplateLabel");
            this._recordingTemplateLabel.Name = "_recordingTemplateLabel";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this._editLinkLabel, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._recordingTemplateComboBox, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _editLinkLabel
            // 
            resources.ApplyResources(this._editLinkLabel, "_editLinkLabel");
            this._editLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            this._editLinkLabel.Name = "_editLinkLabel";
            this._editLinkLabel.TabStop = true;
            this._editLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._editLinkLabel_LinkClicked);
            // 
            // _recordingTemplateComboBox
            // 
            resources.ApplyResources(this._recordingTemplateComboBox, "_recordingTemplateComboBox");
            this._recordingTemplateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._recordingTemplateComboBox.FormattingEnabled = true;
            this._recordingTemplateComboBox.Name = "_recordingTemplateComboBox";
            this._recordingTemplateComboBox.SelectedIndexChanged += new EventHandler(this._recordingTemplateComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _additionalDevicesPanel
            // 
            resources.ApplyResources(this._additionalDevicesPanel, "_additionalDevicesPanel");
            this._additionalDevicesPanel.Name = "_additionalDevicesPanel";
            // 
            // LorvitorPSGTempalteSelectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._additionalDevicesPanel);
            this.Name = "LorvitorPSGTempalteSelectionPage";
            this.Load += new EventHandler(this.LorvitorPSGTempalteSelectionPage_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
