/*
 * Lets the user pick a room (when none is given) and a recording type, hosts a device-selection
 * control for that room, validates the chosen devices, and writes the choices into the shared
 * recording config on apply. The constructor fills the combo boxes and then assigns Room, whose
 * setter builds a RecordingDevicesControl and swaps it into the devices panel. Later room changes
 * rebuild that control, and recording-type changes switch devices and templates on or off inside
 * it. Validation runs both for IsValid and when leaving the page, reporting problems through the
 * error provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Settings;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.UI.Forms;
using BraneRix.UI.Core;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices
{
    public partial class OnlineRecordingTypeWizardPage : WizardPage
    {
        private readonly IWorkspace _workspace;
        private readonly bool _hasRecordingType;
        /// <summary>
        /// Set last in the constructor; the combo-box handlers check it so the selection events
        /// raised while the combos are filled during construction are ignored.
        /// </summary>
        private readonly bool _fullyLoaded;
        private readonly OnlineRecordingConfig _recordingConfig;
        private readonly IRecording _previousRecording;
        private RecordingDevicesControl _recordingDevicesControl;
        private Room _room;

        public OnlineRecordingTypeWizardPage(IWorkspace workspace,
            List<RecordingType> recordingTypes,
            RecordingType selectedRecordingType,
            OnlineRecordingConfig recordingConfig,
            Room selectedRoom,
            IRecording previousRecording)
        {
            _workspace = workspace;
            _recordingConfig = recordingConfig;
            InitializeComponent();
            // With no room supplied, the picker is shown and defaults to the last used room id
            // from local settings when it parses and resolves, otherwise to the first room, or
            // null if there are none.
            if (selectedRoom == null)
            {
                _roomPanel.Visible = true;
                var rooms = _workspace.Application.RoomAndDeviceManager.GetRooms(true);

                if (Guid.TryParse(LocalAppSettings.AppSettings.LastOnlineRecordingRoomId, out Guid guid))
                    selectedRoom = _workspace.Application.RoomAndDeviceManager.GetRoom(guid, true) ?? rooms.FirstOrDefault();
                else
                    selectedRoom = rooms.FirstOrDefault();

                InitializeRooms(rooms, selectedRoom);
            }
            else
                _roomPanel.Visible = false;

            // Recording types must be loaded before Room is assigned, because the Room setter
            // reads SelectedRecordingType to build the device controls.
            InitializeRecordingTypes(recordingTypes, selectedRecordingType);

            _previousRecording = previousRecording;
            // Assigning through the property builds the device controls; _previousRecording is set
            // first because the non-cloud path passes it along.
            Room = selectedRoom;

            // An empty type list makes every validation fail with the recording-type-required
            // error.
            _hasRecordingType = recordingTypes.Any();
            _fullyLoaded = true;
            if (Constants.Settings.CloudMode == Mode.CloudMode.Cloud)
                Description = Lorvitor.CommonStrings.Strings.InLabConfiguration;
        }

        /// <summary>
        /// Combines the included regular device controls and then the included video device
        /// controls, in that order.
        /// </summary>
        public List<DeviceInformation> DevicesInRecording
        {
            get
            {
                var devices = new List<DeviceInformation>();
                devices.AddRange(_recordingDevicesControl.GetDeviceControls().Where(ctrl => ctrl.DeviceIncluded).Select(ctrl => ctrl.DeviceInformation));
                devices.AddRange(_recordingDevicesControl.GetVideoDeviceControls().Where(ctrl => ctrl.DeviceIncluded).Select(ctrl => ctrl.DeviceInformation));
                return devices;
            }
        }

        public Room Room
        {
            get { return _room; }
            set
            {
                // Re-assigning the same room (compared by Id) or null over null returns early, so
                // the device controls are not rebuilt and the user's current inclusions survive.
                if ((_room == null && value == null) || (_room != null && value != null && _room.Id == value.Id))
                    return;

                _room = value;
                    
                // The cloud path is taken only when cloud mode is on and the adapter has config
                // data; otherwise controls are built from the workspace and the previous
                // recording.
                bool cloud = Constants.Settings.CloudMode == Mode.CloudMode.Cloud && _workspace.Application.OnlineRecordingAdapter.ConfigData != null;
                RecordingDevicesControl = cloud
                    ? OnlineRecordingUtilities.CreateDeviceControls(_room, SelectedRecordingType,
                        _workspace.Application.OnlineRecordingAdapter.ConfigData)
                    : OnlineRecordingUtilities.CreateDeviceControls(_workspace, _room, SelectedRecordingType, _previousRecording);

                // Tells the wizard the page state changed so it can re-evaluate validity.
                RaiseStatusChanged();
            }
        }

        public RecordingDevicesControl RecordingDevicesControl
        {
            get { return _recordingDevicesControl; }
            set
            {
                // The old control is unsubscribed before being discarded so it no longer raises
                // status changes, and the panel is cleared so it hosts exactly one device control.
                if (_recordingDevicesControl != null)
                    _recordingDevicesControl.DevicesUpdated -= RecordingDevicesControlOnDeviceAddedOrRemoved;

                _devicesPanel.Controls.Clear();
                _recordingDevicesControl = value;
                _recordingDevicesControl.Dock = System.Windows.Forms.DockStyle.Fill;
                _devicesPanel.Controls.Add(_recordingDevicesControl);

                _recordingDevicesControl.DevicesUpdated += RecordingDevicesControlOnDeviceAddedOrRemoved;
            }
        }

        /// <summary>
        /// Only regular device controls with a chosen template contribute; video devices contribute
        /// media profiles instead.
        /// </summary>
        public List<RecordingTemplate> RecordingTemplates
        {
            get
            {
                return _recordingDevicesControl.GetDeviceControls()
                                  .Where(control => control.SelectedRecordingTemplate != null)
                                  .Select(control => control.SelectedRecordingTemplate)
                                  .ToList();
            }
        }

        public List<MediaProfile> MediaProfiles
        {
            get
            {
                return _recordingDevicesControl.GetVideoDeviceControls()
                                  .Where(control => control.SelectedMediaProfile != null)
                                  .Select(control => control.SelectedMediaProfile)
                                  .ToList();
            }
        }

        public override void OnSetActive()
        {
        }

        public override bool IsValid => DeviceSetupValid();

        public override bool OnPageBecomingInactive()
        {
            return DeviceSetupValid();
        }

        /// <summary>
        /// Checks run in order: recording type, then presence of the device control (false with no
        /// error text), then the legality check; errors are cleared only when all pass.
        /// </summary>
        private bool DeviceSetupValid()
        {
            if (!_hasRecordingType || SelectedRecordingType == null)
            {
                _errorProvider.SetError(_recordingTypeComboBox, Strings.RecordingTypeRequired);
                return false;
            }

            if (_recordingDevicesControl == null)
                return false;

            string message;

            if (!OnlineRecordingUtilities.RecordingIsLegal(DevicesInRecording, RecordingTemplates, out message))
            {
                // The legality message is attached to the placeholder label rather than to a
                // specific control.
                _errorProvider.SetError(_errorProviderPlaceholder, message);
                return false;
            }
            _errorProvider.Clear();
            return true;
        }

        private void InitializeRecordingTypes(List<RecordingType> recordingTypes, RecordingType selectedRecordingType)
        {
            foreach (var recordingType in recordingTypes)
            {
                _recordingTypeComboBox.Items.Add(recordingType);
            }

            // The info tooltip is set only when a type was preselected; otherwise it appears after
            // the first user selection.
            if (selectedRecordingType != null)
            {
                _recordingTypeComboBox.SelectedItem = selectedRecordingType;
                _infoToolTip.SetToolTip(_recodingTypeInfoPictureBox, SelectedRecordingType.Description);
            }
        }

        private void InitializeRooms(IList<Room> rooms, Room selectedRoom)
        {
            foreach (var room in rooms)
            {
                _roomCombobox.Items.Add(room);
            }

            if (selectedRoom == null)
                return;

            _roomCombobox.SelectedItem = selectedRoom;
        }

        /// <summary>
        /// Applies the selected type's device-to-template map. A regular device is included only if
        /// its id, mapped to its first-gen id when one exists, is a key, and then gets that
        /// template; video devices match on their own id. Example: keys {A, B}, a device whose
        /// first-gen id is A is included with template map[A], while a device with id C is excluded
        /// and keeps its template.
        /// </summary>
        private void _recordingTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_fullyLoaded)
                return;

            if (_recordingDevicesControl == null)
                return;
            var deviceIdsForRecordingType = SelectedRecordingType.DeviceAndTemplateIds.Keys.ToList();

            foreach (var recordingDeviceControl in _recordingDevicesControl.GetDeviceControls())
            {
                var deviceId = PluginUtilities.GetFirstGenDeviceId(recordingDeviceControl.DeviceInformation.Id) ?? recordingDeviceControl.DeviceInformation.Id;
                var include = deviceIdsForRecordingType.Contains(deviceId);

                recordingDeviceControl.DeviceIncluded = include;
                if (SelectedRecordingType.DeviceAndTemplateIds.ContainsKey(deviceId))
                {
                    var recordingTemplateId = SelectedRecordingType.DeviceAndTemplateIds[deviceId];

                    recordingDeviceControl.SelectRecordingTemplate(recordingTemplateId);
                }
            }

            foreach (var control in _recordingDevicesControl.GetVideoDeviceControls())
            {
                var include = deviceIdsForRecordingType.Contains(control.DeviceInformation.Id);

                control.DeviceIncluded = include;
                if (SelectedRecordingType.DeviceAndTemplateIds.ContainsKey(control.DeviceInformation.Id))
                {
                    var recordingTemplateId = SelectedRecordingType.DeviceAndTemplateIds[control.DeviceInformation.Id];
                    control.SelectRecordingTemplate(recordingTemplateId);
                }
            }

            _infoToolTip.SetToolTip(_recodingTypeInfoPictureBox, SelectedRecordingType.Description);
        }

        /// <summary>
        /// Non-Room items are ignored; drawing is suspended while the Room setter replaces the
        /// device control in the panel.
        /// </summary>
        private void _roomCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_fullyLoaded || _recordingDevicesControl == null)
                return;

            var item = _roomCombobox.SelectedItem;
            var room = item as Room;

            if (room == null)
                return;

            this.SuspendDrawingWhile(()
                =>
                {
                    Room = room;
                });
        }

        /// <summary>
        /// Null when nothing is selected in the combo box.
        /// </summary>
        private RecordingType SelectedRecordingType => (RecordingType) _recordingTypeComboBox.SelectedItem;

        private void RecordingDevicesControlOnDeviceAddedOrRemoved(object sender, EventArgs eventArgs)
        {
            RaiseStatusChanged();
        }

        /// <summary>
        /// Every selected template is tagged with the serialized recording type before the config
        /// receives the type, included devices, media profiles and templates; base.OnApply runs
        /// last.
        /// </summary>
        public override void OnApply()
        {
            foreach (var recordingTemplate in RecordingTemplates)
            {
                recordingTemplate.Properties["SerializedRecordingType"] = SelectedRecordingType.Serialize();
            }

            _recordingConfig.RecordingType = SelectedRecordingType;
            _recordingConfig.SetDevicesInRecording(DevicesInRecording);
            _recordingConfig.SetMediaProfiles(MediaProfiles);
            _recordingConfig.SetRecordingTemplates(RecordingTemplates);

            base.OnApply();
        }
    }
}
