/*
 * Install step for first-generation devices. Each extracted file that has no extension is copied
 * into the device's configuration area under a wrapped name, and the local copy is deleted. Where
 * the subclass allows it, the file is then read back and checked by hash. A failed check deletes
 * the file from the device and throws.
 */
using System.IO;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.AlsaVia
{
	public abstract class InstallFirmwareStateFirstGen : InstallFirmwareState
	{
		protected InstallFirmwareStateFirstGen(IWorkspace workspace, UpdateFirmwareDialog dialog) : base(workspace, dialog)
		{
		}

		protected string GetFileName(string fullPath)
		{
			// For "C:\Temp\NOXPRG" this yields "$NOXPRG$.bin". With no backslash, LastIndexOf
			// gives -1 and the whole string is kept.
			int length = fullPath.LastIndexOf("\\");
			string shortName = fullPath.Substring(length + 1);
			return "$" + shortName + "$.bin";
		}

		protected override string UploadFromDevice(string fileName, IDownloadDevice device)
		{
			// For "$NOXPRG$.bin" the read-back copy goes to "tmp_$NOXPRG$.bin" in the temp folder.
			var path = Path.GetTempPath() + "tmp_" + fileName;

			using ( var stream = device.GetFileStream(fileName) )
			{
				var data = ReadFully(stream);
				File.WriteAllBytes(path, data);
			}

			return path;
		}

		public override bool Run()
		{
			var device = PluginUtilities.GetDevicePlugin(Workspace.SelectedDownloadDeviceInfo.Id).CreateDevice(Workspace.SelectedDownloadDeviceInfo) as IDownloadDevice;
			if (device == null)
			{
				return false;
			}

			foreach (var updateFile in Dialog.UpdateFiles)
			{
				Workspace.Application.Settings.SetStringValue("UpdateFirmwareFileName", updateFile);
				// Only extension-less files such as NOXPRG or T32UPG are sent; .BIN, .DAT and
				// .JSON entries are skipped.
				if (string.Compare(Path.GetExtension(updateFile), "", true) == 0)
				{
					var fileName = GetFileName(updateFile);
					device.CopyFileToConfig(updateFile, fileName, false);
					DeleteFile(updateFile);
					if (UploadConfirmationPossible && !ConfirmUpload(fileName, device))
					{
						device.DeleteFileFromConfig(fileName);
						throw new System.Exception("Error uploading file to device.");
					}
				}
			}

			return true;
		}

		protected virtual bool UploadConfirmationPossible
		{
			get { return true; }
		}
	}
}
