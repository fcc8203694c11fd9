/*
 * Static helpers for starting an online recording. They check that the chosen devices and
 * templates can be recorded, prepare the templates for a room built around an access point,
 * collect extra XML payloads, and build the device-selection rows of the recording UI.
 * RecordingIsLegal builds a temporary room from the device list to check its topology before it
 * checks templates device by device. UpdateRecordingTemplates and GetAdditionalFiles look for the
 * access point by the TelmeTec.A1OnlineDevice ID first and fall back to TelmeTec.A1SOnlineDevice.
 * Template matching by first-generation device ID also accepts templates stored under
 * TelmeTec.A1SASVirtualDevice when the ID is TelmeTec.A1OnlineDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.DeviceSupport;
using Lorvitor.DataManagementFW;
using Lorvitor.DeviceFrameworkFW;
using Lorvitor.Rooms;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices
{
    public class OnlineRecordingUtilities
    {
        /// <summary>
        /// Used only by GetAdditionalFiles, to log failures while it builds the file contents.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(OnlineRecordingUtilities));
        
        /// <summary>
        /// Checks run in a fixed order, and the first one that fails sets errorMessage and returns
        /// false: an empty device list, more than one TxLink device, an unconnectable device, the
        /// access-point firmware check, then a device missing its template. Example: two devices
        /// with IDs TelmeTec.ResMedTxLink and TelmeTec.ResMedTxLink2 count as two and fail the
        /// second check. On success errorMessage is the empty string.
        /// </summary>
        public static bool RecordingIsLegal(List<DeviceInformation> devicesInRecording,
            List<RecordingTemplate> recordingTemplatesInRecording, out string errorMessage)
        {
            if (devicesInRecording.Count == 0)
            {
                errorMessage = Strings.NoDevicesInRecording;
                return false;
            }

            if (devicesInRecording.Where(d => d.Id == "TelmeTec.ResMedTxLink" || d.Id == "TelmeTec.ResMedTxLink2").Count() > 1)
            {
                errorMessage = Strings.OnlyOneTxLinkDeviceCanStreamAtATime;
                return false;
            }
            
            // The room exists only to be inspected by the two checks below, so it gets an empty
            // Guid and an empty name and is not returned.
            IRoom room = CreateRecordingRoom(devicesInRecording, Guid.Empty, string.Empty);
            if (DeviceConnectionHasError(room, out errorMessage))
            {
                return false;    
            }

            if (RequiredAccessPointFirmwareVersionIsInvalid(room, out errorMessage))
            {
                return false;
            }

            // Only devices whose UI plugin reports the HasTemplates capability need a template. A
            // device with no UI plugin is skipped here.
            foreach (DeviceInformation device in devicesInRecording)
            {
                string firstGenerationDeviceId;

                IDeviceUIPlugin plugin = AppUtilities.GetDeviceUiPlugin(device.Id);
                if (plugin != null && 
                    (plugin.Caps & DeviceCaps.HasTemplates) == DeviceCaps.HasTemplates)
                {
                    // Templates are keyed by first-generation device ID, so a newer device model
                    // is satisfied by a template stored under its first-generation ID.
                    firstGenerationDeviceId = PluginUtilities.GetFirstGenDeviceId(device.Id);

                    bool hasTemplate = recordingTemplatesInRecording.Any(template => template.DeviceType == firstGenerationDeviceId);
                    
                    //Check for legacy A1 virtual device ID
                    if (!hasTemplate && firstGenerationDeviceId == "TelmeTec.A1OnlineDevice")
                    {
                        hasTemplate = recordingTemplatesInRecording.Any(template => template.DeviceType == "TelmeTec.A1SASVirtualDevice");
                    }
                    
                    if (!hasTemplate)
                    {
                        errorMessage = string.Format(Strings.DeviceRequiresTemplate, device.TypeName);
                        return false;    
                    }
                }
            }

            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Returns true when the room builder left at least one device without a parent. Only the
        /// first orphan's name goes into the message, even when there are several.
        /// </summary>
        private static bool DeviceConnectionHasError(IRoom room, out string errorMessage)
        {
            if (!room.OrphanDevices.Any())
            {
                errorMessage = string.Empty;
                return false;
            }
            
            IRoomDevice device = room.OrphanDevices.First();

            errorMessage = string.Format(Strings.DeviceCannotConnectToAnotherDevice, device.DeviceName);
            return true;
        }
        
        /// <summary>
        /// Returns true when the check fails. A room without the access point ID passes, as no
        /// firmware check applies. If the firmware string cannot be parsed, the result stays true and
        /// the recording is refused.
        /// </summary>
        private static bool RequiredAccessPointFirmwareVersionIsInvalid(IRoom room, out string errorMessage)
        {
            //Strategy: Check a room for a C1 and a R40. If we find a R40, make sure the C1 has the right firmware version.
            IRoomDevice accessPoint = room.Devices.FirstOrDefault(d => d.DeviceId == "TelmeTec.LorvitorC1AccessPoint");
            if (accessPoint == null)
            {
                errorMessage = string.Empty;
                return false;
            }

            // ChildDevices may be null; ?. then yields null, and the check passes as if no
            // Lifelines.NeuroR40 were attached.
            IRoomDevice r40 = accessPoint.ChildDevices?.FirstOrDefault(d => d.DeviceId == "Lifelines.NeuroR40");
            if (r40 == null)
            {
                errorMessage = string.Empty;
                return false;
            }

            bool isValid = true;

            if (Version.TryParse(accessPoint.DeviceInformation.FirmwareVersion, out var firmwareVersion))
            {
                // Here isValid ends up true when the parsed firmware is older than the required
                // version, which means the check fails and the update message is set. Firmware
                // equal to or newer than the required version gives false and an empty message.
                isValid = firmwareVersion < LorvitorDeviceConstants.Versions.RequiredC1FirmwareForLifelinesR40;
            }

            errorMessage = isValid ? Strings.LifelinesR40RequiresC1FirmwareUpdate : string.Empty;
            
            return isValid;
        }

        /// <summary>
        /// Every template is stamped with recordingId first, even when no access point or matching
        /// template is found. When both exist, the matching template is changed in place. If a
        /// Lifelines.NeuroR40 device is in the room, its EEG, EOG and EMG.Submental channels are
        /// removed. Its SPP channel list is then rebuilt from the access point's child devices.
        /// </summary>
        public static void UpdateRecordingTemplates(IRoom room, List<RecordingTemplate> recordingTemplates, string recordingId)
        {
            recordingTemplates.ForEach(template => template.RecordingID = recordingId);

            // GetRoomDeviceFromRoom is expected to return null when the ID is absent, which is
            // what lets ?? fall through to the second ID.
            IRoomDevice accessPoint = RoomController.GetRoomDeviceFromRoom(room, "TelmeTec.A1OnlineDevice") ?? //Supports legacy
                                      RoomController.GetRoomDeviceFromRoom(room, "TelmeTec.A1SOnlineDevice");

            if (accessPoint == null)
            {
                return;
            }
            
            string firstGenDeviceId = PluginUtilities.GetFirstGenDeviceId(accessPoint.DeviceId);
            var recordingTemplate = recordingTemplates.FirstOrDefault(template => template.DeviceType == firstGenDeviceId);
            if (recordingTemplate == null && firstGenDeviceId == "TelmeTec.A1OnlineDevice")
            {
                //Try legacy A1 virtual device ID
                recordingTemplate = recordingTemplates.FirstOrDefault(template => template.DeviceType == "TelmeTec.A1SASVirtualDevice");
            }

            if (recordingTemplate == null)
            {
                return;
            }

            if (RoomController.GetRoomDeviceFromRoom(room, "Lifelines.NeuroR40") != null)
            {
                // The channels are collected into a separate list and removed in one call
                // afterwards, so Channels is not modified while the Where queries enumerate it.
                // MainType is compared without regard to case.
                List<ChannelTemplate> layoutChannels = new List<ChannelTemplate>();
                layoutChannels.AddRange(recordingTemplate.Channels.Where(c =>
                    c.Type.MainType.Equals("EEG",
                        StringComparison.InvariantCultureIgnoreCase)));
                layoutChannels.AddRange(recordingTemplate.Channels.Where(c =>
                    c.Type.MainType.Equals("EOG",
                        StringComparison.InvariantCultureIgnoreCase)));
                layoutChannels.AddRange(recordingTemplate.Channels.Where(c =>
                    c.Type.MainType.Equals("EMG.Submental",
                        StringComparison.InvariantCultureIgnoreCase)));

                recordingTemplate.Channels.RemoveAll(layoutChannels);
            }
            
            // Clearing first means a repeated call replaces the SPP channels instead of adding a
            // second set.
            recordingTemplate.SPPChannels.Clear();
            AddSppChannels(recordingTemplate, accessPoint.ChildDevices);
        }

        /// <summary>
        /// Returns a map from file name to XML content. It is empty when the room has no access
        /// point. If any step throws, the exception is logged and only the entries added before the
        /// failure are returned.
        /// </summary>
        public static Dictionary<string, string> GetAdditionalFiles(IRoom room, IDeviceManager deviceManager,
            IBioCalibrationManager bioCalibrationManager)
        {
            Dictionary<string, string> fileContentDictionary = new Dictionary<string, string>();
            
            IRoomDevice accessPoint = RoomController.GetRoomDeviceFromRoom(room, "TelmeTec.A1OnlineDevice") ?? //Supports legacy
                                      RoomController.GetRoomDeviceFromRoom(room, "TelmeTec.A1SOnlineDevice");

            if (accessPoint == null)
            {
                return fileContentDictionary;
            }
            
            try
            {
                // Clearing and reloading the device manager makes the templates and sensors below
                // come from a fresh load rather than from whatever was held in memory.
                deviceManager.Clear();
                deviceManager.Load();
                
                // Only templates for the access point's own device ID are written into RECTEMP.GZ.
                fileContentDictionary["RECTEMP.GZ"] = deviceManager.Templates.GetDeviceTemplatesAsXML(deviceManager.Types, accessPoint.DeviceId);
                fileContentDictionary["SENSORS.GZ"] = deviceManager.Sensors.GetSensorsAsXml();
                fileContentDictionary["BIOCAL.GZ"] = bioCalibrationManager.GetBioCalibrationsAsXml();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception creating additional files.", exception);
            }

            return fileContentDictionary;
        }

        /// <summary>
        /// Each child device that has a device plugin contributes every SPP template of that
        /// plugin. Each template gets Bluetooth and serial values from the child's property bag
        /// before it is added. SerialNumber is read without an existence check, so every such child
        /// is expected to carry it. When both BluetoothAddress and PinNumber exist, the PinNumber
        /// value is assigned last.
        /// </summary>
        private static void AddSppChannels(RecordingTemplate template, List<IRoomDevice> a1ChildDevices)
        {
            foreach (IRoomDevice device in a1ChildDevices)
            {
                IDevicePlugin devicePlugin = PluginUtilities.GetDevicePlugin(device.DeviceId);
                if (devicePlugin != null)
                {
                    bool bluetoothProperty = device.Properties.ValueExists("BluetoothAddress");
                    bool pinProperty = device.Properties.ValueExists("PinNumber");

                    foreach (SPPTemplate sppChannel in devicePlugin.SppChannels)
                    {
                        if (bluetoothProperty)
                        {
                            sppChannel.BluetoothID = device.Properties["BluetoothAddress"].ToString();
                        }

                        if (pinProperty)
                        {
                            sppChannel.BluetoothID = device.Properties["PinNumber"].ToString();
                        }
                        sppChannel.DeviceSerial = device.Properties["SerialNumber"].ToString();
                        
                        template.SPPChannels.Add(sppChannel);
                    }
                }
            }
        }

        /// <summary>
        /// Used by RecordingIsLegal with an empty Guid and an empty name; callers that keep the
        /// room pass their own ID and name.
        /// </summary>
        public static IRoom CreateRecordingRoom(List<DeviceInformation> devicesInRecording, Guid roomId, string roomName)
        {
            return RoomCreator.CreateRoom(roomId, roomName, devicesInRecording);
        }
        
        /// <summary>
        /// Builds one row for each room device that has a UI plugin. Video devices get a row
        /// offering media profiles; all others get a row offering the device manager's templates. A
        /// device is preselected when its first-generation ID is a key of the recording type's
        /// DeviceAndTemplateIds, and that key's value becomes the selected template. With a null
        /// recording type, no row is preselected and no template is chosen.
        /// </summary>
        private static RecordingDevicesControl CreateDeviceControls(IWorkspace workspace, Room room, RecordingType recordingType)
        {
            RecordingDevicesControl flowLayoutControl = new RecordingDevicesControl();
            List<string> recordingDevices = new List<string>();
            if (recordingType != null)
            {
                recordingDevices = recordingType.DeviceAndTemplateIds.Select(dict => dict.Key).ToList();
            }

            foreach (DeviceInformation device in room.DeviceInformations)
            {
                // Falls back to the device's own ID when no first-generation ID is known for it.
                string firstGenerationDeviceId = PluginUtilities.GetFirstGenDeviceId(device.Id) ?? device.Id;
                bool isInRecording = recordingDevices.Any(deviceId => deviceId == firstGenerationDeviceId);

                string selectedTemplateId = "";
                bool selected = false;
                if (isInRecording)
                {
                    if (recordingType != null)
                    {
                        // The key is known to be present because isInRecording matched it against
                        // the same dictionary's keys.
                        selectedTemplateId = recordingType.DeviceAndTemplateIds[firstGenerationDeviceId];
                    }
                    selected = true;
                }

                IDeviceUIPlugin plugin = AppUtilities.GetDeviceUiPlugin(device.Id);
                if (plugin != null)
                {
                    List<DeviceDescription> deviceSettings = plugin.DeviceDescriptions(device);

                    if (device.Category == DeviceCategory.DC_Video)
                    {
                        MediaProfile[] mediaProfiles = MediaProfileManager.Instance.GetMediaProfiles();
                        RecordingVideoDeviceControl rowControl = new RecordingVideoDeviceControl(device,
                            mediaProfiles,
                            selectedTemplateId,
                            deviceSettings,
                            device.Image,
                            selected);
                        flowLayoutControl.AddControl(rowControl);
                    }
                    else
                    {
                        List<RecordingTemplate> recordingTemplates =
                            workspace.Application.DeviceManager.Templates.FindForDevice(device.Id).ToList();

                        // The TelmeTec.A1OnlineDevice list also offers templates stored under the
                        // legacy virtual device ID, appended after its own.
                        if (PluginUtilities.GetFirstGenDeviceId(device.Id) == "TelmeTec.A1OnlineDevice")
                        {
                            string fallbackDeviceId = "TelmeTec.A1SASVirtualDevice";
                            recordingTemplates.AddRange(workspace.Application.DeviceManager.Templates.FindForDevice(fallbackDeviceId));
                        }
                        
                        RecordingDeviceControl rowControl = new RecordingDeviceControl(device,
                            recordingTemplates,
                            selectedTemplateId,
                            deviceSettings,
                            device.Image,
                            selected);
                        flowLayoutControl.AddControl(rowControl);
                    }
                }
            }

            return flowLayoutControl;
        }

        /// <summary>
        /// Without a previous recording, this defers to the overload above. Otherwise a device is
        /// preselected when its Guid appears in the previous recording, and its selection is taken
        /// from that recording. Devices that were not in the previous recording take the recording
        /// type's template, looked up by their full device ID rather than the first-generation one,
        /// and are not preselected.
        /// </summary>
        public static RecordingDevicesControl CreateDeviceControls(IWorkspace workspace, Room room,
            RecordingType recordingType, IRecording previousRecording)
        {
            if (previousRecording == null)
            {
                return CreateDeviceControls(workspace, room, recordingType);
            }

            // Devices are matched by Guid, so the same model at a different Guid counts as new and
            // is not re-selected.
            Guid[] previousRecordingDeviceGuids = previousRecording.Info.Devices.Select(device => device.Guid).ToArray();
            
            RecordingDevicesControl flowLayoutControl = new RecordingDevicesControl();

            foreach (DeviceInformation device in room.DeviceInformations)
            {
                bool markForReRecording = previousRecordingDeviceGuids.Contains(device.Guid);

                string selectedTemplateId = string.Empty;
                if (!markForReRecording && recordingType.DeviceAndTemplateIds.ContainsKey(device.Id))
                {
                    selectedTemplateId = recordingType.DeviceAndTemplateIds[device.Id];
                }

                List<DeviceDescription> deviceSettings = AppUtilities.GetDeviceUiPlugin(device.Id).DeviceDescriptions(device);

                if (device.Category == DeviceCategory.DC_Video)
                {
                    MediaProfile[] mediaProfiles = MediaProfileManager.Instance.GetMediaProfiles();

                    if (markForReRecording)
                    {
                        // Every re-recorded video device gets the first media profile name of the
                        // previous recording; when there is none, the selection stays empty.
                        string mediaprofile = previousRecording.Info.MediaProfileNames.FirstOrDefault();
                        if (mediaprofile != null)
                        {
                            selectedTemplateId = mediaprofile;
                        }
                    }
                    
                    RecordingVideoDeviceControl rowControl = new RecordingVideoDeviceControl(device,
                        mediaProfiles,
                        selectedTemplateId,
                        deviceSettings,
                        device.Image,
                        markForReRecording);
                    flowLayoutControl.AddControl(rowControl);
                }
                else
                {
                    List<RecordingTemplate> recordingTemplates =
                        workspace.Application.DeviceManager.Templates.FindForDevice(device.Id).ToList();
                   
                    if (markForReRecording)
                    {
                        // Previous templates are stored under first-generation IDs, so the lookup
                        // uses that ID, or the device's own ID if none is known.
                        string deviceId = PluginUtilities.GetFirstGenDeviceId(device.Id) ?? device.Id;
                        
                        RecordingTemplate recordingTemplate = previousRecording.Info.RecordingTemplates.FirstOrDefault(template => template.DeviceType == deviceId);
                        if (recordingTemplate != null)
                        {
                            selectedTemplateId = recordingTemplate.TemplateID;
                        }
                    }

                    RecordingDeviceControl rowControl = new RecordingDeviceControl(device,
                        recordingTemplates,
                        selectedTemplateId,
                        deviceSettings,
                        device.Image,
                        markForReRecording);
                    flowLayoutControl.AddControl(rowControl);
                }
            }

            return flowLayoutControl;
        }
        
        /// <summary>
        /// Create device controls given a room, recording type and configuration data
        /// </summary>
        public static RecordingDevicesControl CreateDeviceControls(Room room, RecordingType recordingType,
            ConfigurationData configurationData)
        {
            // Follows the same selection rules as the private overload that takes a workspace.
            // Only the template source differs: templates come from configurationData, filtered by
            // first-generation device ID, instead of from the workspace's device manager.
            RecordingDevicesControl flowLayoutControl = new RecordingDevicesControl();
            List<string> recordingDevices = new List<string>();
            if (recordingType != null)
            {
                recordingDevices = recordingType.DeviceAndTemplateIds.Select(dict => dict.Key).ToList();
            }

            foreach (DeviceInformation device in room.DeviceInformations)
            {
                string firstGenerationDeviceId = PluginUtilities.GetFirstGenDeviceId(device.Id) ?? device.Id;
                bool isInRecording = recordingDevices.Any(deviceId => deviceId == firstGenerationDeviceId);

                string selectedTemplateId = "";
                bool selected = false;
                if (isInRecording)
                {
                    if (recordingType != null)
                    {
                        selectedTemplateId = recordingType.DeviceAndTemplateIds[firstGenerationDeviceId];
                    }
                    selected = true;
                }

                IDeviceUIPlugin plugin = AppUtilities.GetDeviceUiPlugin(device.Id);
                if (plugin != null)
                {
                    List<DeviceDescription> deviceSettings = plugin.DeviceDescriptions(device);

                    if (device.Category == DeviceCategory.DC_Video)
                    {
                        MediaProfile[] mediaProfiles = MediaProfileManager.Instance.GetMediaProfiles();
                        RecordingVideoDeviceControl rowControl = new RecordingVideoDeviceControl(device,
                            mediaProfiles,
                            selectedTemplateId,
                            deviceSettings,
                            device.Image,
                            selected);
                        flowLayoutControl.AddControl(rowControl);
                    }
                    else
                    {
                        List<RecordingTemplate> recordingTemplates =
                            configurationData.RecordingTemplates.Where(rt => rt.DeviceType == firstGenerationDeviceId).ToList();

                        if (firstGenerationDeviceId == "TelmeTec.A1OnlineDevice")
                        {
                            //Try legacy A1 device ID
                            string fallbackDeviceId = "TelmeTec.A1SASVirtualDevice";
                            // Legacy virtual-ID templates are appended after the A1 online ones,
                            // so they appear later in the row's list.
                            recordingTemplates.AddRange(configurationData.RecordingTemplates.Where(rt => rt.DeviceType == fallbackDeviceId).ToList());
                        }
                        
                        RecordingDeviceControl rowControl = new RecordingDeviceControl(device,
                            recordingTemplates,
                            selectedTemplateId,
                            deviceSettings,
                            device.Image,
                            selected);
                        flowLayoutControl.AddControl(rowControl);
                    }
                }
            }

            return flowLayoutControl;
        }
    }
}
