/*
 * Firmware update steps, each an IState whose Run reports success as a bool, that hand data to one
 * another through the shared UpdateFirmwareDialog. SaveUpdateFile writes the firmware zip embedded
 * for the current device to a temp file and stores its path in ZipUpdateFile. ExtractUpdateFile
 * needs that path: it unpacks the entries the device needs beside the zip and stores their paths
 * in UpdateFiles. ReadyToInstallState copies each of those to the device and, except on the A1
 * device, checks the copy by MD5, while UpdateAvailableState compares the device's firmware
 * version with the bundled one.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia.Properties;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;

namespace BraneRix.Devices.AlsaVia {
	public class SaveUpdateFile : IState {
		private IWorkspace _workspace;
		private UpdateFirmwareDialog _dialog;

		public SaveUpdateFile(IWorkspace workspace, UpdateFirmwareDialog dialog) {
			_dialog = dialog;
			_workspace = workspace;
		}

		/// <summary>
		/// Picks the embedded resource by device ID. For any other ID the file stays null, Write
		/// throws, and the catch clears ZipUpdateFile and returns false. The stream is closed in
		/// finally before true is returned, so the file is complete when the next step opens it.
		/// </summary>
		public bool Run() {
			string tempFullPath = Path.GetTempFileName() + ".zip";
			var fileStream = new FileStream(tempFullPath, FileMode.Create, FileAccess.Write, FileShare.Read);
			try {
				byte[] file = null;
				if (_workspace.CurrentDevice.ID == "TelmeTec.T3Device") {
					file = Resources.LORVITOR_PRG_1_5_2_4079;
				}
				else if (_workspace.CurrentDevice.ID == "TelmeTec.A1Device") {
					file = Resources.A1_NOXPRG_1_1_2_3956;
				}

				fileStream.Write(file, 0, file.Length);
				_dialog.ZipUpdateFile = tempFullPath;
			}
			catch {
				_dialog.ZipUpdateFile = null;
				return false;
			}
			finally {
				if (fileStream != null) {
					fileStream.Close();
					fileStream = null;
				}
			}

			return true;
		}
	}

	public class ExtractUpdateFile : IState {
		private Exception exception;
		private SiphonStream abortMeStream;
		private IWorkspace _workspace;
		private UpdateFirmwareDialog _dialog;

		public ExtractUpdateFile(IWorkspace workspace, UpdateFirmwareDialog dialog) {
			_dialog = dialog;
			_workspace = workspace;
		}

		public bool Run() {
			FileStream fileStreamIn1 = new FileStream(_dialog.ZipUpdateFile, FileMode.Open, FileAccess.Read, System.IO.FileShare.Read);
			List<string> files = new List<string>();
          
			// The pending list names the entries this device needs. Each one is removed once
			// extracted, so any name left after the loop is missing from the archive.
			if (_workspace.CurrentDevice.ID == "TelmeTec.T3Device") {
				files = new List<string> { "NOXPRG", "T32UPG" };
			}
			else if (_workspace.CurrentDevice.ID == "TelmeTec.A1Device") {
				files = new List<string> { "NOXPRG" };
			}

			var files_updated = new List<string>();
			try {
				var unzippedFileStreams = new ZipInputStream(fileStreamIn1);
				ZipEntry entry;
				while ((entry = unzippedFileStreams.GetNextEntry()) != null) {
					if (!entry.IsDirectory) {
						// Matching ignores case, but removal uses the trimmed, upper-cased entry
						// name, e.g. entry "noxprg" matches and removes "NOXPRG".
						if (files.Any(a => string.Compare(a, entry.Name, true, CultureInfo.InvariantCulture) == 0)) {
							files_updated.Add(UnZipFile(entry, unzippedFileStreams));
							files.Remove(entry.Name.Trim().ToUpperInvariant());
						}
					}
				}
				
				// A missing entry sets exception, which makes finally delete the files already
				// extracted; e.g. a T3 zip holding only NOXPRG fails here and its extracted NOXPRG
				// is deleted.
				if (files.Count != 0) {
					exception = new FileNotFoundException();
					return false;
				}

				unzippedFileStreams.Close();
				unzippedFileStreams = null;
				return true;
			}
			catch (Exception) {
				return false;
			}
			finally {
				// Runs on every exit: UpdateFiles is set even on failure, and deleting the temp
				// zip is attempted whatever the outcome.
				_dialog.UpdateFiles = files_updated;

				if (fileStreamIn1 != null) {
					fileStreamIn1.Close();
					fileStreamIn1 = null;
				}

				if (exception != null) {
					files_updated.ForEach(file => { try {
						if (File.Exists(file))
							File.Delete(file);
					}
					catch { } });
				}

				if (_dialog.ZipUpdateFile != null) {
					try {
						File.Delete(_dialog.ZipUpdateFile);
					}
					catch { }
				}
			}
		}

		/// <summary>
		/// Writes the current entry's bytes, read from the zip stream as positioned by
		/// GetNextEntry, to a file of the entry's name in the zip's own folder and returns that
		/// path. abortMeStream holds the SiphonStream only while the copy runs.
		/// </summary>
		private string UnZipFile(ZipEntry zipEntry, ZipInputStream zipStream) {
			FileStream stream = null;
			var localFileName = string.Empty;
			try {
				localFileName = Path.Combine(Path.GetDirectoryName(_dialog.ZipUpdateFile), zipEntry.Name);
				stream = new FileStream(localFileName, FileMode.Create, FileAccess.Write, FileShare.Read);
				abortMeStream = new SiphonStream(stream, 4096);
				Utility.CopyStream(zipStream, abortMeStream);
				abortMeStream = null;
				return localFileName;
			}
			finally {
				stream.Close();
				stream = null;
			}
		}
	}

	public class ReadyToInstallState : IState {
		private IWorkspace _workspace;
		private UpdateFirmwareDialog _dialog;
		/// <summary>
		/// Expected lowercase hex MD5 digests, keyed by the name a file gets on the device; the
		/// A1-prefixed key gives a second accepted digest for $NOXPRG$.bin.
		/// </summary>
		Dictionary<string, string> fileHashes = new Dictionary<string, string> { { "$NOXPRG$.bin", "c044d7b27870612be013103ffba73439" }, { "$T32UPG$.bin", "2e2ad7c5f76a0ffa63571f44b92342be" }, { "A1$NOXPRG$.bin", "8de34308fc29186c33bcdb77305e7652" } };

		public ReadyToInstallState(IWorkspace workspace, UpdateFirmwareDialog dialog) {
			_dialog = dialog;
			_workspace = workspace;
		}

		/// <summary>
		/// Only paths without an extension are installed, and the extracted entry names have none.
		/// Each is copied to the device config under its $NAME$.bin name, and the local copy is
		/// deleted before the check. The setting is overwritten for each file, so it ends holding
		/// the last path. A failed check removes the file from the device and throws rather than
		/// returning false.
		/// </summary>
		public bool Run() {
			foreach (string file in _dialog.UpdateFiles) {
				Path.GetExtension(file);
				_workspace.Application.Settings.SetStringValue("UpdateFirmwareFileName", file);

				if (string.Compare(Path.GetExtension(file), string.Empty, true) == 0) {
					IDownloadDevice bdaDevice = _workspace.CurrentDevice as IDownloadDevice;
					// Without IDownloadDevice support nothing can be copied, so the run returns
					// false.
					if (bdaDevice == null) return false;

					var fileName = GetFileName(file);

				  bdaDevice.CopyFileToConfig(file, fileName, false);
				  DeleteFile(file);

				  if ("TelmeTec.A1Device" != _workspace.CurrentDevice.ID && !ConfirmUpload(fileName, bdaDevice)) {
				    bdaDevice.DeleteFileFromConfig(fileName);
				    throw new Exception("Error uploading file to device.");
				  }
				}
			}
			return true;
		}

		/// <summary>
		/// Reads the file back from the device into a temp file and compares its MD5 with
		/// fileHashes; $NOXPRG$.bin also accepts the A1$NOXPRG$.bin digest. Any exception counts as
		/// a mismatch. The temp file is deleted in finally; if the read failed, the path is empty
		/// and DeleteFile skips it.
		/// </summary>
		private bool ConfirmUpload(string fileName, IDownloadDevice device) {
			bool isFileSame = false;
			string tempFile = "";

			try{
				tempFile = UploadFromDevice(fileName, device);
				var currentMD5Hash = CalculateMD5(tempFile);

					if (fileHashes.ContainsKey(fileName) && fileHashes[fileName].Equals(currentMD5Hash)) {
						isFileSame = true;
					}
					else if (fileName.Equals("$NOXPRG$.bin")) {
						fileName = "A1" + fileName;
						if (fileHashes.ContainsKey(fileName) && fileHashes[fileName].Equals(currentMD5Hash)) {
							isFileSame = true;
						}
					}
			}
			catch {
				isFileSame = false;
			}
			finally {
				DeleteFile(tempFile);
			}

			return isFileSame;
		}

		private static string UploadFromDevice(string fileName, IDownloadDevice device) {
			// e.g. $NOXPRG$.bin is read back to tmp_$NOXPRG$.bin in the user's temp folder,
			// replacing any earlier copy.
			var tempPath = System.IO.Path.GetTempPath() + "tmp_" + fileName;
			using (var input = device.GetFileStream(fileName)) {
				var buffer = ReadFully(input);
				File.WriteAllBytes(tempPath, buffer);
			}

			return tempPath;
		}

		/// <summary>
		/// Reads in 16 KB chunks until Read returns zero or less, so the whole device file ends up
		/// in memory.
		/// </summary>
		private static byte[] ReadFully(IDeviceStream input) {
			byte[] buffer = new byte[16 * 1024];
			using (MemoryStream ms = new MemoryStream()) {
				int read;
				while ((read = input.Read(buffer, 0, buffer.Length)) > 0) {
					ms.Write(buffer, 0, read);
				}
				return ms.ToArray();
			}
		}

		private string CalculateMD5(string filePath) {
			string hashedFile = string.Empty;
			using (var md5 = MD5.Create()) {
				using (var stream = File.OpenRead(filePath)) {
					var hash = md5.ComputeHash(stream);
					// BitConverter gives upper-case byte pairs joined by dashes. Removing the
					// dashes and lowering the case yields 32 hex characters, the format used in
					// fileHashes.
					hashedFile = BitConverter.ToString(hash).Replace("-", "").ToLower();
				}
			}
			return hashedFile;
		}

		/// <summary>
		/// Takes the text after the last backslash and wraps it, e.g. ...\NOXPRG becomes
		/// $NOXPRG$.bin. With no backslash, LastIndexOf gives -1 and the whole string is used.
		/// </summary>
		private string GetFileName(string fullPath) {
			var temp = fullPath.LastIndexOf("\\");
			var fileName = fullPath.Substring(temp + 1);
			return string.Format("${0}$.bin", fileName);
		}

		private void DeleteFile(string filePath) {
			try {
				if (File.Exists(filePath))
					File.Delete(filePath);
			}
			catch {	}
		}
	}

	public class UpdateAvailableState : IState {
		private IWorkspace _workspace;

		public UpdateAvailableState(IWorkspace workspace) {
			_workspace = workspace;
		}

		/// <summary>
		/// Returns the firmware version bundled for A1 or T3 devices, and null for any other ID.
		/// </summary>
		internal static Version GetEmbededFirmwareVersion(IDevice device) {
			if (device.ID == "TelmeTec.A1Device") {
				return LorvitorDeviceConstants.Version_PSGFirmware;
			}
			else if (device.ID == "TelmeTec.T3Device") {
				return LorvitorDeviceConstants.Version_T3Firmware;
			}
			return null;
		}

		public Version CurrentFirmwareVersion {
			get {
				// Normalises the reported version so Version can parse it, e.g. "1.5.2+." loses
				// the plus to become "1.5.2." and then the trailing dot to become "1.5.2".
				var newVerison = _workspace.CurrentDevice.DeviceInfo.FirwareVersion.Replace("+","");
				if (newVerison.EndsWith(".")) {
					newVerison = newVerison.Remove(newVerison.Length - 1, 1);
				}
				return new Version(newVerison);
			}
		}

		public bool Run() {
			var current = CurrentFirmwareVersion;
			var embedded = GetEmbededFirmwareVersion(_workspace.CurrentDevice);
			// An update is needed only when the bundled version is strictly newer. A null bundled
			// version compares lower than any version, so unknown devices give false.
			var isUpdateNecessary = embedded > current;

			return isUpdateNecessary;
		}
	}
}
