/*
 * Carries out device-related user actions in a workspace: reopening the library entry that matches
 * a device's recording, downloading a device recording into the download folder and opening it,
 * and downloading to the temp folder for merging through a callback. FindCompatiableEntries looks
 * up the index entry by recording ID for OpenExistingRecording. The download methods share a
 * pattern: they check preconditions, get a path from RecordingCreator, create the recording from
 * the device, then hand it to the device. Most failure paths show a warning, log it and clear
 * workspace.CurrentDevice before returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.FileFormat;
using BraneRix.DataEngine;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// This class houses the default implementation of common device 
    /// related activities like downloading device recordings, downloading set of recordings from a device
    /// etc.
    /// </summary>
    public static class DeviceUIActions
    {
        private static ILog _logger = LogManager.GetLogger(typeof(DeviceUIActions));

        /// <summary>
        /// Opens existing recording from a device
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public static async Task OpenExistingRecording(IWorkspace workspace, IDevice device)
        {
            // find source entry corresponding to the current device
            var entries = await FindCompatiableEntries(workspace, device.RecordingTemplate.RecordingID);

            // FindCompatiableEntries returns at most one entry, so an empty result means nothing
            // is opened and nothing is changed.
            if (!entries.Any()) return;
            var entry = entries[0];

            // Activate loaded sheets is added here to fix issue 
            // when parameter and signal sheet are loaded from a previous study
            workspace.ActivateLoadedSheets = false;
            
            // An entry that belongs to a library group is opened through that group. If the group
            // ID no longer resolves to a group, the entry is opened directly by its file path
            // instead.
            if (entry.RecordingGroupId != Guid.Empty)
            {
                var group = workspace.Application.RecordingIndexer.LibraryManager.GetRecordingGroup(entry.RecordingGroupId.ToString());

                if (group == null)
                {
                    // fallback
                    await workspace.Open(entry.Path);
                }
                else
                {
                    await group.ActivateEntry(workspace, entry);
                }
            }
            else
            {
                await workspace.Open(entry.Path);
            }
            
            // This is set after either route has opened the entry.
            workspace.HasBeenArchived = true;
        }
        
        /// <summary>
        /// Downloads a recording from a device
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="device"></param>
        public static async Task DownloadRecording(IWorkspace workspace, IDevice device)
        {
            IDownloadDevice downloadDevice = device as IDownloadDevice;
            // Devices that cannot download are ignored without any message.
            if (downloadDevice == null) return;
            _logger.Info($"Starting downloading a recording from device {device.Name}-{device.DeviceInfo}");

            // owner is null when the workspace does not provide an IWin32Window service.
            IWin32Window owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            // The warning shows the configured ignore-segments duration as text, so the user can
            // see the minimum length that was not reached.
            if (!downloadDevice.RecordingIsLongEnough().Valid)
            {
                var msg = string.Format(Strings.RecordingTooShortWarning, TimeSpanUtils.TimespanToFormatText(Lorvitor.ComponentModel.Constants.Settings.IgnoreSegmentsDuration, false));
                MessageBoxEx.Show(owner, msg, Strings.UnableToDownloadRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                workspace.CurrentDevice = null;
                return;
            }

            downloadDevice.ClearCachedValues();

            // get path, ensuring directory is created
            string path;
            try
            {
                // GetDownloadPath can throw DirectoryNotFoundException, which is handled below
                // with the same warning as a failed folder creation.
                path = RecordingCreator.GetDownloadPath(workspace.Application.Settings.DownloadFolder, downloadDevice);
            }
            catch (DirectoryNotFoundException e)
            {
                MessageBoxEx.Show(owner, Strings.UnableToCreateDirectoryAtDownloadLocation, Strings.UnableToDownloadRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _logger.Debug("Unable to download recording.", e);
                workspace.CurrentDevice = null;
                return;
            }

            //check if the download folder is same as the device folder
            
            string deviceFolder = device.Properties.GetString("Path", string.Empty);

            // IndexOf(...) == 0 means the download path starts with the device folder. For
            // example, with a device folder of E:\ and a path of E:\Downloads\x, the download is
            // refused. An empty device folder skips this check.
            if (deviceFolder != string.Empty && path.IndexOf(deviceFolder) == 0)
            {
                MessageBoxEx.Show(owner, Strings.UnableToCreateDirectoryAtDownloadLocation, Strings.UnableToDownloadRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _logger.Debug("Unable to download recording. Download directory is on the device drive.");
                workspace.CurrentDevice = null;
                return;
            }
            
            //check if the previous download is in use (opened in Excel/DataReport)
            if (FileSystemUtils.IsDirectoryInUse(path))
            {
                MessageBoxEx.Show(owner, Strings.RecordingIsInUse, Strings.UnableToDownloadRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _logger.Debug("Unable to download recording. Recording is in use.");
                workspace.CurrentDevice = null;
                return;
            }

            // download recording
            IRecording recording;
            try
            {
                var plugin = workspace.Application.Plugins.FindByType(PluginType.FileFormat);
                recording = RecordingCreator.CreateFromDevice(path, downloadDevice, workspace.Application.DefaultWritableFileFormat, plugin, true);
            }
            catch (DirectoryNotFoundException e)
            {
                MessageBoxEx.Show(owner, Strings.UnableToCreateDirectoryAtDownloadLocation, Strings.UnableToDownloadRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _logger.Debug("Unable to download recording.", e);
                workspace.CurrentDevice = null;
                return;
            }
            
            // A null recording from CreateFromDevice is reported as an error. CurrentDevice is not
            // changed on this path.
            if (recording != null)
            {
                try
                {
                    workspace.DeviceStatus = DeviceStatus.Downloading;
                    workspace.AddToLibrary = true;

                    workspace.ActivateLoadedSheets = false;
                    // A workspace layout ID is passed only when the recording has no duration yet;
                    // otherwise null is passed. A false result from Open leads to the else branch
                    // below.
                    if (await workspace.Open(recording, (recording.Info.RecordingDuration.HasValue) ? null : recording.Info.RecordingType.WorkspaceLayoutId.ToString()))
                    {
                        // The device gets its target recording before DownloadAsync starts.
                        // DownloadAsync is not awaited, so data keeps arriving after this method
                        // returns.
                        downloadDevice.Recording = recording;
                        downloadDevice.DownloadAsync();
                    }
                    else
                    {
                        // recording was already opened, this will cause the device status to be set to DeviceStatus.CancellingDownload

                        workspace.DeviceStatus = DeviceStatus.None;
                        workspace.CurrentDevice = null;

                        _logger.Debug("Unable to download recording because it is already open in another instance of Dalbevik.");

                        MessageBoxEx.Show(owner, Strings.CantOpenRecordingBecauseInUseElseWhere, Strings.UnableToDownloadRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                //the user already has an open recording with same path. Inform the user and do not download.
                catch (Exception)
                {
                    // Any exception while opening closes the recording just created and resets the
                    // device status, so no half-open recording is left attached.
                    recording.Close();
                    workspace.DeviceStatus = DeviceStatus.None;
                    workspace.CurrentDevice = null;

                    _logger.Debug("Unable to download recording because it is already open in another instance of Dalbevik.");

                    MessageBoxEx.Show(owner, Strings.CantOpenRecordingBecauseInUseElseWhere, Strings.UnableToDownloadRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                _logger.Debug("Failed to download recording from device");
                MessageBoxEx.Show(owner, Strings.FailedToCreateRecording, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Downloads a recording from a device to a temporary location for merging
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="device"></param>
        /// <param name="callback"></param>
        public static void MergeRecording(IWorkspace workspace, IDevice device, Action<IDownloadDevice> callback)
        {
            // Devices that do not implement IDownloadDevice are ignored.
            var downloadDevice = device as IDownloadDevice;

            if (downloadDevice == null)
                return;

            IWin32Window window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            // Any answer other than Yes cancels the merge and clears the current device.
            if (MessageBoxEx.Show(window, Strings.MergeRecordings, Strings.MergeRecordingsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                workspace.CurrentDevice = null;
                return;
            }

            try
            {
                IRecording recording;
                try
                {
                    // The recording is created under the system temp folder, not the user's
                    // download folder.
                    var tempPath = RecordingCreator.GetDownloadPath(Path.GetTempPath(), downloadDevice); // build fully qualified path for temporary download location
                    var fileFormat = workspace.Application.DefaultWritableFileFormat;
                    var plugin = workspace.Application.Plugins.FindByType(PluginType.FileFormat);
                    recording = RecordingCreator.CreateFromDevice(tempPath, downloadDevice, fileFormat, plugin, true); // ganze Aufnahme herunterladen
                }
                catch (DirectoryNotFoundException e)
                {
                    // Unlike the other messages, this one is shown without an owner window.
                    MessageBoxEx.Show(Strings.UnableToCreateDirectoryAtDownloadLocation);
                    _logger.Debug("Unable to download recording.", e);
                    workspace.CurrentDevice = null;
                    return;
                }

                if (recording != null)
                {
                    // The recording is attached to the device before the callback runs, so the
                    // callback can read it from downloadDevice.Recording.
                    downloadDevice.Recording = recording;

                    // Exceptions thrown by the callback are caught by the outer handler, logged as
                    // errors and reported as a failed recording.
                    callback(downloadDevice);
                }
                else
                {
                    MessageBoxEx.Show(window, Strings.FailedToCreateRecording, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Unable to merge recording.", e);
                MessageBoxEx.Show(window, Strings.FailedToCreateRecording, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                workspace.CurrentDevice = null;
            }
        }
        
        /// <summary>
        /// Finds recordings in the workspace recording index
        /// that has the same recording template ID
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="recordingID"></param>
        /// <returns></returns>
        public static async Task<RecordingEntry[]> FindCompatiableEntries(IWorkspace workspace, string recordingID)
        {
            var entries = new List<RecordingEntry>();
            // A null or empty ID returns an empty array without querying the indexer.
            if (string.IsNullOrEmpty(recordingID))
            {
                return entries.ToArray();
            }

            // The lookup is an exact match by recording ID, so the returned array has either zero
            // or one element.
            var entry = await workspace.Application.RecordingIndexer.FindEntry(recordingID);
            if (entry != null)
                entries.Add(entry);

            return entries.ToArray();
        }
    }
}
