/*
 * Wizard page for the T3 device that lists recording templates, lets the user pick or edit one,
 * and shows the additional serial-port devices of the chosen template for pin entry. On Load the
 * combo box is filled, first with a template read from the device (whose device pins and Bluetooth
 * IDs go into _knownDevices), then with stored templates, and index 0 is selected. The
 * SelectedIndexChanged handler copies the selection into the shared context, rebuilds one device
 * control per SPP channel prefilled from _knownDevices, and refreshes the sensor panel. IsValid
 * combines the combo selection with each device control, and leaving the page runs OnApply, which
 * writes valid pins back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.T3
{
    /// <summary>
    /// Provides a wizard page for selecting an device template
    /// </summary>
    public class LorvitorT3TemplateSelectionPage : WizardPage
    {
        /// <summary>
        /// Context shared with the wizard; its RecordingTemplate is replaced by a fresh clone each
        /// time the selection changes.
        /// </summary>
        private readonly DeviceUIContext _context;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _recordingTemplateLabel;
        private TableLayoutPanel tableLayoutPanel2;
        private LinkLabel _editLinkLabel;
        private ComboBox _recordingTemplateComboBox;
        private Label label1;
        private Panel _additionalDevicesPanel;
        private T3DeviceProperties _devicePropertiesControl;
        /// <summary>
        /// One control per SPP channel of the current template, rebuilt on every selection change.
        /// </summary>
        private readonly List<SelectAndEditAdditionalDevice> _additionalDevices = new List<SelectAndEditAdditionalDevice>();

        /// <summary>
        /// Pins and Bluetooth IDs keyed by device ID, filled only from a template read from the
        /// device; Add throws if two SPP channels share a device ID.
        /// </summary>
        private readonly Dictionary<string, KnownDevices> _knownDevices = new Dictionary<string, KnownDevices>();
        private class KnownDevices
        {
            public string PinNumber;
            public string BluetoothID;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LorvitorT3TemplateSelectionPage"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public LorvitorT3TemplateSelectionPage(DeviceUIContext context)
        {
            InitializeComponent();
            
            _context = context;

            Title = BraneRix.CommonStrings.Strings.Configuration;
            Description = BraneRix.CommonStrings.Strings.LorvitorT3_ConfigurationDescription;
        }

        /// <summary>
        /// Gets a value indicating whether the wizard pages conditions have been met
        /// </summary>
        /// <value><c>true</c> if all required information is present; otherwise, <c>false</c>.</value>
        public override bool IsValid
        {
            get
            {
                // Any invalid device control blocks the page; with no SPP channels only the combo
                // selection matters.
                if (_additionalDevices.Any(control => control.IsValid() == false))
                    return false;

                return _recordingTemplateComboBox.SelectedIndex >= 0;
            }
        }

        /// <summary>
        /// Allows the page to perform validation
        /// </summary>
        public override void OnKillActive()
        {
            base.OnKillActive();
            // Changes are committed whenever the page is left.
            OnApply();
        }

        /// <summary>
        /// Provides a central location for committing changes (after validation)
        /// </summary>
        public override void OnApply()
        {
            // Without a selected template nothing is committed.
            RecordingTemplate template = _recordingTemplateComboBox.SelectedItem as RecordingTemplate;
            if (template == null)
                return;

            foreach (SelectAndEditAdditionalDevice device in _additionalDevices)
            {
                // Only controls that pass validation write their pin into the template object they
                // hold.
                if (device.IsValid())
                    device.Template.PinNumber = device.PinNumber;
            }
        }

        void LorvitorPSGTempalteSelectionPage_Load(object sender, EventArgs e)
        {
            // Without an application the combo stays empty, so IsValid stays false.
            if (_context.Application != null)
            {
                // Include current device if plugin version is different, 022E2558-A1BF-4a7a-963E-067B4B4CE083
                if (_context.RecordingTemplate != null && _context.RecordingTemplate.IsFromDevice)
                {
                    // The device's own template is added first so it becomes the default at index
                    // 0.
                    _recordingTemplateComboBox.Items.Add(_context.RecordingTemplate);

                    foreach (SPPTemplate spp in _context.RecordingTemplate.SPPChannels)
                    {
                        _knownDevices.Add(spp.DeviceID, new KnownDevices() { BluetoothID = spp.BluetoothID, PinNumber = spp.PinNumber });
                    }
                }

                foreach (RecordingTemplate template in _context.Application.DeviceManager.Templates.FindForDevice("TelmeTec.T3Device"))
                {
                    _recordingTemplateComboBox.Items.Add(template);
                }

                // Setting SelectedIndex raises SelectedIndexChanged, which builds the device
                // controls for the first template.
                if (_recordingTemplateComboBox.Items.Count > 0)
                    _recordingTemplateComboBox.SelectedIndex = 0;
            }
        }

        void _recordingTemplateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_recordingTemplateComboBox.SelectedIndex < 0)
                return;

            RecordingTemplate template = _recordingTemplateComboBox.SelectedItem as RecordingTemplate;
            if (template != null)
            {
                // A clone goes into the context so later edits do not change the combo item.
                _context.RecordingTemplate = template.Clone();
                _editLinkLabel.Enabled = _recordingTemplateComboBox.SelectedIndex >= 0;


                // Handlers are detached before the list is cleared so discarded controls stop
                // raising status changes.
                foreach (SelectAndEditAdditionalDevice control in _additionalDevices)
                {
                    control.PinChanged -= PinChanged;
                }

                _additionalDevices.Clear();
                _additionalDevicesPanel.Controls.Clear();
                foreach (SPPTemplate spp in _context.RecordingTemplate.SPPChannels)
                {
                    IPlugin plugin = _context.Application.Plugins.Find(spp.DeviceID);
                    IDeviceUIPlugin deviceUI = _context.Application.DeviceManager.Devices.FindUI(spp.DeviceID);
                    IVirtualDevice dev = ((IDevicePlugin) plugin).CreateDevice() as IVirtualDevice;

                    // Pins from the device template override the stored pin; a Bluetooth ID is
                    // only filled when the device needs one and none is set.
                    if(_knownDevices.ContainsKey(spp.DeviceID))
                    {
                        spp.PinNumber = _knownDevices[spp.DeviceID].PinNumber;

                        if (dev.RequiresBluetoothID && String.IsNullOrEmpty(spp.BluetoothID))
                            spp.BluetoothID = _knownDevices[spp.DeviceID].BluetoothID;
                    }

                    // Each control gets a DummyVirtualDevice rather than the created device, so it
                    // always asks for a pin and never for a Bluetooth ID.
                    var control = new SelectAndEditAdditionalDevice(new DummyVirtualDevice(), spp, plugin.Name, deviceUI.SmallImage) { Dock = DockStyle.Top };
                    control.PinChanged += PinChanged;
                    _additionalDevices.Add(control);
                    _additionalDevicesPanel.Controls.Add(control);
                    // Top-docked controls stack in reverse index order, so moving each new one to
                    // index 0 keeps them listed top-down in channel order.
                    _additionalDevicesPanel.Controls.SetChildIndex(control, 0);
                }

                UpdateSensorUI(_context.RecordingTemplate);
            }

            RaiseStatusChanged();
        }

        void UpdateSensorUI(RecordingTemplate selectedTemplate)
        {
            // All flags are reset first, then set again only for channels and devices present in
            // the template.
            _devicePropertiesControl.ResetAll();

            if (selectedTemplate == null)
                return;

            if (selectedTemplate.Channels.ContainsName("EXG1"))
            {
                var exgChannel = selectedTemplate.Channels.FindByName("EXG1");
                _devicePropertiesControl.Exg1Label = exgChannel.Label;
                _devicePropertiesControl.Exg1Channel = true;
            }

            if (selectedTemplate.Channels.ContainsName("EXG2"))
            {
                var exgChannel = selectedTemplate.Channels.FindByName("EXG2");
                _devicePropertiesControl.Exg2Label = exgChannel.Label;
                _devicePropertiesControl.Exg2Channel = true;
            }

            if (selectedTemplate.Channels.ContainsName("Pressure"))
                _devicePropertiesControl.NasalPressure = true;
            if (selectedTemplate.Channels.ContainsName("MaskPressure"))
                _devicePropertiesControl.MaskPressure = true;

            if (selectedTemplate.Channels.ContainsName("Audio"))
                _devicePropertiesControl.SnoreSoundChannel = true;

            // Either oximeter model turns on the same oximeter flag.
            if (selectedTemplate.SPPChannels.ContainsDeviceID("TelmeTec.Elratro3150Oximeter") ||
                selectedTemplate.SPPChannels.ContainsDeviceID("TelmeTec.Elratro4100Oximeter"))
                _devicePropertiesControl.OximeterDevice = true;
            if (selectedTemplate.SPPChannels.ContainsDeviceID("TelmeTec.ElratroRespSense"))
                _devicePropertiesControl.ETCO2Device = true;

            
        }

        void PinChanged(object sender, EventArgs e)
        {
            // Lets the wizard re-query IsValid after a pin edit.
            RaiseStatusChanged();    
        }

        void OnTextChanged(object sender, EventArgs e)
        {
            RaiseStatusChanged();
        }

        void _editLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            RecordingTemplate template = _recordingTemplateComboBox.SelectedItem as RecordingTemplate;
            if (template == null)
                return;

            // The edit works on a clone, so the listed template stays unchanged if the dialog is
            // cancelled.
            RecordingTemplate workingTemplate = template.Clone();

            // rename template to describe it was modified
            if (!workingTemplate.Properties.ValueExists("modified", typeof(bool)))
                workingTemplate.Name = template.Name + String.Format(" ({0})", BraneRix.CommonStrings.Strings.modified);

            // A new ID and the "modified" flag mark the copy; the name suffix is added only when
            // the source was not already marked.
            workingTemplate.TemplateID = Guid.NewGuid().ToString();
            workingTemplate.Properties["modified"] = true;

            using (LorvitorT3RecordingTemplateWizard wiz = new LorvitorT3RecordingTemplateWizard(_context.Workspace, workingTemplate, true, null))
            {
                // On OK, the first entry marked "modified" is removed and the edited copy is added
                // and selected, which raises SelectedIndexChanged and rebuilds the device
                // controls.
                if (wiz.ShowDialog(this) == DialogResult.OK)
                {
                    // remove old one
                    foreach (RecordingTemplate templ in _recordingTemplateComboBox.Items.Cast<RecordingTemplate>().Where(item => item.Properties.ValueExists("modified", typeof(bool))))
                    {
                        if (templ.Properties.ValueExists("modified", typeof(bool)))
                        {
                            _recordingTemplateComboBox.Items.Remove(templ);
                            break;
                        }
                    }


                    _recordingTemplateComboBox.Items.Add(workingTemplate);
                    _recordingTemplateComboBox.SelectedItem = workingTemplate;
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorT3TemplateSelectionPage));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._recordingTemplateLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._editLinkLabel = new System.Windows.Forms.LinkLabel();
            this._recordingTemplateComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._additionalDevicesPanel = new System.Windows.Forms.Panel();
            this._devicePropertiesControl = new BraneRix.Devices.AlsaVia.T3.T3DeviceProperties();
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
            this.tableLayoutPanel1.Controls.Add(this._additionalDevicesPanel, 0, 4);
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
            this._editLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._editLinkLabel.Name = "_editLinkLabel";
            this._editLinkLabel.TabStop = true;
            this._editLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._editLinkLabel_LinkClicked);
            // 
            // _recordingTemplateComboBox
            // 
            resources.ApplyResources(this._recordingTemplateComboBox, "_recordingTemplateComboBox");
            this._recordingTemplateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._recordingTemplateComboBox.FormattingEnabled = true;
            this._recordingTemplateComboBox.Name = "_recordingTemplateComboBox";
            this._recordingTemplateComboBox.SelectedIndexChanged += new System.EventHandler(this._recordingTemplateComboBox_SelectedIndexChanged);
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
            // _devicePropertiesControl
            // 
            resources.ApplyResources(this._devicePropertiesControl, "_devicePropertiesControl");
            this._devicePropertiesControl.ETCO2Device = false;
            this._devicePropertiesControl.Exg1Channel = false;
            this._devicePropertiesControl.Exg1Label = "";
            this._devicePropertiesControl.Exg1Type = null;
            this._devicePropertiesControl.Exg2Channel = false;
            this._devicePropertiesControl.Exg2Label = "";
            this._devicePropertiesControl.Exg2Type = null;
            this._devicePropertiesControl.LeftLegDevice = true;
            this._devicePropertiesControl.MaskPressure = false;
            this._devicePropertiesControl.Name = "_devicePropertiesControl";
            this._devicePropertiesControl.NasalPressure = true;
            this._devicePropertiesControl.OximeterDevice = true;
            this._devicePropertiesControl.RespiratoryDevice = true;
            this._devicePropertiesControl.RightLegDevice = true;
            this._devicePropertiesControl.SnoreSoundChannel = true;
            // 
            // LorvitorT3TemplateSelectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._devicePropertiesControl);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LorvitorT3TemplateSelectionPage";
            this.Load += new System.EventHandler(this.LorvitorPSGTempalteSelectionPage_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Nested type: DummyVirtualDevice

        /// <summary>
        /// Device passed to each additional-device control; it reports that a pin is required and a
        /// Bluetooth ID is not, returns no serial decoder and leaves SupportedDevices null.
        /// </summary>
        class DummyVirtualDevice : IVirtualDevice
        {
            #region IVirtualDevice Members

            public string[] SupportedDevices { get; private set; }

            public object GetSerialDecoder()
            {
                return null;
            }


            public bool RequiresPinNumber
            {
                get { return true; }
            }
            public bool RequiresBluetoothID
            {
                get { return false; }
            }

            #endregion
        }
        #endregion

    }
}
