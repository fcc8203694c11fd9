/*
 * Lists the recording types of one kind for the current device, lets the user pick one, and builds
 * an editor control for each additional device channel that the matching template carries. On load
 * it fills the combo box and, when the context's template came from a device, remembers that
 * template's per-device pin and Bluetooth IDs and reselects its saved recording type. Each
 * selection change rebuilds the additional-device controls and the sensor diagram. When the page
 * loses focus, OnApply writes the chosen template, the valid device details and the serialized
 * recording type back into the shared DeviceUIContext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW;
using QuadeZo.QuadeZo;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.Common
{
    public class LorvitorAmbulatoryRecordingTypeSelectionPage : WizardPage
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof (LorvitorAmbulatoryRecordingTypeSelectionPage));
        private readonly DeviceUIContext _context;
        private readonly RecordingTypeEnum _recordingTypeEnum;
        /// <summary>
        /// When true, OnApply removes the light channel from the template it stores in the context.
        /// </summary>
        private readonly bool _isSilvertopHardware;
        private IDownloadDevice _downloadDevice;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _recordingTemplateLabel;

        private TableLayoutPanel tableLayoutPanel2;
        private ComboBox _recordingTypeComboBox;
        private Label label1;
        private Panel _additionalDevicesPanel;
        private PictureBox _recordingTypeInfoPictureBox;
        private ToolTip _infoToolTip;
        private SensorPlacementDiagram _devicePropertiesControl;
        /// <summary>
        /// Handed unchanged to every SelectAndEditAdditionalDevice created for the selected
        /// template.
        /// </summary>
        private readonly CancellationToken _cancelPairingToken;
        /// <summary>
        /// One control per SPP channel of the selected template, rebuilt on every selection change
        /// and read by IsValid and OnApply.
        /// </summary>
        private readonly List<SelectAndEditAdditionalDevice> _additionalDevices = new List<SelectAndEditAdditionalDevice>();
        /// <summary>
        /// Filled once on load from a device-sourced template. Dictionary.Add throws if two of its
        /// SPP channels share a device ID.
        /// </summary>
        private readonly Dictionary<string, KnownDevices> _knownDevices = new Dictionary<string, KnownDevices>();
        private class KnownDevices
        {
            public String PinNumber;
            public String BluetoothID;
        }

        /// <summary>
        /// InitializeComponent runs first because it wires the Load and SelectedIndexChanged
        /// handlers that the rest of the page relies on.
        /// </summary>
        public LorvitorAmbulatoryRecordingTypeSelectionPage(DeviceUIContext context,
            RecordingTypeEnum recordingTypeEnum,
            IDownloadDevice downloadDevice,
            CancellationToken cancelPairingToken,
            bool isSilvertop = false)
        {
            InitializeComponent();

            _cancelPairingToken = cancelPairingToken;

            _context = context;
            _recordingTypeEnum = recordingTypeEnum;
            _downloadDevice = downloadDevice;

            Title =  Strings.RecordingType;
            Description = Strings.RecordingType;

            _isSilvertopHardware = isSilvertop;
        }

        /// <summary>
        /// A selected type counts as valid even if no template resolves for it; only an unselected
        /// combo box or an invalid device control blocks the wizard.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (_additionalDevices.Any((control => !control.IsValid())))
                    return false;

                return SelectedRecordingType != null;
            }
        }

        /// <summary>
        /// Applying on every exit keeps the context in step with the page whichever way the user
        /// leaves it.
        /// </summary>
        public override void OnKillActive()
        {
            base.OnKillActive();

            OnApply();
        }

        public override void OnApply()
        {
            if (SelectedRecordingTemplate == null)
                return;

            // The template comes from the device manager's shared list, so its SPP channels are
            // cleared and then re-added only for valid device controls, each carrying the pin and
            // Bluetooth ID entered on the page.
            SelectedRecordingTemplate.ClearSppChannelsFromTemplate();

            foreach (var device in _additionalDevices)
            {
                if (device.IsValid())
                {
                    device.Template.PinNumber = device.PinNumber;
                    device.Template.BluetoothID = device.BluetoothID;
                    
                    SelectedRecordingTemplate.SPPChannels.Add(device.Template);
                }
            }

            // Reapplying the template already in the context keeps that template's properties:
            // they are cloned before the swap and then added to the selected template, so earlier
            // values are not lost.
            if (_context.RecordingTemplate != null && String.Equals(_context.RecordingTemplate.Name, SelectedRecordingTemplate.Name))
            {
                var bag = _context.RecordingTemplate.Properties.Clone();
                _context.RecordingTemplate = SelectedRecordingTemplate;
                _context.RecordingTemplate.Properties.Add(bag);
            }
            else
            {
                _context.RecordingTemplate = SelectedRecordingTemplate;
            }

            if (_isSilvertopHardware)
            {
                // hack to remove light channel for silvertop hardware
                var lightChannel = _context.RecordingTemplate.Channels.Find(SignalTypes.Light);
                if (lightChannel != null)
                    _context.RecordingTemplate.Channels.Remove(lightChannel);
            }

            // Read back by SelectDeviceRecordingTypeIfExists on a later load to reselect this
            // type.
            _context.RecordingTemplate.Properties["SerializedRecordingType"] = SelectedRecordingType.Serialize();
        }

        private RecordingType SelectedRecordingType
        {
            get { return _recordingTypeComboBox.SelectedItem as RecordingType; }
            set { _recordingTypeComboBox.SelectedItem = value; }
        }

        /// <summary>
        /// Looked up on every access by ID; null when no template in the device manager matches.
        /// </summary>
        private RecordingTemplate SelectedRecordingTemplate
        {
            get { return _context.DeviceManager.Templates.Items.FirstOrDefault(template => template.TemplateID == SelectedRecordingTemplateId); }
        }

        private string DeviceTypeId
        {
            get { return _context.DeviceID; }
        }

        /// <summary>
        /// Maps the selected type to a template ID through its device-to-template table. If the
        /// fallback device ID has no entry, the device UI plugin's virtual device IDs are tried in
        /// order, for example virtual IDs [A, B] with only B mapped yield B's template ID. Returns
        /// null when nothing matches.
        /// </summary>
        private string SelectedRecordingTemplateId
        {
            get
            {
                if (SelectedRecordingType == null)
                    return null;

                var deviceId = LorvitorDeviceUtilities.GetDeviceFallBackId(DeviceTypeId);
                var containsKey = SelectedRecordingType.DeviceAndTemplateIds.ContainsKey(deviceId);
                if (!containsKey)
                {
                    var deviceUiPlugin = AppUtilities.GetDeviceUiPlugin(deviceId);

                    var virtualDeviceIDs = deviceUiPlugin?.VirtualDeviceIDs;
                    if (virtualDeviceIDs != null && virtualDeviceIDs.Count > 0)
                    {
                        deviceId = virtualDeviceIDs.FirstOrDefault((x => SelectedRecordingType.DeviceAndTemplateIds.ContainsKey(x)));
                        containsKey = deviceId != null;
                    }
                }

                if (!containsKey)
                    return null;
               
                return SelectedRecordingType.DeviceAndTemplateIds[deviceId];
            }
        }

        private void LorvitorPSGTemplateSelectionPage_Load(object sender, EventArgs e)
        {
            var recordingTypes = _context.Workspace.Application.RecordingTypeManager.GetRecordingTypes()
                .Where((t => t.Type == _recordingTypeEnum)).ToArray();

            // For this device, recording types whose analysis protocol contains the body sleep
            // detector are dropped by matching the protocol name against the type's AnalysisName.
            if (_context.DeviceID == "TelmeTec.T3Device")
            {
                var analysisProtocols = _context.Workspace.Application.AnalysisProtocolManager.Protocols.List();

                var protocolsWithBodySleep = analysisProtocols.Where(p => p.DetectorEntries.Any(d => d.Name == "Lorvitor.BodySleepDetector"))
                    .Select(p => p.Name);

                recordingTypes = recordingTypes.Where(t => !protocolsWithBodySleep.Contains(t.AnalysisName)).ToArray();
            }

            foreach (var recordingType in recordingTypes)
            {
                _recordingTypeComboBox.Items.Add(recordingType);
            }


            // Pins and Bluetooth IDs are gathered before the saved type is reselected, because
            // that selection fires SelectedIndexChanged, which copies them into the new device
            // controls.
            if (_context.RecordingTemplate != null && _context.RecordingTemplate.IsFromDevice)
            {
                foreach (var deivce in _context.RecordingTemplate.SPPChannels)
                {
                    _knownDevices.Add(deivce.DeviceID, new KnownDevices()
                    {
                        BluetoothID = deivce.BluetoothID,
                        PinNumber = deivce.PinNumber
                    });
                }
                SelectDeviceRecordingTypeIfExists(recordingTypes);
            }
        }

        /// <summary>
        /// Matches by name using a current-culture, case-sensitive comparison; when there is no
        /// saved type or no match, the combo box stays unselected.
        /// </summary>
        private void SelectDeviceRecordingTypeIfExists(IEnumerable<RecordingType> allRecordingTypesForDevice)
        {
            if (_context.RecordingTemplate.Properties.ValueExists("SerializedRecordingType"))
            {
                var deserializedRecordingType = RecordingType.Deserialize((string)_context.RecordingTemplate.Properties["SerializedRecordingType"]);
                var templateRecordingType = allRecordingTypesForDevice.FirstOrDefault((rt => string.Equals(rt.Name, deserializedRecordingType.Name, StringComparison.CurrentCulture)));

                if (templateRecordingType != null)
                {
                    SelectedRecordingType = templateRecordingType;
                }
            }
        }

        private void _recordingTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Handlers are detached before the list is cleared so discarded controls no longer
            // raise status changes on this page.
            foreach (var additionalDevice in _additionalDevices)
            {
                additionalDevice.PinChanged -= DeviceStatusChanged;
                additionalDevice.PairingStatusChanged -= DeviceStatusChanged;
            }
            _additionalDevices.Clear();
            _additionalDevicesPanel.Controls.Clear();

            if (SelectedRecordingType == null)
                return;

            _infoToolTip.SetToolTip(_recordingTypeInfoPictureBox, SelectedRecordingType.Description);

            if (SelectedRecordingTemplate != null)
            {
                // Adds the selected type's channels to the shared template, so the loop below sees
                // them.
                SelectedRecordingTemplate.AddSppChannelsToTemplate(SelectedRecordingType);

                foreach (var device in SelectedRecordingTemplate.SPPChannels)
                {
                    // On the listed download devices this oximeter ID is rewritten in the channel
                    // itself before the plugin lookups, so the plugins and the stored template use
                    // the BLE variant.
                    if (device.DeviceID == "TelmeTec.Elratro3150Oximeter")
                    {
                        if (_context.Workspace.SelectedDownloadDeviceInfo.Id == "TelmeTec.T3SDevice" || _context.Workspace.SelectedDownloadDeviceInfo.Id == "TelmeTec.A1SDevice")
                        {
                            device.DeviceID = "TelmeTec.Elratro3150BLEOximeter";
                        }
                    }

                    var devicePlugin = PluginUtilities.GetDevicePlugin(device.DeviceID);
                    var deviceUiPlugin = AppUtilities.GetDeviceUiPlugin(device.DeviceID);

                    // A remembered pin always replaces the channel's pin, while a remembered
                    // Bluetooth ID is used only when the channel has none.
                    if (_knownDevices.ContainsKey(device.DeviceID))
                    {
                        device.PinNumber = _knownDevices[device.DeviceID].PinNumber;
                        if (String.IsNullOrEmpty(device.PinNumber))
                        {
                            device.PinNumber = _knownDevices[device.DeviceID].PinNumber;
                        }
                        if (String.IsNullOrEmpty(device.BluetoothID))
                        {
                            device.BluetoothID = _knownDevices[device.DeviceID].BluetoothID;
                        }
                    }

                    // Identification mode comes from the channel's device plugin, but the T3
                    // device always uses automatic identification.
                    var identificationType = devicePlugin.IdentificationType(DeviceTypeId);
                    var hasDeviceModel = devicePlugin.RequiresDock;
                    var allowsSearching = devicePlugin.DevicePairingPossible;

                    // hack to get around the templates being given to the device selector correctly in v4 in repository
                    if (DeviceTypeId == "TelmeTec.T3Device")
                        identificationType = DeviceIdentificationType.Auto;

                    var p = new SelectAndEditAdditionalDevice(identificationType, allowsSearching, hasDeviceModel, _downloadDevice, device, devicePlugin.Name,deviceUiPlugin.SmallImage, _cancelPairingToken) {Dock = DockStyle.Top};
                    p.PinChanged += DeviceStatusChanged;
                    p.PairingStatusChanged += DeviceStatusChanged;
                    _additionalDevices.Add(p);
                    _additionalDevicesPanel.Controls.Add(p);
                    // Moving each new control to index 0 puts it last in docking order, so
                    // top-docked controls should stack in the order of SPPChannels.
                    _additionalDevicesPanel.Controls.SetChildIndex(p, 0);
                }
            }

            // Runs even when no template resolved, passing null to the diagram; raising status
            // afterwards makes the wizard re-read IsValid.
            UpdateSensorUI(SelectedRecordingTemplate);
            RaiseStatusChanged();
        }

        private void UpdateSensorUI(RecordingTemplate selectedTemplate)
        {
            _devicePropertiesControl.SetTemplate(selectedTemplate);
        }

        /// <summary>
        /// Pin and pairing changes can change IsValid, so both are forwarded as a status change.
        /// </summary>
        private void DeviceStatusChanged(object sender, EventArgs e)
        {
            RaiseStatusChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout, text and images come from the form's resources; the handlers wired here make the
        /// page's behaviour depend on this running before anything else.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(LorvitorAmbulatoryRecordingTypeSelectionPage));
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            _recordingTypeInfoPictureBox = new PictureBox();
            _recordingTemplateLabel = new Label();
            _recordingTypeComboBox = new ComboBox();
            label1 = new Label();
            _additionalDevicesPanel = new Panel();
            _infoToolTip = new ToolTip(components);
            _devicePropertiesControl = new SensorPlacementDiagram();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)_recordingTypeInfoPictureBox).BeginInit();
            SuspendLayout();

            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 1);
            tableLayoutPanel1.Controls.Add(label1, 0, 3);
            tableLayoutPanel1.Controls.Add(_additionalDevicesPanel, 0, 4);
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(_recordingTypeInfoPictureBox, 0, 1);
            tableLayoutPanel2.Controls.Add(_recordingTemplateLabel, 0, 0);
            tableLayoutPanel2.Controls.Add(_recordingTypeComboBox, 0, 1);
            tableLayoutPanel2.Name = "tableLayoutPanel2";

            resources.ApplyResources(_recordingTypeInfoPictureBox, "_recordingTypeInfoPictureBox");
            _recordingTypeInfoPictureBox.Cursor = Cursors.Hand;
            _recordingTypeInfoPictureBox.Name = "_recordingTypeInfoPictureBox";
            _recordingTypeInfoPictureBox.TabStop = false;

            resources.ApplyResources(_recordingTemplateLabel, "_recordingTemplateLabel");
            _recordingTemplateLabel.Name = "_recordingTemplateLabel";

            resources.ApplyResources(_recordingTypeComboBox, "_recordingTypeComboBox");
            _recordingTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _recordingTypeComboBox.FormattingEnabled = true;
            _recordingTypeComboBox.Name = "_recordingTypeComboBox";
            _recordingTypeComboBox.SelectedIndexChanged += _recordingTypeComboBox_SelectedIndexChanged;

            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";

            resources.ApplyResources(_additionalDevicesPanel, "_additionalDevicesPanel");
            _additionalDevicesPanel.Name = "_additionalDevicesPanel";

            resources.ApplyResources(_devicePropertiesControl, "_devicePropertiesControl");
            _devicePropertiesControl.Name = "_devicePropertiesControl";

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_devicePropertiesControl);
            Controls.Add(tableLayoutPanel1);
            Name = "LorvitorAmbulatoryRecordingTypeSelectionPage";
            Load += LorvitorPSGTemplateSelectionPage_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)_recordingTypeInfoPictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
