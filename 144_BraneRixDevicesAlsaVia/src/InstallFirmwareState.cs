/*
 * Base class for the per-device install states. It holds the workspace, the dialog and a table of
 * expected MD5 hashes keyed by file name. It checks an upload by reading the file back from the
 * device into a temporary file, hashing it and comparing the result with FileHashes. Subclasses
 * override Run and UploadFromDevice and must fill FileHashes before they call ConfirmUpload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Security.Cryptography;

namespace BraneRix.Devices.AlsaVia
{
	public abstract class InstallFirmwareState : IState
	{
		protected InstallFirmwareState(IWorkspace workspace, UpdateFirmwareDialog dialog)
		{
			Workspace = workspace;
			Dialog = dialog;
		}
		protected IWorkspace Workspace { get; }
		protected UpdateFirmwareDialog Dialog { get; }
		protected Dictionary<string, string> FileHashes { get; set; }

		public virtual bool Run()
		{
			return false;
		}

		protected bool ConfirmUpload(string fileName, IDownloadDevice device)
		{
			var copiedFile = string.Empty;
			// Any failure while reading back, hashing or comparing makes the check fail, including
			// FileHashes being unset or the base UploadFromDevice returning an empty path. The
			// temporary copy is removed either way.
			try
			{
				copiedFile = UploadFromDevice(fileName, device);
				var md5hash = CalculateMD5Hash(copiedFile);
				return CompareHash(fileName, md5hash);
			}
			catch
			{
				return false;
			}
			finally
			{
				DeleteFile(copiedFile);
			}
		}

		protected bool CompareHash(string fileName, string hash)
		{
			// A file name missing from the table counts as a mismatch; the case of the hex digits
			// is ignored.
			return FileHashes.ContainsKey(fileName) && FileHashes[fileName].Equals(hash, StringComparison.OrdinalIgnoreCase);
		}

		protected virtual string UploadFromDevice(string fileName, IDownloadDevice device)
		{
			return string.Empty;
		}

		protected static byte[] ReadFully(IDeviceStream input)
		{
			// Reads in 16 KiB chunks until Read returns zero.
			var buffer = new byte[16 * 1024];
			using (var ms = new MemoryStream())
			{
				int read;
				while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
				{
					ms.Write(buffer, 0, read);
				}
				return ms.ToArray();
			}
		}

		static string CalculateMD5Hash(string filePath)
		{
			using (var md5 = MD5.Create())
			using (var stream = File.OpenRead(filePath))
			{
				// Lower-case hex with the dashes removed, which gives 32 characters for MD5's 16
				// bytes.
				return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
			}
		}

		protected static void DeleteFile(string filePath)
		{
			try
			{
				if (File.Exists(filePath))
				{
					File.Delete(filePath);
				}
			}
			catch
			{
				// Failed to delete file. Ignore it.
			}
		}
	}
}
