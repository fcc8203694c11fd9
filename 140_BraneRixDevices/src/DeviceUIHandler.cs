/*
 * Shows the host application's device dialogs and runs device actions: starting or continuing
 * online recordings through a wizard, managing rooms, recording types, templates and sensors, and
 * ejecting, resetting, configuring, calibrating and downloading from devices. Device-specific
 * behaviour comes from a per-device callback map. Plugins register delegates under a device ID and
 * a callback name through RegisterCallbackHandler, and the action methods look them up by name,
 * usually falling back to an interface method on the device when nothing is registered. Devices
 * are created on demand from their plugin through GetDevice. Several methods set
 * workspace.CurrentDevice before invoking a callback, and StopRecording is the one place that ends
 * and releases the active online connector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;

using BraneRix.UI.Core;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.FileFormat;
using static BraneRix.UI.Forms.DeviceUIQuestions;

using log4net;

using Lorvitor.CommonImages;
using Lorvitor.DataManagementFW;
using Lorvitor.ApplicationModel.Settings;
using Lorvitor.DataManagement;
using Lorvitor.LocalSettingsProviders;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;
using Lorvitor.CommonStrings;
using Lorvitor.RecordingTypes;
using Lorvitor.Rooms;
using Strings = BraneRix.Devices.Resources.Strings;

namespace BraneRix.Devices
{
    #region DeviceUIHandler

    internal partial class DeviceUIHandler : IDeviceUIHandler
    {
        // Logger
        private static readonly ILog _logger = LogManager.GetLogger(typeof(DeviceUIHandler));

        /// <summary>
        /// Active online recording connection. StopRecording stops, disposes and nulls it, so null
        /// means there is no recording to stop and StopRecording returns true straight away.
        /// </summary>
        private OnlineRecordingConnector _onlineConnector;
        /// <summary>
        /// Device store used by OnDeviceBdaFound to look up a device by serial and ID and to save
        /// it back.
        /// </summary>
        private IRoomAndDeviceManager _roomDeviceManager;

        /// <summary>
        /// Passes null as the previous recording, so this path always starts a new recording and
        /// never continues one (compare ContinueWithRecordingAsync).
        /// </summary>
        public async Task<StartOnlineRecordingResult> ShowStartOnlineRecordingDialogAsync(IWorkspace workspace, Guid? roomId, IOnlineRecordingAdapter adapter)
        {
            return await StartOnlineRecordingAsync(workspace, roomId, null, adapter);
        }

        /// <summary>
        /// Stores a discovered Bluetooth address in the device's "BluetoothAddress" property and
        /// saves the device only when the value changed. For example, stored "X" and found "X"
        /// returns without saving, while a null stored value or "Y" leads to a save.
        /// </summary>
        private void OnDeviceBdaFound(string bda, string deviceId, string deviceSerial)
        {
            DeviceInformation deviceInformation = _roomDeviceManager.GetDevice(deviceSerial, deviceId);
            // The as-cast gives null when the stored value is not a string, and that case falls
            // through to overwrite and save.
            string currentBda = deviceInformation.Properties["BluetoothAddress"] as string;
            if (currentBda != null && currentBda == bda)
            {
                // The BDA have already been saved, no need to save it
                return;
            }

            deviceInformation.Properties["BluetoothAddress"] = bda;
            _roomDeviceManager.SaveDevice(deviceInformation);
        }

        /// <summary>
        /// Returns the room chosen in the wizard, or null when the wizard is closed with anything
        /// other than OK.
        /// </summary>
        private Room ShowStartRecordingDialog(IWorkspace workspace, Room room, IRecording previousRecording, OnlineRecordingConfig recordingConfig)
        {
            // Preset mode applies only in cloud mode and only when the online adapter has config
            // data. Otherwise both the type list and the preselection come from the application's
            // recording type manager and the previous recording.
            bool usePresetRecordingType = false;
            if (Constants.Settings.CloudMode == Mode.CloudMode.Cloud && workspace.Application.OnlineRecordingAdapter.ConfigData != null)
            {
                usePresetRecordingType = true;
            }
            // Create an online recording type list
            // Online recording type list is populated directly from the recording type manager if critical error occurred during Initialize
            // In this case, the type manager recording type list contains the online types.
            List<RecordingType> onlineTypes = usePresetRecordingType
                                                  ? workspace.Application.OnlineRecordingAdapter.ConfigData.RecordingTypes.Where(type => type.Type == RecordingTypeEnum.Online).ToList()
                                                  : workspace.Application.RecordingTypeManager.GetRecordingTypes().Where(type => type.Type == RecordingTypeEnum.Online).ToList();

            // In preset mode the adapter's preferred type is preselected. Otherwise it is the
            // previous recording's type, which is null when no previous recording is given.
            RecordingType selectedRecordingType = usePresetRecordingType
                                                      ? workspace.Application.OnlineRecordingAdapter.ConfigData.PreferredRecordingType
                                                      : previousRecording?.Info?.RecordingType;

            // With no preselection, the type whose Id string equals the last online type saved in
            // local app settings is chosen, falling back to the first online type. When the list
            // is empty, nothing is selected and the wizard receives null.
            if (selectedRecordingType == null && onlineTypes.Any())
            {
                selectedRecordingType = onlineTypes.FirstOrDefault(rt => rt.Id.ToString() == LocalAppSettings.AppSettings.LastOnlineRecordingType) ??
                                        onlineTypes.FirstOrDefault();
            }
            else if (selectedRecordingType != null)
            {
                // A preselected type that is already in the list is swapped for the list's own
                // instance, so the selection refers to an item the wizard shows. A type missing
                // from the list, for example a previous recording's type that is no longer online,
                // is appended so it can still be selected.
                var matchingRecordingType = onlineTypes.FirstOrDefault(rt => rt.Id == selectedRecordingType.Id);
                if (matchingRecordingType == null)
                {
                    onlineTypes.Add(selectedRecordingType);
                }
                else
                {
                    selectedRecordingType = matchingRecordingType;
                }
            }

            var window = workspace?.GetService(typeof(IWin32Window)) as IWin32Window;
            // The wizard is disposed when the using block ends, so its Room is read before leaving
            // the block.
            using (var recWizard = new StartOnlineRecordingDeviceWizard(workspace, onlineTypes, selectedRecordingType, recordingConfig, room, previousRecording))
            {
                // Registers the readiness check as the wizard's handler for the end of
                // configuration.
                recWizard.OnConfigurationFinished += StartOnlineRecordingWizardOnOnConfigurationFinished;

                if (recWizard.ShowDialog(window) == DialogResult.OK)
                {
                    return recWizard.Room;
                }
            }

            return null;  // User cancelled the wizard
        }

        /// <summary>
        /// Forwards the chosen devices, device profiles and directory to
        /// OnlineRecordingConnector.ValidateReadyForOnlineRecording and returns its answer
        /// unchanged.
        /// </summary>
        private bool StartOnlineRecordingWizardOnOnConfigurationFinished(ICollection<DeviceInformation> devicesInRecording, ICollection<RecordingTemplate> deviceProfiles, string directoryPath)
        {
            return OnlineRecordingConnector.ValidateReadyForOnlineRecording(devicesInRecording, deviceProfiles, directoryPath);
        }

        public void ShowRecordingTypesDialog(IWorkspace workspace)
        {
            // A new controller is built from the application's current managers on every call.
            var controller = GetRecordingTypeController(workspace);
            controller.ShowRecordingTypesDialog();
        }

        /// <summary>
        /// Gets a populated RecordingTypeController instance from a workspace
        /// </summary>
        /// <param name="workspace">Instance of workspace</param>
        /// <returns>RecordingTypesController</returns>
        private RecordingTypesController GetRecordingTypeController(IWorkspace workspace)
        {
            // Only the window lookup tolerates a null workspace. The lines after it read
            // workspace.Application directly, so callers must pass a non-null workspace.
            var window = workspace?.GetService(typeof(IWin32Window)) as IWin32Window;
            var perspectives = workspace.Application.WorkspaceLayoutManager.GetPerspectives();
            var protocols = workspace.Application.AnalysisProtocolManager.Protocols;
            var reports = workspace.Application.ReportManager.Reports;
            var templates = workspace.Application.DeviceManager.Templates;
            var recordingTypes = workspace.Application.RecordingTypeManager;
            var recordingTypeController = new RecordingTypesController(window, perspectives, protocols, templates, reports, recordingTypes);

            return recordingTypeController;
        }

        public void ShowRoomManagerDialog(IWorkspace workspace)
        {
            var window = workspace?.GetService(typeof(IWin32Window)) as IWin32Window;
            var devices = workspace.Application.DeviceManager.Devices;
            var roomAndDeviceManager = workspace.Application.RoomAndDeviceManager;
            // The controller gets this handler so room management can reach the device dialogs.
            // Every RoomUpdated event is forwarded to workspace.RoomsUpdated.
            var roomController = new RoomController(window, devices, roomAndDeviceManager, this, workspace);
            roomController.RoomUpdated += (sender, args) => { workspace.RoomsUpdated(); };
            roomController.ShowRoomManager();
        }

        /// <summary>
        /// Returns true when no download device is selected. Otherwise it creates the device
        /// through its plugin, ejects it and removes the selected entry from the device list when
        /// the eject succeeded. If no plugin yields a download device, ejected stays true and the
        /// entry is removed without an eject call.
        /// </summary>
        public async Task<bool> EjectDeviceAsync(IWorkspace workspace, bool checkPressureCalibration)
        {
            if (workspace.SelectedDownloadDeviceInfo == null)
            {
                return true;
            }

            bool ejected = true;
            IDevicePlugin plugin = PluginUtilities.GetDevicePlugin(workspace.SelectedDownloadDeviceInfo.Id);
            if (plugin?.CreateDevice(workspace.SelectedDownloadDeviceInfo) is IDownloadDevice device)
            {
                if (device is IPressureCalibratableDevice pressureCalibratableDevice)
                {
                    // Subscribed before Eject so that a calibration failure reported while
                    // ejecting shows a warning box over the workspace window.
                    pressureCalibratableDevice.SensorCalibrationFailed += (sender, args) =>
                    {
                        MessageBoxEx.Show(workspace.GetService(typeof(IWin32Window)) as IWin32Window, Lorvitor.CommonStrings.Strings.SensorCalibrationFailed,
                            Lorvitor.CommonStrings.Strings.Warning, MessageBoxButtons.OK);
                    };
                }

                try
                {
                    // If Eject throws, the error is logged, ejected is set to false and the
                    // device stays in the list.
                    ejected = await device.Eject(checkPressureCalibration);
                }
                catch (Exception e)
                {
                    _logger.Error("Failed to eject device", e);
                    ejected = false;
                }
            }

            // Remove ejected device
            if (ejected)
            {
                // Removes the entry that was checked at the top of the method. A failed or
                // throwing eject leaves it in the list.
                workspace.Application.DeviceManager.Devices.Remove(workspace.SelectedDownloadDeviceInfo);
            }

            return ejected;
        }

        /// <summary>
        /// Returns false for a null workspace, for no selected device, or when the plugin does not
        /// yield a download device. Otherwise it returns the device's own Reset result.
        /// </summary>
        public bool ResetDevice(IWorkspace workspace)
        {
            if (workspace?.SelectedDownloadDeviceInfo == null)
            {
                return false;
            }

            bool reset = false;
            IDevicePlugin plugin = PluginUtilities.GetDevicePlugin(workspace.SelectedDownloadDeviceInfo.Id);
            if (plugin?.CreateDevice(workspace.SelectedDownloadDeviceInfo) is IDownloadDevice device)
            {
                reset = device.Reset();
            }

            return reset;
        }

        /// <summary>
        /// Installs a LocalOnlineAdapter on the application when none is set, so
        /// StartOnlineRecordingAsync always receives an adapter. It then starts with the
        /// recording's room ID and the recording itself as the previous one.
        /// </summary>
        public async Task ContinueWithRecordingAsync(IWorkspace workspace, IRecording recording)
        {
            var app = workspace.Application;
            var adapter = workspace.Application.OnlineRecordingAdapter ?? new LocalOnlineAdapter();

            app.OnlineRecordingAdapter = adapter;
            await StartOnlineRecordingAsync(workspace, recording.Info.RoomId, recording, workspace.Application.OnlineRecordingAdapter);
        }

        /// <summary>
        /// Refuses to configure when the PC clock is outside the open range 2000-01-01 to
        /// 2035-01-01. Otherwise it makes the device current and runs its registered
        /// "ConfigureDevice" callback. Without a callback, setting CurrentDevice is the only
        /// effect.
        /// </summary>
        public void ConfigureDownloadDevice(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            var device = GetDevice(deviceInfo);
            var pcTime = DateTime.Now;
            var window = workspace?.GetService(typeof(IWin32Window)) as IWin32Window;
            // For example, a clock reading 1999-12-31 shows the wrong-date error and returns
            // before workspace.CurrentDevice is touched.
            if (pcTime < new DateTime(2000, 1, 1) || pcTime > new DateTime(2035, 1, 1))
            {
                MessageBoxEx.Show(window,
                    Strings.TheCurrentDateOnTheComputerIsNotCorrect +
                    Environment.NewLine + Environment.NewLine +
                    Strings.DeviceCanNotBeConfiguredBecauseOfWrongDate,
                    Strings.CurrentDateNotValid, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            workspace.CurrentDevice = device;
            DeviceUIBasic callback = FindBasicCallback(device.TypeID, "ConfigureDevice");
            callback?.Invoke(workspace, device);
        }

        /// <summary>
        /// Test if the download folder have enough space for download
        /// </summary>
        /// <param name="dlDevice">device with file to download</param>
        /// <param name="downloadPath">download location</param>
        /// <returns>true: space, false: not enough space</returns>
        private static bool TestFreeSpaceonDownloadPath(IDownloadDevice dlDevice, string downloadPath)
        {
            // Returns false only when the drive query succeeds and reports less free space than
            // needed. A failed query, or any exception (which is logged), results in true.
            try
            {
                var fileSize = (ulong)dlDevice.RecordingSize;
                if (RecordingCreator.DriveFreeBytes(downloadPath, out ulong totalFreeBytesAvailable, out ulong totalNumberOfBytes))
                {
                    if (fileSize == 0)
                    {
                        // A reported size of 0 is replaced by a fixed 500,000,000 bytes. For
                        // example, 400,000,000 free bytes then gives false.
                        fileSize = 500000000ul;
                    }

                    if (totalFreeBytesAvailable < fileSize)
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Failed to calculate remaining disk space for download.", e);
            }

            // Cant calculate - assume fine.
            return true;
        }

        /// <summary>
        /// Uses the device's "AddNewDevice" wizard callback.
        /// </summary>
        public DeviceInformation AddNewDeviceViaDialogs(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            return ManageDeviceInformation(workspace, deviceInfo, "AddNewDevice");
        }

        /// <summary>
        /// Only an explicit false from a registered "ValidateAccessRights" callback stops editing,
        /// and then the unchanged deviceInfo is returned. With no callback registered, the
        /// comparison with false fails and editing proceeds.
        /// </summary>
        public DeviceInformation EditDeviceInformationViaDialogs(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            // Check access rights
            DeviceUIBoolean validateCallback = FindCallback(deviceInfo.Id, "ValidateAccessRights") as DeviceUIBoolean;
            if (validateCallback?.Invoke(deviceInfo) == false)
            {
                return deviceInfo;
            }

            return ManageDeviceInformation(workspace, deviceInfo, "ManageDevice");
        }

        /// <summary>
        /// Builds a wizard from the pages supplied by the device's callback for callBackType, plus
        /// a final AddDevicePage. Returns the same deviceInfo instance on OK, and null on cancel or
        /// when no wizard callback is registered under that name.
        /// </summary>
        public DeviceInformation ManageDeviceInformation(IWorkspace workspace, DeviceInformation deviceInfo, string callBackType)
        {
            DeviceUIWizard addNewDeviceWizardCB = FindWizardCallback(deviceInfo.Id, callBackType);
            if (addNewDeviceWizardCB != null)
            {
                List<UserControl> wizardPages = new List<UserControl>();

                UserControl[] deviceWizardPages = addNewDeviceWizardCB(workspace, deviceInfo);
                if (deviceWizardPages != null)
                {
                    wizardPages.AddRange(deviceWizardPages);
                }

                // The generic device page is always the last page, after any device-specific
                // pages.
                wizardPages.Add(new AddDevicePage(deviceInfo));

                using (WizardDialog wizDlg = new WizardDialog())
                {
                    wizDlg.Text = Lorvitor.CommonStrings.Strings.DeviceProperties;

                    foreach (UserControl wizardUserControl in wizardPages)
                    {
                        // Only WizardPage controls are added. Other UserControls returned by the
                        // callback are skipped without notice.
                        if (wizardUserControl is WizardPage page)
                        {
                            wizDlg.Wizard.AddWizardPage(page);
                        }
                    }

                    // Enlarges the dialog by 40 pixels over its default height.
                    wizDlg.Height += 40;
                    var window = workspace?.GetService(typeof(IWin32Window)) as IWin32Window;
                    if (wizDlg.ShowDialog(window) != DialogResult.OK)
                    {
                        return null;
                    }

                    return deviceInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Null arguments are ignored. A registered "StartCalibration" callback takes precedence;
        /// otherwise the device's own ICalibrationDevice.StartCalibration runs if the device
        /// implements it.
        /// </summary>
        public void StartCalibration(IWorkspace workspace, IDevice device)
        {
            if (workspace == null || device == null)
            {
                return;
            }

            DeviceUIBasic calibrationCb = FindBasicCallback(device.TypeID, "StartCalibration");
            if (calibrationCb != null)
            {
                calibrationCb(workspace, device);
            }
            else
            {
                (device as ICalibrationDevice)?.StartCalibration();
            }
        }

        /// <summary>
        /// Unlike StartCalibration, there is no callback lookup here; stopping always goes straight
        /// to the device interface.
        /// </summary>
        public void StopCalibration(IWorkspace workspace, IDevice device)
        {
            if (workspace == null || device == null)
            {
                return;
            }

            (device as ICalibrationDevice)?.StopCalibration();
        }

        /// <summary>
        /// Same precedence as StartCalibration: a registered "StartImpedanceCheck" callback first,
        /// then IImpedanceCheckDevice. Neither present means nothing happens.
        /// </summary>
        public void StartImpedanceCheck(IWorkspace workspace, IDevice device)
        {
            if (workspace == null || device == null)
            {
                return;
            }

            DeviceUIBasic impedanceCheckCb = FindBasicCallback(device.TypeID, "StartImpedanceCheck");
            if (impedanceCheckCb != null)
            {
                impedanceCheckCb(workspace, device);
            }
            else if (device is IImpedanceCheckDevice impedanceDevice)
            {
                impedanceDevice.StartImpedanceCheck();
            }
        }

        public void ManageRecordingTemplates(IWorkspace workspace)
        {
            if (workspace == null)
            {
                return;
            }

            using (ManageRecordingTemplates dlg = new ManageRecordingTemplates(workspace))
            {
                var window = workspace?.GetService(typeof(IWin32Window)) as IWin32Window;
                dlg.ShowDialog(window);
            }
        }

        /// <summary>
        /// The callback receives template.Clone() instead of the caller's instance, together with
        /// the name validator. The method returns whatever the callback returns, or null when no
        /// "RecordingTemplate" callback is registered.
        /// </summary>
        public RecordingTemplate ManageDeviceRecordingTemplate(IWorkspace workspace, string deviceID, RecordingTemplate template, Func<string, string, bool> validateName)
        {
            DeviceUITemplate templateCb = FindTemplateCallback(deviceID, "RecordingTemplate");
            if (templateCb != null)
            {
                return templateCb(workspace, deviceID, template.Clone(), validateName);
            }

            return null;
        }

        public void ManageSensors(IWorkspace workspace)
        {
            using (SensorsDialog dlg = new SensorsDialog(workspace.Application))
            {
                var window = workspace?.GetService(typeof(IWin32Window)) as IWin32Window;
                dlg.ShowDialog(window);
            }
        }

        #region DeviceUI CallbackMap functions

        // Maintains a <deviceId, <localCallBackId,callbackFnPtr>> map
        private readonly Dictionary<string /* deviceId */, Dictionary<string, object> /* callBackId, callBackFunction */> _deviceCallbackMap = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>
        /// Registrations are keyed first by device ID, then by callback name. The first
        /// registration for a name wins: a later call with the same deviceID and id keeps the
        /// earlier delegate. Delegates are stored as object and given their type only at lookup.
        /// </summary>
        public void RegisterCallbackHandler(string deviceID, string id, object callbackDelegate)
        {
            // Device responsible for adding this library adds itself to dictionary with all the necessary callback functions. Each device can have
            // its own definition for data transfer, recording setup etc. This particular device will implement its own callback functions
            // for the same functionality that is called from the host application.

            // Create the device if it is not created.
            if (!_deviceCallbackMap.ContainsKey(deviceID))
            {
                _deviceCallbackMap.Add(deviceID, new Dictionary<string, object>());
            }

            // After creation of the hash once for the device ID, the outer dictionary will have the hash table for the Device.
            Dictionary<string, object> hTDeviceCallbacks = _deviceCallbackMap[deviceID];
            if (hTDeviceCallbacks == null)
            {
                return;
            }

            // A duplicate id is dropped without replacing or reporting.
            if (!hTDeviceCallbacks.ContainsKey(id))
            {
                // ADD THE Callback and the callback delegate pointer.
                hTDeviceCallbacks.Add(id, callbackDelegate);
            }
        }

        /// <summary>
        /// Sets CurrentDevice only for the duration of the "UpgradeFirmware" callback and clears it
        /// afterwards. ConfigureDownloadDevice, by contrast, leaves it set.
        /// </summary>
        public void UpgradeFirmware(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            IDevice device = GetDevice(deviceInfo);
            workspace.CurrentDevice = device;
            DeviceUIBasic callback = FindBasicCallback(device.TypeID, "UpgradeFirmware");
            callback?.Invoke(workspace, device);

            workspace.CurrentDevice = null;
        }

        /// <summary>
        /// Finds registered device callback.
        /// </summary>
        /// <param name="deviceID">Device ID</param>
        /// <param name="callbackID">Callback ID</param>
        private object FindCallback(string deviceID, string callbackID)
        {
            // Returns null both for an unregistered device and for an unregistered callback name,
            // so callers cannot tell the two apart.
            if (!_deviceCallbackMap.ContainsKey(deviceID)) // Not registered created yet
            {
                return null;
            }

            if (_deviceCallbackMap[deviceID].ContainsKey(callbackID)) // Get the call back
            {
                return _deviceCallbackMap[deviceID][callbackID];
            }

            return null;
        }

        /// <summary>
        /// The as-cast turns a delegate of the wrong type into null, which callers treat the same
        /// as no registration.
        /// </summary>
        private DeviceUIWizard FindWizardCallback(string deviceID, string callbackID)
        {
            return FindCallback(deviceID, callbackID) as DeviceUIWizard;
        }

        private DeviceUIBasic FindBasicCallback(string deviceID, string callbackID)
        {
            return FindCallback(deviceID, callbackID) as DeviceUIBasic;
        }

        private DeviceUITemplate FindTemplateCallback(string deviceID, string callbackID)
        {
            return FindCallback(deviceID, callbackID) as DeviceUITemplate;
        }
        #endregion DeviceUI CallbackMap functions

        /// <summary>
        /// Returns false when the user chooses to keep recording, and true when nothing is active
        /// or the recording was stopped. When closing with questions allowed, a recording longer
        /// than zero in a cloud workspace that should ask gets the upload question instead of the
        /// stop question. A false answer there returns false and keeps the recording running.
        /// </summary>
        public bool StopRecording(bool silent, bool closing, bool allowStandby)
        {
            // Bother the user about stopping the recording if the recording has any content
            if (_onlineConnector != null)
            {
                bool result = true;
                if (!silent && closing)
                {
                    // When there is no recording, the lifted comparison on a null Duration is
                    // false and the upload question is skipped.
                    if (_onlineConnector.Recording?.Duration > TimeSpan.Zero)
                    {
                        if (_onlineConnector.Workspace is CloudWorkspace workspace &&
                            workspace.ShouldAskUserToUploadRecording)
                        {
                            // Setting result to false skips StopRecordingQuestion below, so the
                            // user is asked only once.
                            result = false;
                            if (!workspace.AskUserToUploadRecording())
                            {
                                return false;
                            }
                        }
                    }
                }

                // silent skips every question and stops unconditionally.
                if (!silent && result && !_onlineConnector.StopRecordingQuestion(allowStandby))
                {
                    return false;
                }

                // The connector is stopped, then disposed, then cleared. After that, later calls
                // find null and return true without acting.
                _onlineConnector.StopRecording(closing);
                _onlineConnector.Dispose();
                _onlineConnector = null;
            }

            return true;
        }

        

        /// <summary>
        /// Download flow: register signal labels, create the device, reject corrupt or empty
        /// devices, check free space, ask the user what to do, then open, download or merge. Any
        /// exception shows an error box and closes the current recording.
        /// </summary>
        public async Task StartDownloadAsync(IWorkspace workspace, DownloadDeviceInformation deviceInfo)
        {
            if (workspace == null)
            {
                return;
            }

            var window = workspace?.GetService(typeof(IWin32Window)) as IWin32Window;
            Exception exc = null;

            try
            {
                // Label registration runs on every download attempt, before the device is created.
                PopulateKnownChannelLabels(workspace);

                IDevice device = GetDevice(deviceInfo);
                // A null device from GetDevice also fails this pattern and returns silently.
                if (!(device is IDownloadDevice downloadDevice))
                {
                    return;
                }

                if (downloadDevice.DriveHasCorruptFile)
                {
                    MessageBoxEx.Show(window, Lorvitor.CommonStrings.Strings.DeviceIsCorrupted,
                        Lorvitor.CommonStrings.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The firmware version is read here but used only in the Download branch.
                var fwVersion = LorvitorDeviceUtilities.GetVersionFromDevice(deviceInfo);
                // Every status other than Ready returns here, so the Ready check below always
                // holds when it is reached.
                if (downloadDevice.Status != DownloadStatus.Ready)
                {
                    // Show user that there is no study to download
                    MessageBoxEx.Show(window,Strings.TheDeviceDoesNotContainAnyStudyToDownload, Strings.NoStudyOnDevice,
                                      MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (downloadDevice.Status == DownloadStatus.Ready)
                {
                    if (TestFreeSpaceonDownloadPath(downloadDevice, workspace.Application.Settings.DownloadFolder) == false)
                    {
                        MessageBoxEx.Show(window, Lorvitor.CommonStrings.Strings.NotEnoguhRoomToDownload, Lorvitor.CommonStrings.Strings.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
                        return;
                    }
                    // The answer returns the chosen action together with an existing entry, which
                    // only the Merge branch uses.
                    var (existingEntry, downloadResult) = await DeviceUIQuestions.DownloadStudyQuestion(workspace, downloadDevice);
                    switch (downloadResult)
                    {
                        case DownloadQuestionResult.Cancel:
                            // Do nothing
                            break;
                        case DownloadQuestionResult.OpenExisting:
                            await DeviceUIActions.OpenExistingRecording(workspace, device);
                            break;
                        case DownloadQuestionResult.Download:
                            // The device is made current and marked Loaded before any
                            // configuration copy and before the download starts.
                            workspace.CurrentDevice = device;
                            workspace.DeviceStatus = DeviceStatus.Loaded;
                            // Only firmware newer than Lorvitor6_V3_1 gets configuration files copied
                            // before download.
                            if (fwVersion > SetupParserVersion.Lorvitor6_V3_1)
                            {
                                LorvitorDeviceUtilities.CopyConfigurationFilesToDevice(workspace.Application.DeviceManager, workspace.Application.BioCalibrationManager, downloadDevice);
                            }

                            await DeviceUIActions.DownloadRecording(workspace, device);
                            break;
                        case DownloadQuestionResult.Merge:
                            // Merge without an existing entry does nothing and falls through to
                            // break.
                            if (existingEntry != null)
                            {
                                workspace.CurrentDevice = device;
                                workspace.DeviceStatus = DeviceStatus.Loaded;
                                var plugins = workspace.Application.Plugins.FindByType(PluginType.DerivedSignal);
                                var derivedSignalNames = GetDerivedSignalNames(plugins);

                                // The delegate shows the merge dialog for the device. On OK it
                                // opens the existing entry and stamps the opened recording's
                                // DownloadDate with the current local time.
                                DeviceUIActions.MergeRecording(workspace, device, async delegate(IDownloadDevice downloadDevice1)
                                {
                                    // Merge as the selected EDF file
                                    using (DownloadAndMergeRecordingDialog dialog = new DownloadAndMergeRecordingDialog(downloadDevice1, existingEntry, derivedSignalNames))
                                    {
                                        if (dialog.ShowDialog(window) == DialogResult.OK)
                                        {
                                             await workspace.Open(existingEntry, ws =>
                                             {
                                                 if (workspace?.Recording?.Info != null)
                                                 {
                                                     workspace.Recording.Info.DownloadDate = DateTime.Now;
                                                 }
                                             });
                                        }
                                    }
                                });
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is kept so the error box and the recording close run after the try
                // block. This also covers failures in awaited dialogs and actions.
                exc = e;
            }
            


            if (exc != null)
            {
                MessageBoxEx.Show(window, exc, Lorvitor.CommonStrings.Strings.FailedToDownload, Lorvitor.CommonStrings.Strings.ErrorDownloadingRecording,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Closes the current recording through the workspace's IAppService after any
                // failure.
                await ((IAppService)workspace.GetService(typeof(IAppService))).CloseRecording();
            }
        }

        /// <summary>
        /// Creates one signal per derived-signal plugin and collects its label in lowercase. Empty
        /// labels are skipped. A plugin that throws is logged and the loop moves on to the next
        /// one.
        /// </summary>
        private static List<string> GetDerivedSignalNames(IPlugin[] plugins)
        {
            List<string> derivedSignalNames = new List<string>();
            foreach (IPlugin plugin in plugins)
            {
                try
                {
                    if (plugin is IDerivedSignalPlugin derivedSignalPlugin)
                    {
                        ISignal signal = derivedSignalPlugin.CreateSignal();
                        if (!string.IsNullOrEmpty(signal.Info.Label))
                        {
                            derivedSignalNames.Add(signal.Info.Label.ToLower());
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger.Error("Error getting derived signal name", e);
                }
            }

            return derivedSignalNames;
        }

        /// <summary>
        /// Gathers channel definitions from the built-in list, from every template's channels and
        /// from each sensor (turned into a template with an empty name and 0). It registers the
        /// custom labels below and then passes the combined list to PopulateKnownSignalLabels.
        /// </summary>
        private static void PopulateKnownChannelLabels(IWorkspace workspace)
        {
            var channels = LorvitorPSGDeviceUtilities.AvailableChannels().ToList();
            channels.AddRange(workspace.Application.DeviceManager.Templates.Items.SelectMany(a => a.Channels).ToList());
            channels.AddRange(workspace.Application.DeviceManager.Sensors.Items.Select(a => LorvitorPSGDeviceUtilities.CreateTemplate(string.Empty, a, 0)));

            // Add custom labels
            SignalType.AddSignalLabel(SignalTypes.Saturation.FullType, Lorvitor.CommonStrings.Strings.Label_SpO2);
            SignalType.AddSignalLabel(SignalTypes.SaturationBB.FullType, Lorvitor.CommonStrings.Strings.Label_SpO2BB);
            SignalType.AddSignalLabel(SignalTypes.Pulse.FullType, Lorvitor.CommonStrings.Strings.Label_Pulse);
            SignalType.AddSignalLabel(SignalTypes.Pleth.FullType, Lorvitor.CommonStrings.Strings.Label_Pleth);
            SignalType.AddSignalLabel(SignalTypes.EtCO2.FullType, Lorvitor.CommonStrings.Strings.Label_EtCO2);
            SignalType.AddSignalLabel(SignalTypes.EtCO2_RR.FullType, Lorvitor.CommonStrings.Strings.Label_Resp_Rate);
            SignalType.AddSignalLabel(SignalTypes.EtCO2_Waveform.FullType, Lorvitor.CommonStrings.Strings.Label_CO2Waveform);
            SignalType.AddSignalLabel(SignalTypes.AbdomenBeltRaw.FullType, Lorvitor.CommonStrings.Strings.AbdomenRaw);
            SignalType.AddSignalLabel(SignalTypes.ThoraxBeltRaw.FullType, Lorvitor.CommonStrings.Strings.ThoraxRaw);
            SignalType.AddSignalLabel(SignalTypes.RawPressure.FullType, Lorvitor.CommonStrings.Strings.Label_RawPressure);
            // Raw, nasal and mask raw pressure all share the same display label.
            SignalType.AddSignalLabel(SignalTypes.RawNasalPressure.FullType, Lorvitor.CommonStrings.Strings.Label_RawPressure);
            SignalType.AddSignalLabel(SignalTypes.RawMaskPressure.FullType, Lorvitor.CommonStrings.Strings.Label_RawPressure);
            SignalType.PopulateKnownSignalLabels(channels);
        }

        /// <summary>
        /// Returns null when no plugin is found for deviceInfo.Id.
        /// </summary>
        public IDevice GetDevice(DeviceInformation deviceInfo)
        {
            IDevicePlugin plugin = PluginUtilities.GetDevicePlugin(deviceInfo.Id);
            return plugin?.CreateDevice(deviceInfo);
        }

        /// <summary>
        /// Logs whether a recording is started or continued, its ID and the devices. Each device is
        /// appended as "(Name,Serial:Serial)" with no separator, for example
        /// "(A,Serial:1)(B,Serial:2)". Nothing is logged when the recording or its info is null.
        /// </summary>
        private void LogStartOnlineRecording(IEnumerable<DeviceInformation> devicesInRecording, IRecording recording, bool continueWithRecording)
        {
            if (recording?.Info == null)
            {
                return;
            }

            string deviceList = "";
            foreach (DeviceInformation deviceInRecording in devicesInRecording)
            {
                deviceList += $"({deviceInRecording.Name},Serial:{deviceInRecording.Serial})";
            }

            string action = continueWithRecording ? "Continuing with a previous recording" : "Starting a new recording";
            _logger.InfoFormat("{0} with recording ID {1}. List of devices in recording: {2}", 
                               action, recording.Info.RecID, deviceList);
        }
    }

    #endregion
}
