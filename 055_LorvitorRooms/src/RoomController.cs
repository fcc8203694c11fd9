/*
 * Runs the room management dialogs: it loads rooms and devices from the room store, opens a modal
 * rooms form, and answers that form's events by saving, deleting and checking rooms and devices.
 * Adding devices opens a second modal form. That form is fed with filtered saved, discovered and
 * other-room devices, and a background network scan pushes its results to the form as they arrive.
 * Device additions and removals first rebuild the room through RoomCreator and ask for
 * confirmation when the result has orphan devices. Adding, renaming and deleting rooms and adding
 * devices raise RoomUpdated. The scan's final step is scheduled on the calling synchronization
 * context, so ProcessScan is started from the UI thread.
 */
#region Namespace

using log4net;
using Lorvitor.ApplicationModel;
// (the device image and label extensions are DeviceDecorator's, in Lorvitor.ApplicationModel)
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Forms.Controls.DeviceManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

#endregion Namespace

namespace Lorvitor.Rooms
{
    // (RecordingTypeEnum.Ach is Online; CertificateStatus Unused, Valid, NotInstalled are NotRequired, Installed,
    // RequiredMissing; DeviceCategory.Accesspoint is AccessPoint)
    public class RoomController
    {
        /// <summary>
        /// Raised through UpdateRoomsGlobally after a room is added, renamed or deleted, or after
        /// devices are added to a room; removing devices from a room does not raise it.
        /// </summary>
        public event EventHandler RoomUpdated;
        private readonly IWin32Window _applicationWindow;
        /// <summary>
        /// Source of network-discovered devices: it starts scans, reports whether a UPnP scan is
        /// still running, and removes discovered devices.
        /// </summary>
        private readonly IDevices _frameworkDeviceManager;
        private readonly IDeviceUIHandler _deviceUiHandler;
        private readonly IWorkspace _workspace;
        /// <summary>
        /// Persistent store of rooms and saved devices; every read and write of rooms in this class
        /// goes through it.
        /// </summary>
        private readonly IRoomAndDeviceManager _roomDeviceManager;
        private static readonly ILog _logger = LogManager.GetLogger(typeof(RoomController));

        public RoomController(IWin32Window applicationWindow, IDevices frameworkDeviceManager,
            IRoomAndDeviceManager roomDeviceManager, IDeviceUIHandler deviceUiHandler, IWorkspace workspace)
        {
            _applicationWindow = applicationWindow;
            _frameworkDeviceManager = frameworkDeviceManager;
            _roomDeviceManager = roomDeviceManager;
            _deviceUiHandler = deviceUiHandler;
            _workspace = workspace;
        }

        public void ShowRoomManager()
        {
            // Images and labels are attached to every room's devices before the form is built, so
            // the form gets rooms whose devices already carry them.
            var rooms = _roomDeviceManager.GetRooms().ToList();
            rooms.ForEach(r => r.AddImagesAndLabelsToRoomDevices());

            using (var roomsForm = new RoomsForm(rooms))
            {
                roomsForm.AddRoom += RoomManagerOnAddRoom;
                roomsForm.EditRoomName += RoomManagerOnEditRoomName;
                roomsForm.DeleteRoom += RoomManagerOnDeleteRoom;
                roomsForm.AddDevices += RoomManagerOnAddDevices;
                roomsForm.DeleteDevices += RoomManagerOnDeleteDevices;
                roomsForm.EditDevice += RoomManagerOnEditDevice;
                // Modal: the handlers subscribed above are called while the dialog is open, and
                // the using block disposes the form once it closes.
                roomsForm.ShowDialog(_applicationWindow);
            }
        }

        private DeviceInformation RoomManagerOnEditDevice(DeviceInformation deviceToEdit)
        {
            // A null result leaves the store untouched, and null is handed back to the form.
            var editedDevice = _deviceUiHandler.EditDeviceInformationViaDialogs(_workspace, deviceToEdit);

            if (editedDevice != null)
            {
                _roomDeviceManager.SaveDevice(editedDevice);
                // The image and labels are attached after saving and before the device is
                // returned, so the form gets the edited device with them.
                editedDevice.AddImageAndLabelsToDevice();
            }

            return editedDevice;
        }

        private bool RoomManagerOnDeleteDevices(List<DeviceInformation> devicesToRemove, Guid roomId)
        {
            // The room is rebuilt without the removed devices but not yet saved, so the orphan
            // check below runs on the would-be room and a "No" answer leaves the stored room
            // unchanged.
            var roomAfterDeletion = RemoveDevicesFromRoom(roomId, devicesToRemove.Select(device => device.Guid).ToList());

            if (RoomHasIssues(roomAfterDeletion, out var errorMessage))
            {
                var dialogResult = MessageBoxEx.Show(errorMessage, Strings.Warning, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);

                if (dialogResult == DialogResult.No) return false;
            }

            foreach (var device in devicesToRemove)
            {
                // The count is taken before SaveRoom at the end, so it still includes this room. A
                // device only in this room gives 1 and its record is deleted unless it is flagged
                // ManuallyAdded; a device in two rooms gives 2 and its record is kept.
                var roomWithDeviceCount = _roomDeviceManager.RoomsWithDeviceCount(device.Guid);
                var manuallyAdded = device.Properties.GetBool("ManuallyAdded");

                if (roomWithDeviceCount <= 1 && !manuallyAdded)
                {
                    _roomDeviceManager.DeleteDevice(device.Guid);
                }
            }

            _roomDeviceManager.SaveRoom(roomAfterDeletion);
            return true;
        }

        private void RoomManagerOnAddDevices(RoomControl roomControl)
        {
            // The current room's devices get images and labels here because they are passed
            // straight to the add form as its in-room list.
            var devicesInRoom = _roomDeviceManager.GetRoom(roomControl.RoomId).DeviceInformations;
            devicesInRoom.ForEach(d => d.AddImageAndLabelsToDevice());

            // Devices in every other room, each Guid once. FilterDevices then drops any whose Id
            // and Serial pair also appears in this room.
            var allRoomDevices = AllRoomDevices(roomControl.RoomId);
            allRoomDevices = FilterDevices(allRoomDevices, devicesInRoom);

            var excludedDevices = new List<DeviceInformation>();
            excludedDevices.AddRange(devicesInRoom);
            excludedDevices.AddRange(allRoomDevices);

            var devicesSaved = _roomDeviceManager.GetDevices().ToList();
            devicesSaved = FilterDevices(devicesSaved, excludedDevices);
            // The second argument holds every saved device whose certificate status is not
            // NotRequired, so after this step only NotRequired saved devices are offered, beyond
            // those already in a room.
            devicesSaved = FilterDevices(devicesSaved, devicesSaved.Where(d => d.CertificateStatus != CertificateStatus.NotRequired).ToList());
            devicesSaved.ForEach(d => d.AddImageAndLabelsToDevice());

            var devicesDiscovered = _frameworkDeviceManager.GetScannedDevices();
            // Discovered devices whose certificate is already Installed are dropped here.
            // Discovered devices that are already in a room or already saved are then removed, so
            // each device is listed in only one group.
            devicesDiscovered =
                FilterDevices(devicesDiscovered,
                    devicesDiscovered.Where(d => d.CertificateStatus == CertificateStatus.Installed).ToList());
            devicesDiscovered = FilterDevices(devicesDiscovered, excludedDevices);
            devicesDiscovered = FilterDevices(devicesDiscovered, devicesSaved);

            using (var addDevicesToRoomForm = new AddDevicesToRoomForm(devicesSaved,
                               devicesDiscovered,
                               devicesInRoom,
                               allRoomDevices,
                               AppUtilities.GetAddableDeviceTypes()))
            {
                // (the form's handler takes the device by value; DeviceInformation is a class, so the status set reaches the form)
                addDevicesToRoomForm.SelectDevice += (deviceToAdd, devicesAlreadySelected) =>
                   AddDevicesToRoomFormOnSelectDevice(ref deviceToAdd,
                       devicesAlreadySelected,
                       roomControl.RoomId);
                // The room id and name are captured from roomControl when the form is built, and
                // the handler uses them when the form asks to add its selection.
                addDevicesToRoomForm.AddDevicesToRoom += devicesToAdd =>
                    AddDevicesToRoomFormOnAddDevices(devicesToAdd, roomControl.RoomId, roomControl.RoomName);
                addDevicesToRoomForm.AddMoreDevices += AddDevicesToRoomFormOnAddMoreDevices;
                addDevicesToRoomForm.DeleteDevice += AddDevicesToRoomFormOnDeleteDevice;
                addDevicesToRoomForm.Scan += (sender, args) => ProcessScan((AddDevicesToRoomForm)sender);
                // The first scan starts before ShowDialog, so the form's handle may not exist yet.
                // Devices the scan loop handles before then are marked processed without being
                // pushed to the form.
                ProcessScan(addDevicesToRoomForm);

                // Only an OK result adds device controls; any other result returns without
                // touching roomControl.
                if (addDevicesToRoomForm.ShowDialog(_applicationWindow) != DialogResult.OK) return;

                // The room itself was already saved by the AddDevicesToRoom handler; this loop
                // only updates the rooms form's display.
                foreach (var deviceInformation in addDevicesToRoomForm.SelectedDevices)
                {
                    roomControl.AddDeviceControl(new DeviceControl(deviceInformation));
                }
            }
        }

        /// <summary>
        /// Returns false when the user does not confirm, so the form keeps the device.
        /// </summary>
        private bool AddDevicesToRoomFormOnDeleteDevice(DeviceInformation deviceToDelete)
        {
            if (MessageBoxEx.Show(Strings.RemoveDeviceQuestion, Strings.RemoveDevice, MessageBoxButtons.YesNo) !=
                DialogResult.Yes)
            {
                return false;
            }

            // The device is removed from the discovered set first. Its stored record is deleted
            // only when no room refers to it, so a device still placed in a room keeps its saved
            // entry.
            _frameworkDeviceManager.Remove(deviceToDelete);

            if (_roomDeviceManager.RoomsWithDeviceCount(deviceToDelete.Guid) <= 0)
            {
                //not in a room
                _roomDeviceManager.DeleteDevice(deviceToDelete.Guid);
            }

            return true;
        }

        private List<DeviceInformation> FilterDevices(List<DeviceInformation> devices,
                                                      List<DeviceInformation> devicesToRemove)
        {
            // First reduces the list to one device per Id and Serial pair, keeping the earliest
            // one. It then drops any device whose pair appears in devicesToRemove. Example:
            // devices A/1, A/1, B/2 with devicesToRemove B/2 give just A/1. Matching ignores Guid,
            // so copies of the same hardware with different Guids count as one.
            return devices.GroupBy(device => new { device.Id, device.Serial }).Select(g => g.First())
                .Where(savedDevice =>
                !devicesToRemove.Any(scannedDevice =>
                                 savedDevice.Id ==
                                 scannedDevice.Id &&
                                 savedDevice.Serial ==
                                 scannedDevice.Serial))
                                  .ToList();
        }

        private DeviceInformation AddDevicesToRoomFormOnAddMoreDevices(string deviceIdToAdd)
        {
            var device = deviceIdToAdd.GetDevicePlugin();
            // Unknown plugins and plugins that cannot be used for online recording give null, and
            // the form then adds nothing.
            if (device == null || !device.CanBeUsedInRecordingType(RecordingTypeEnum.Online)) return null;

            var newDeviceInfo = device.GetDeviceInformation();
            var addNewDeviceViaDialogs = _deviceUiHandler.AddNewDeviceViaDialogs(_workspace, newDeviceInfo);

            if (addNewDeviceViaDialogs == null) return null;

            // This flag keeps the device's stored record when it is later removed from its last
            // room; see RoomManagerOnDeleteDevices.
            addNewDeviceViaDialogs.Properties["ManuallyAdded"] = true;
            // Duplicates are checked by Id and Serial against the current scan results and against
            // the saved devices. A match shows a message and returns null, so nothing is saved.
            if (_frameworkDeviceManager.GetScannedDevices().Any(scannedDevice =>
                             scannedDevice.Id == newDeviceInfo.Id &&
                             scannedDevice.Serial == newDeviceInfo.Serial) || _roomDeviceManager.DeviceExists(addNewDeviceViaDialogs.Serial, addNewDeviceViaDialogs.Id))
            {
                MessageBoxEx.Show(Strings.DeviceAlreadyExists);
                return null;
            }

            newDeviceInfo.AddImageAndLabelsToDevice();

            _roomDeviceManager.SaveDevice(newDeviceInfo);
            return newDeviceInfo;
        }

        /// <summary>
        /// Walks the saved rooms in store order. A device shared by several rooms appears once, as
        /// the first copy found, and only that copy gets images and labels.
        /// </summary>
        private List<DeviceInformation> AllRoomDevices(Guid excludedRoomGuid)
        {
            var result = new List<DeviceInformation>();
            foreach (Room savedRoom in _roomDeviceManager.GetRooms())
            {
                // The room being edited is skipped, so its own devices are not returned here.
                if (savedRoom.Id == excludedRoomGuid) continue;

                foreach (var d in savedRoom.DeviceInformations)
                {
                    if (!result.Select(device => device.Guid).Contains(d.Guid))
                    {
                        d.AddImageAndLabelsToDevice();
                        result.Add(d);
                    }
                }
            }
            return result;
        }

        private bool AddDevicesToRoomFormOnAddDevices(List<DeviceInformation> devicesToAdd, Guid roomId, string roomName)
        {
            // Devices whose certificate is still RequiredMissing are reported by name, joined with
            // commas, and the whole add is refused. Nothing is saved, and the form gets false.
            var unserialized =
                string.Join(",", devicesToAdd.Where(d => d.CertificateStatus == CertificateStatus.RequiredMissing)
                    .Select(n => n.Name));
            if (!string.IsNullOrEmpty(unserialized))
            {
                MessageBoxEx.Show(Strings.OneOrMoreDevicesHaveMissingCertificates + ": " + unserialized,
                    Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            var room = _roomDeviceManager.GetRoom(roomId);
            room.AddImagesAndLabelsToRoomDevices();
            // New devices come first and the room's current devices follow. The list is then
            // turned into a room through RoomCreator.CreateRoom.
            var roomDevices = new List<DeviceInformation>(devicesToAdd);
            roomDevices.AddRange(room.DeviceInformations);

            var roomToSave = RoomCreator.CreateRoom(roomId, roomName, roomDevices);

            if (RoomHasIssues(roomToSave, out var errorMessage))
            {
                var dialogResult = MessageBoxEx.Show(errorMessage, Strings.Warning, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);

                if (dialogResult == DialogResult.No) return false;
            }

            // This can switch Ids and append an existing room device to devicesToAdd, so it runs
            // before the save loop; the loop then also stores that existing device.
            AdjustDevicesForGenerationalDifferences(roomToSave, devicesToAdd);

            foreach (var device in devicesToAdd)
            {
                _roomDeviceManager.SaveDevice(device);
            }

            _roomDeviceManager.SaveRoom(roomToSave);
            UpdateRoomsGlobally();
            return true;
        }

        /// <summary>
        /// Keeps the oximeter Id in line with the recorder in the room. A plain Elratro 3150 being
        /// added becomes the BLE variant unless an A1 is present in the room or in this batch. With
        /// no oximeter being added, an oximeter already in the room is switched to match a newly
        /// added A1S or A1 and is appended to devicesToAdd so the caller saves it again.
        /// </summary>
        private void AdjustDevicesForGenerationalDifferences(Room room, List<DeviceInformation> devicesToAdd)
        {
            // With no devices in the room there is nothing to match, so the method exits early.
            if (room.DeviceInformations.Count == 0) return;

            const string ELRATRO_3150_OXIMENTER = "TelmeTec.Elratro3150Oximeter";
            const string ELRATRO_3150_BLE_OXIMENTER = "TelmeTec.Elratro3150BLEOximeter";
            const string A1_ONLINE_DEVICE = "TelmeTec.A1OnlineDevice";
            const string A1S_ONLINE_DEVICE = "TelmeTec.A1SOnlineDevice";

            // Despite its name, this holds a plain 3150 oximeter in the batch being added.
            var toSaveBleElratro = devicesToAdd.Where(d => d.Id.Equals(ELRATRO_3150_OXIMENTER, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            var isRoomA1 = devicesToAdd.Where(d => d.Id.Equals(A1_ONLINE_DEVICE, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            var isRoomA1S = devicesToAdd.Where(d => d.Id.Equals(A1S_ONLINE_DEVICE, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

            // Despite their names, these look up the A1 and A1S recorders in the room, not
            // oximeters.
            var existingUsbElratro = room.FindRoomDeviceInfo(A1_ONLINE_DEVICE);
            var existingBleElratro = room.FindRoomDeviceInfo(A1S_ONLINE_DEVICE);

            if (toSaveBleElratro != null)
            {
                // Example: adding a plain 3150 to a room with no A1, and no A1 in the batch,
                // changes its Id to the BLE variant. An A1 in either place leaves it as the plain
                // oximeter.
                if (isRoomA1 == null && existingUsbElratro == null)
                {
                    toSaveBleElratro.Id = ELRATRO_3150_BLE_OXIMENTER;
                }
            }
            else
            {
                var existingElratro = room.FindRoomDeviceInfo(ELRATRO_3150_OXIMENTER);
                var existingBleDevice = room.FindRoomDeviceInfo(ELRATRO_3150_BLE_OXIMENTER);

                // With no oximeter in the room and none being added, no Id needs changing.
                if (existingElratro == null && existingBleDevice == null)
                    return;

                // An A1S in the batch takes priority: a plain 3150 in the room becomes BLE. Only
                // when no A1S is added does an A1 in the batch turn a BLE oximeter back into the
                // plain one.
                if (isRoomA1S != null && existingElratro != null)
                {
                    existingElratro.Id = ELRATRO_3150_BLE_OXIMENTER;
                    devicesToAdd.Add(existingElratro);
                }
                else if (isRoomA1 != null && existingBleDevice != null)
                {
                    existingBleDevice.Id = ELRATRO_3150_OXIMENTER;
                    devicesToAdd.Add(existingBleDevice);
                }
            }
        }

        /// <summary>
        /// Only the first orphan device is named in the message, even when several exist. An empty
        /// OrphanDevices set returns false with an empty message.
        /// </summary>
        private static bool RoomHasIssues(IRoom room, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!room.OrphanDevices.Any()) return false;

            var firstOrphanDevice = room.OrphanDevices.First();
            errorMessage = string.Format(Strings.DeviceCannotConnectToAnotherDevice, firstOrphanDevice.DeviceName);
            return true;
        }

        /// <summary>
        /// Gives three outcomes to the form. A non-empty string is an error to show. Null means the
        /// user declined or the certificate install did not complete. An empty string means the
        /// device may be selected.
        /// </summary>
        private string AddDevicesToRoomFormOnSelectDevice(ref DeviceInformation deviceToAdd,
                                                          List<DeviceInformation> devicesAlreadySelected, Guid roomId)
        {
            var room = _roomDeviceManager.GetRoom(roomId);
            room.AddImagesAndLabelsToRoomDevices();

            //find if device is already in room or if we try to insert a second device of same type
            var error = LegalToAddDevices(
                room.DeviceInformations,
                deviceToAdd,
                devicesAlreadySelected);

            if (!string.IsNullOrEmpty(error)) return error;

            if (deviceToAdd.CertificateStatus == CertificateStatus.RequiredMissing)
            {
                // When the install succeeds, the device's status becomes Installed. The form can
                // see this because the device object is shared.
                if (!InstallDeviceCertificate(ref deviceToAdd))
                    return null;
            }

            // A device already placed in another room can still be added after the user confirms,
            // and the same device record is then shared by several rooms.
            if (_roomDeviceManager.RoomsWithDeviceCount(deviceToAdd.Guid) > 0)
            {
                var dialogResult =
                    MessageBoxEx.Show(Strings.DeviceAlreadyInRoomQuestion, Strings.DeviceAlreadyInRoom,
                                      MessageBoxButtons.YesNo);

                if (dialogResult == DialogResult.No)
                {
                    return null;
                }
            }

            return "";
        }

        private bool InstallDeviceCertificate(ref DeviceInformation deviceToAdd)
        {
            //Device does not have internal certificate
            //Install certificate and update device
            var result = MessageBoxEx.Show(
                string.Format(Strings.AdministratorRequiredWouldYouLikeToContinue, deviceToAdd.Name),
                Strings.AdministratorRequired, MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
                return false;

            // A fresh device is created from the plugin only to install the certificate. If that
            // device does not implement ICertificateDevice, the method still returns true and the
            // status stays RequiredMissing.
            var device = deviceToAdd.Id.GetDevicePlugin().CreateDevice();
            if (device is ICertificateDevice certDevice)
            {
                // The IP address is read from the device's property bag and cast to string.
                var deviceIpAddress = (string)deviceToAdd.Properties["IPAddress"];
                var installResult = certDevice.InstallCertificate(deviceIpAddress);
                // A failed install is shown to the user and logged, and false is returned, so the
                // selection is refused.
                if (installResult.IsException)
                {
                    MessageBoxEx.Show(installResult.Exception.Message, Strings.Failed);
                    _logger.Error("Failed to install certificate", installResult.Exception);
                    return false;
                }

                deviceToAdd.CertificateStatus = CertificateStatus.Installed;

                _logger.Debug("Successfully added certificate for device at " + deviceIpAddress + ". Result details " +
                              installResult.Result);
            }

            return true;
        }

        private void RoomManagerOnEditRoomName(Guid roomId, string newRoomName)
        {
            // The store is updated directly by id; the room's devices are not reloaded or checked.
            _roomDeviceManager.UpdateRoomName(roomId, newRoomName);
            UpdateRoomsGlobally();
        }

        /// <summary>
        /// Reads the room from the store and attaches device images and labels before handing it
        /// out for recording.
        /// </summary>
        public IRoom CreateRecordingRoom(Guid roomId)
        {
            var room = _roomDeviceManager.GetRoom(roomId);
            room.AddImagesAndLabelsToRoomDevices();
            return room;
        }

        private Room RemoveDevicesFromRoom(Guid roomId, List<Guid> devicesToRemove)
        {
            var room = _roomDeviceManager.GetRoom(roomId);
            room.AddImagesAndLabelsToRoomDevices();
            if (room == null) return null;
            // Devices are matched by Guid, so only these exact records are removed; other copies
            // of the same hardware stay.
            var resultingDevices = room.DeviceInformations
                .Where(device => !devicesToRemove.Contains(device.Guid)).ToList();

            // The room is rebuilt through RoomCreator so that its device tree and orphan list
            // match the remaining devices, which RoomHasIssues then checks.
            return RoomCreator.CreateRoom(room.Id, room.Name, resultingDevices);
        }

        /// <summary>
        /// Searches the top-level devices in order and returns the first match found within any of
        /// their subtrees, or null when none has the given DeviceId.
        /// </summary>
        public static IRoomDevice GetRoomDeviceFromRoom(IRoom room, string deviceId)
        {
            foreach (var topLevelDevice in room.Devices)
            {
                var d = FindDevice(topLevelDevice, deviceId);
                if (d != null)
                {
                    return d;
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first and children first, so when a device and its descendant share the DeviceId
        /// the descendant is returned.
        /// </summary>
        private static IRoomDevice FindDevice(IRoomDevice currentDevice, string deviceId)
        {
            //search if any child device has the class
            foreach (var childDevice in currentDevice.ChildDevices)
            {
                var d = FindDevice(childDevice, deviceId);
                if (d != null)
                {
                    return d;
                }
            }

            //we have already searched children so we just check this device
            if (currentDevice.DeviceId == deviceId)
            {
                return currentDevice;
            }

            return null;
        }

        private bool RoomManagerOnDeleteRoom(Guid roomId)
        {
            var dialogResult = MessageBoxEx.Show(Strings.DeleteRoomQuestion, Strings.DeleteRoom, MessageBoxButtons.YesNo);
            // Any answer other than Yes leaves the room in place and returns false to the form.
            if (dialogResult != DialogResult.Yes) return false;

            _roomDeviceManager.DeleteRoom(roomId);
            UpdateRoomsGlobally();
            return true;
        }

        private Room RoomManagerOnAddRoom()
        {
            // A new room gets a fresh Guid and the default room name. It is saved with no devices
            // straight away, so it exists in the store before the user renames it.
            var room = new Room { Id = Guid.NewGuid(), Name = Strings.RoomName };

            _roomDeviceManager.SaveRoom(room);
            UpdateRoomsGlobally();
            return room;
        }

        private string LegalToAddDevices(List<DeviceInformation> devicesInRoom, DeviceInformation deviceToAdd,
                                         List<DeviceInformation> alreadySelectedDevices)
        {
            // Maps the check result to a user message; None, and any value not handled, gives an
            // empty string, which callers treat as allowed.
            switch (CheckErrorOnAddingDeviceToRoom(
                        devicesInRoom.Concat(alreadySelectedDevices).ToList(), deviceToAdd))
            {
                case AddDeviceErrorEnum.OneDevicePerType:
                    return string.Format(Strings.OnlyOneDevicePerTypeAllowed,
                                         deviceToAdd.Name, deviceToAdd.TypeName);

                case AddDeviceErrorEnum.OnlyOneAccessPointAllowed:
                    return string.Format(Strings.OnlyOneAccessPointAllowed,
                                         deviceToAdd.Name);

                default:
                    {
                        return "";
                    }
            }
        }

        public static AddDeviceErrorEnum CheckErrorOnAddingDeviceToRoom(List<DeviceInformation> previousDevices,
                                                                        DeviceInformation deviceBeingAdded)
        {
            // Devices are the same type when their Ids match. A match is rejected unless the
            // device already present is a dongle. Example: a second device with the same Id as a
            // saved non-dongle device gives OneDevicePerType.
            if (previousDevices.Any(prevDevice => prevDevice.Id == deviceBeingAdded.Id && prevDevice.Category != DeviceCategory.Dongle))
            {
                return AddDeviceErrorEnum.OneDevicePerType;
            }

            // Only one access point is allowed, whatever its Id. A second access point with a
            // different Id still gives OnlyOneAccessPointAllowed.
            if (deviceBeingAdded.Category == DeviceCategory.AccessPoint)
            {
                if (previousDevices.Any(d => d.Category == DeviceCategory.AccessPoint))
                {
                    return AddDeviceErrorEnum.OnlyOneAccessPointAllowed;
                }
            }

            return AddDeviceErrorEnum.None;
        }

        private void UpdateRoomsGlobally()
        {
            RoomUpdated?.Invoke(this, EventArgs.Empty);
        }

        private void ProcessScan(AddDevicesToRoomForm form)
        {
            // Flags the form as scanning; the continuation below clears the flag when the loop
            // ends.
            form.Scanning = true;

            _frameworkDeviceManager.ScanAsync();

            // Captured before the background loop starts, so the cleanup afterwards only considers
            // controls that were already on the form when this scan began.
            var scannedDeviceControlsBeforeScan = form.GetScannedDeviceControls();

            var processedDevices = new List<DeviceInformation>();
            Task.Factory.StartNewWithPersistedCulture(() =>
            {
                var stillDiscovering = true;

                // Each pass pushes newly seen devices to the form and then checks the flag it read
                // after the previous one-second sleep. The first pass always runs, and once the
                // scan reports finished there is one more pass, so devices found late are still
                // handled.
                while (true)
                {
                    foreach (var scannedDevice in _frameworkDeviceManager.GetScannedDevices())
                    {
                        // processedDevices is local to this call, so each scan reports again
                        // devices that an earlier scan already sent.
                        if (!processedDevices.Contains(scannedDevice))
                        {
                            processedDevices.Add(scannedDevice);

                            scannedDevice.AddImageAndLabelsToDevice();

                            if (form.IsHandleCreated)
                            {
                                try
                                {
                                    // Copied into a local so the queued UI callback uses this
                                    // iteration's device.
                                    var device = scannedDevice;

                                    // UpdateDevice runs on the form's UI thread, since this loop
                                    // runs on a worker task.
                                    form.BeginInvoke((Action)(() =>
                                    {
                                        form.UpdateDevice(device);
                                    }));
                                }
                                catch (Exception)
                                {
                                    // eat it. It's okay, we just closed the form.
                                }
                            }
                        }
                    }

                    if (!stillDiscovering) break;

                    Thread.Sleep(1000);
                    // The scan-in-progress flag is read only after the sleep, so the loop always
                    // waits at least one second before deciding to stop.
                    stillDiscovering = _frameworkDeviceManager.UpnpScanInProgress;
                }
            }).ContinueWith(finishedTask =>
            {
                form.Scanning = false;

                var scannedDevicesAfterScan = _frameworkDeviceManager.GetScannedDevices();

                RemoveNotRediscoveredDeviceControls(scannedDeviceControlsBeforeScan, scannedDevicesAfterScan, form);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void RemoveNotRediscoveredDeviceControls(
            List<DeviceControl> scannedDeviceControlsBeforeScan,
            List<DeviceInformation> scannedDevicesAfterScan,
            AddDevicesToRoomForm form)
        {
            foreach (var deviceControlBefore in scannedDeviceControlsBeforeScan)
            {
                // A device counts as rediscovered when one with the same Serial and Id is in the
                // new scan results. Controls without a match are removed. Controls added during
                // this scan are not in the captured list, so they are not touched.
                if (!scannedDevicesAfterScan.Any(
                    device => device.Serial == deviceControlBefore.Device.Serial &&
                              device.Id == deviceControlBefore.Device.Id))
                {
                    form.RemoveDeviceControl(deviceControlBefore);
                }
            }
        }
    }
}
