/*
 * Unpacks the firmware archive at the dialog's ZipUpdateFile, copying only the entries the
 * selected device id needs into the archive's folder and passing their paths to the dialog's
 * UpdateFiles for the install state. Entries are matched by name, ignoring case and any folder
 * path inside the archive. The archive is deleted afterwards on every exit path. If a required
 * name was not found, the files already written are deleted again and Run returns false.
 */
using Lorvitor.ApplicationModel;
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace BraneRix.Devices.AlsaVia
{
	public class ExtractUpdateFile : IState
	{
		/// <summary>
		/// Set only when a required file is missing; the finally block uses it to decide whether to
		/// delete the extracted copies.
		/// </summary>
		private Exception exception;
		private readonly IWorkspace _workspace;
		private readonly UpdateFirmwareDialog _dialog;

		public ExtractUpdateFile(IWorkspace workspace, UpdateFirmwareDialog dialog)
		{
			_dialog = dialog;
			_workspace = workspace;
		}

		public bool Run()
		{
			// The archive is opened before the try, so a missing or locked file throws out of Run
			// instead of returning false.
			var zipFilestream = new FileStream(_dialog.ZipUpdateFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			List<string> filesToExtract = new List<string>();
			// An id not listed leaves the list empty, so nothing is extracted and Run returns true
			// with an empty UpdateFiles.
			switch (_workspace.SelectedDownloadDeviceInfo.Id)
			{
				case "TelmeTec.T3Device":
					filesToExtract = new List<string> { "NOXPRG", "T32UPG" };
					break;
				case "TelmeTec.T3SDevice":
				case "TelmeTec.A1SDevice":
					filesToExtract = new List<string> { "FWARMX.BIN", "FWARMX.DAT", "MANIFEST.JSON" };
					break;
				case "TelmeTec.A1Device":
					filesToExtract = new List<string> { "NOXPRG" };
					break;
			}

			var extractedfiles = new List<string>();
			try
			{
				using (var archive = new ZipArchive(zipFilestream, ZipArchiveMode.Read))
				{
					foreach (var entry in archive.Entries)
					{
						// Entries ending in a slash are folder markers and are skipped.
						if (entry.FullName.EndsWith("/"))
						{
							// Directory
						}

						else if (filesToExtract.Any(a => string.Compare(a, entry.Name, true, CultureInfo.InvariantCulture) == 0))
						{
							// Entry.Name drops any folder path, so a match inside a subfolder is
							// written flat beside the archive and replaces a file of the same
							// name.
							var destFileName = Path.Combine(Path.GetDirectoryName(_dialog.ZipUpdateFile), entry.Name);
							using (var zipEntryFilestream = entry.Open())
							{
								using (var destFileStream = new FileStream(destFileName, FileMode.Create, FileAccess.Write))
								{
									zipEntryFilestream.CopyTo(destFileStream);
								}
							}

							extractedfiles.Add(destFileName);

							// The names in the list are upper case, so removing the upper-cased
							// entry name takes out the matched item; a later entry with the same
							// name then matches nothing, and whatever is left over was not found.
							filesToExtract.Remove(entry.Name.Trim().ToUpperInvariant());
						}
					}
				}

				if (filesToExtract.Count != 0)
				{
					// Couldn't find all the files we need
					exception = new FileNotFoundException();
					return false;
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				// Assigned on every exit path, failure included.
				_dialog.UpdateFiles = extractedfiles;

				if (zipFilestream != null)
				{
					zipFilestream.Close();
					zipFilestream = null;
				}

				if (exception != null)
				{
					extractedfiles.ForEach(delegate (string file)
					{
						try
						{
							if (File.Exists(file))
								File.Delete(file);
						}
						catch
						{
							// Failed to delete, not a problem
						}
					});
				}

				if (_dialog.ZipUpdateFile != null)
				{
					try
					{
						File.Delete(_dialog.ZipUpdateFile);
					}
					catch
					{
						// Failed to delete, not a problem
					}
				}
			}
		}
	}
}
