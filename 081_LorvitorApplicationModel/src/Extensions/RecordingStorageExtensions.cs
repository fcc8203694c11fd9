using System;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Constants;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.RecordingLibrary;

namespace Lorvitor.ApplicationModel.Extensions
{
	public static class RecordingStorageExtensions
	{
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(RecordingExtensions));

		/// <summary>
		/// Copies the recording folder into a new folder under the user's temp path and returns
		/// storage for that copy, which keeps the original directory as its source. On any failure
		/// the error is logged and the original storage is returned unchanged, so callers always
		/// get a usable storage.
		/// </summary>
		public static IRecordingStorage CopyRecordingLocally(this IRecordingStorage recordingStorage)
		{
			var copyStartTime = DateTime.UtcNow;
			try
			{
				var tempPath = LongPathAlternatives.LongLocalPathPrefix + Path.GetTempPath();
				// The name ends with a new GUID, so two opens of the same recording get separate
				// folders.
				var localPath = Path.Combine(tempPath, PathInfo.TempLorvitorRecordingPrefix + recordingStorage.RecordingName+"_"+ Guid.NewGuid()); 
				if (Directory.Exists(localPath))
				{
					// Directory.Delete without the recursive flag only removes an empty folder; a
					// folder with files would throw and send the caller back to the original
					// storage.
					Directory.Delete(localPath);
				}
				Directory.CreateDirectory(localPath);
				CopyAll(recordingStorage.Directory, localPath);
				Logger.DebugFormat("Time to copy {0}", (DateTime.UtcNow - copyStartTime).TotalSeconds);
				copyStartTime = DateTime.UtcNow;
				var ret = new RecordingStorage(localPath, localPath, recordingStorage.RecordingName, recordingStorage.Directory);
				Logger.DebugFormat("Time to scan {0}", (DateTime.UtcNow - copyStartTime).TotalSeconds);
				return ret;
			}
			catch (Exception ex)
			{
				Logger.Error("Unable to copy recording locally opening from drive", ex);
				return recordingStorage;
			}
		}

		private static void CopyAll(string sourcePath, string destinationPath)
		{
			Logger.DebugFormat("Copy from {0} to {1}", sourcePath, destinationPath);
			// The source is converted to a long path so that deep recording trees can be
			// enumerated. The destination already carries the long path prefix from the caller.
			sourcePath = sourcePath.ConvertToLongPath();
			//Now Create all of the directories
			foreach (string dirPath in Directory.GetDirectories(sourcePath, "*.*", SearchOption.AllDirectories))
			{
				// Destination paths are built by text replacement of the source prefix, so the
				// enumerated paths must begin with exactly the converted source string.
				Directory.CreateDirectory(dirPath.Replace(sourcePath, destinationPath));
			}

			//Copy all the files
			foreach (string filePath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
			{
				// File.Copy without overwrite throws if a target exists; the target folder is
				// newly created, so a clash would only come from the tree itself.
				File.Copy(filePath, filePath.Replace(sourcePath, destinationPath));
			}
		}
	}
}
