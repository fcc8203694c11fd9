/*
 * Starts an attended online recording, or continues a given previous one. The start dialog
 * supplies the room and fills the recording's config. With no previous recording, a new empty
 * recording is created and opened in the workspace. The code then builds the device tree for the
 * chosen devices and replaces any earlier connector with a new one. The handler's
 * _roomDeviceManager and _onlineConnector fields are set here and kept for later calls.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Settings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using Lorvitor.DeviceFrameworkFW;

namespace BraneRix.Devices
{
    // The other half of DeviceUIHandler, written from its callers: starting (or continuing) an attended online recording.
    internal partial class DeviceUIHandler
    {
        private async Task<StartOnlineRecordingResult> StartOnlineRecordingAsync(IWorkspace workspace, Guid? roomId, IRecording previousRecording, IOnlineRecordingAdapter adapter)
        {
            var app = workspace.Application;
            _roomDeviceManager = app.RoomAndDeviceManager;
            // Only a given adapter replaces the application's; null keeps the current one.
            if (adapter != null)
                app.OnlineRecordingAdapter = adapter;

            // config is passed to the dialog and its fields are read afterwards, so the dialog
            // fills them. NewRecording tells it whether a recording already exists.
            var config = new OnlineRecordingConfig { NewRecording = previousRecording == null };
            var room = roomId.HasValue ? _roomDeviceManager.GetRoom(roomId.Value) : null;
            room = ShowStartRecordingDialog(workspace, room, previousRecording, config);
            // A null room means the dialog was cancelled; nothing has been created at this point.
            if (room == null)
                return StartOnlineRecordingResult.Canceled;

            try
            {
                var recording = previousRecording;
                // A continued recording keeps its id. A new one gets a fresh GUID, which the
                // templates, the download path and the RecordingInfo all share.
                var recordingId = previousRecording?.Info?.RecID ?? Guid.NewGuid().ToString();
                OnlineRecordingUtilities.UpdateRecordingTemplates(room, config.RecordingTemplates, recordingId);
                if (recording == null)
                {
                    var path = RecordingCreator.GetDownloadPath(app.Settings.DownloadFolder, DateTime.Now, recordingId, config.SubjectInfo, true);
                    var info = new RecordingInfo(new RecordingStorage(path, "Data"))
                    {
                        RecID = recordingId, SubjectInfo = config.SubjectInfo, RoomId = room.Id, RecordingType = config.RecordingType
                    };
                    info.RecordingTemplates.AddRange(config.RecordingTemplates);
                    recording = RecordingCreator.CreateEmpty(path, app.DefaultWritableFileFormat, info, app.Plugins.FindByType(PluginType.DerivedSignal));
                    workspace.AddToLibrary = true;
                    // A failed Open ends with Error before any device connector is created.
                    if (!await workspace.Open(recording, config.RecordingType?.WorkspaceLayoutId.ToString()))
                        return StartOnlineRecordingResult.Error;
                }
                if (config.RecordingType != null)
                    LocalAppSettings.AppSettings.LastOnlineRecordingType = config.RecordingType.Id.ToString();

                var rootDevice = DeviceFactory.GetRootDevices(OnlineRecordingUtilities.CreateRecordingRoom(config.DevicesInRecording, room.Id, room.Name));
                LogStartOnlineRecording(config.DevicesInRecording, recording, previousRecording != null);
                // Disposing the earlier connector before replacing it leaves only one connector
                // live.
                _onlineConnector?.Dispose();
                _onlineConnector = new OnlineRecordingConnector(config, rootDevice, recording, workspace);
                if (config.UseStandbyMode)
                    _onlineConnector.StartStandby();
                else
                    _onlineConnector.StartRecording();
                return StartOnlineRecordingResult.Success;
            }
            catch (Exception e)
            {
                // Any exception from creating, opening or connecting lands here. The message box
                // gets the workspace's window as its owner when the workspace offers one, and a
                // null owner otherwise.
                _logger.Error("Failed to start the online recording", e);
                MessageBoxEx.Show(workspace.GetService(typeof(IWin32Window)) as IWin32Window, e.Message, Lorvitor.CommonStrings.Strings.Error,
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                return StartOnlineRecordingResult.Error;
            }
        }
    }
}
