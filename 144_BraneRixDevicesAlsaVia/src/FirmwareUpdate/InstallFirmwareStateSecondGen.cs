/*
 * Installs second-generation firmware. Each selected update file is copied into the FWARMX folder
 * of the device's configuration drive, the local copy is deleted, and the upload is confirmed file
 * by file. UploadFromDevice reads a copied file back into a temp file.
 */
using System;
using System.IO;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.AlsaVia.FirmwareUpdate
{
    public class InstallFirmwareStateSecondGen : InstallFirmwareState
    {
        private const string UpgradedFirmwareFolderName = "FWARMX";

        public InstallFirmwareStateSecondGen(IWorkspace workspace, UpdateFirmwareDialog dialog) : base(workspace, dialog)
        {
        }

        public override bool Run()
        {
            var devicePlugin = PluginUtilities.GetDevicePlugin(Workspace.SelectedDownloadDeviceInfo.Id);
            // Returns false without touching any file when the plugin's device is not an
            // IDownloadDevice.
            if (!(devicePlugin.CreateDevice((DeviceInformation)Workspace.SelectedDownloadDeviceInfo) is IDownloadDevice device))
                return false;

            foreach (var updateFileName in Dialog.UpdateFiles)
            {
                // Overwritten on each pass, so the setting ends up holding the last file
                // processed.
                Workspace.Application.Settings.SetStringValue("UpdateFirmwareFileName", updateFileName);
                var fileName = GetFileName(updateFileName, UpgradedFirmwareFolderName);
                device.CopyFileToConfig(updateFileName, fileName, false);
                DeleteFile(updateFileName);

                // Confirmation gets the bare file name. On failure that copy is removed and an
                // exception is thrown, which leaves earlier files on the device and later ones
                // unprocessed.
                if (!ConfirmUpload(GetFileName(updateFileName), device))
                {
                    device.DeleteFileFromConfig(fileName);
                    throw new Exception("Error uploading file to device.");
                }
            }

            return true;
        }

        private string GetFileName(string fullPath, string folderName = null)
        {
            // Example: C:\fw\FWARMX.bin gives FWARMX.bin, or FWARMX\FWARMX.bin when a folder is
            // passed. With no backslash, LastIndexOf returns -1 and the whole string is kept.
            var startPos = fullPath.LastIndexOf("\\", StringComparison.Ordinal);
            var path = fullPath.Substring(startPos + 1);
            return folderName != null ? folderName + "\\" + path : path ?? "";
        }

        protected override string UploadFromDevice(string fileName, IDownloadDevice device)
        {
            var tempFile = Path.GetTempPath() + "tmp_" + fileName;
            var directory = Path.GetDirectoryName(tempFile);
            if (directory != null && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            using (var stream = device.GetFileStream(GetFileName(fileName, UpgradedFirmwareFolderName)))
            {
                var content = ReadFully(stream);
                File.WriteAllBytes(tempFile, content);
            }

            return tempFile;
        }
    }
}
