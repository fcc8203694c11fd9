/*
 * Builds a study's remote URLs and its local zip, folder and scoring-file paths from one document
 * id, then checks, extracts, zips and deletes those local files. The constructor sets every path.
 * The study zip and the downloaded scoring zip lie in the given folder, next to a subfolder named
 * after the id, and both are extracted into that subfolder. Extraction goes one entry at a time
 * and skips any entry whose resolved path lies outside the subfolder.
 */
using Ionic.Zip;
using log4net;
using System;
using System.IO;
using System.Linq;

namespace Lorvitor.CloudConnector.Drarovel.Model
{
	/// <summary>
	/// Repreesents the locations (remote and local ) of the DRAROVEL study and all related files
	/// </summary>
	public class Location
	{
		static ILog _logger = LogManager.GetLogger(typeof(Location));

		#region Constructor
		public Location(string documentId, string scoreDataDocumentId, Urls urls, string destinationFolder)
		{
			DocumentId = documentId;
			SourceUrl = urls.DocumentById(documentId);
			// Without a scoring document id, ScoreSourceUrl stays null.
			if (!string.IsNullOrEmpty(scoreDataDocumentId))
			{
				ScoreSourceUrl = urls.DocumentById(scoreDataDocumentId);
			}
			// Example: folder C:\data and id 42 give the zip C:\data\42.zip and the subfolder
			// C:\data\42.
			DestinationZipFile = Path.Combine(destinationFolder, string.Format("{0}.zip", DocumentId));
			DestinationFolder = Path.Combine(destinationFolder, DocumentId);
			// The scoring zip name is used twice. Inside the subfolder it is the file that Zip
			// writes, and in the parent folder it is the downloaded file that UncompressScoring
			// reads.
			ScoreDataZipFile = Path.Combine(DestinationFolder, DrarovelConstants.UploadScoringZipFileName);
			ScoreDataDownloadZipFile = Path.Combine(destinationFolder, DrarovelConstants.UploadScoringZipFileName);
			ScoreDataFile = Path.Combine(DestinationFolder, @"DATA.ndb");
		}

		#endregion

		public string DocumentId { get; private set; }
		public string SourceUrl { get; private set; }
		public string ScoreSourceUrl { get; private set; }
		public string UploadResultUrl { get; private set; }

		public string DestinationZipFile { get; private set; }
		public string DestinationFolder { get; private set; }
		public string ScoreDataZipFile { get; private set; }
		public string ScoreDataDownloadZipFile { get; private set; }
		public string ScoreDataFile { get; private set; }

		public bool IsLocalAsZip
		{
			get
			{
				return !String.IsNullOrEmpty(DestinationZipFile) && File.Exists(DestinationZipFile);
			}
		}

		public bool IsFullyLocal
		{
			get
			{
				if (DestinationFolder == null)
					return false;
				if (!Directory.Exists(DestinationFolder))
					return false;
				// The study counts as local only if the subfolder holds at least one .ndf, .naf or
				// .nif file, so an empty folder gives false.
				if (!Directory.GetFiles(DestinationFolder, "*.ndf").Any() &&
						!Directory.GetFiles(DestinationFolder, "*.naf").Any() &&
						!Directory.GetFiles(DestinationFolder, "*.nif").Any())
					return false;
				return true;
			}
		}

		public void UncompressStudy()
		{
			if (String.IsNullOrEmpty(DestinationZipFile))
				return;

			using (var zip = new ZipFile(DestinationZipFile))
			{
				foreach (var e in zip)
				{
					if (!IsInsideDestinationFolder(e))
					{
						_logger.Warn(string.Format("Skipping zip entry outside destination folder: {0}", e.FileName));
						continue;
					}
					e.Extract(DestinationFolder, ExtractExistingFileAction.OverwriteSilently);
				}
			}
		}

		public void UncompressScoring()
		{
			if (File.Exists(ScoreDataDownloadZipFile))
			{
				using (var zip = new ZipFile(ScoreDataDownloadZipFile))
				{
					foreach (var e in zip)
					{
						if (!IsInsideDestinationFolder(e))
						{
							_logger.Warn(string.Format("Skipping zip entry outside destination folder: {0}", e.FileName));
							continue;
						}
						e.Extract(DestinationFolder, ExtractExistingFileAction.OverwriteSilently);
					}
				}
			}
		}

		private bool IsInsideDestinationFolder(ZipEntry entry)
		{
			string baseFolder = Path.GetFullPath(DestinationFolder);
			// The trailing separator keeps a sibling folder such as C:\data\421 from matching the
			// prefix C:\data\42.
			if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseFolder += Path.DirectorySeparatorChar;
			string target = Path.GetFullPath(Path.Combine(baseFolder, entry.FileName));
			// The comparison ignores case. An entry named ..\x.txt resolves outside the subfolder
			// and gives false.
			return target.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
		}

		public void DeleteLocalFiles()
		{
			try
			{
				if (File.Exists(DestinationZipFile))
					File.Delete(DestinationZipFile);
				if (File.Exists(ScoreDataDownloadZipFile))
					File.Delete(ScoreDataDownloadZipFile);
				if(Directory.Exists(DestinationFolder))
					Directory.Delete(DestinationFolder, true);
			}
			catch(Exception x)
			{
				// Errors are logged and not thrown, so some files may be left behind without the
				// caller knowing.
				_logger.Error("Error deleting files", x);
			}
		}

		public bool ZipAvailableScoring()
		{
			if (!File.Exists(ScoreDataFile))
			{
				return false;
			}
			try
			{
				Zip(ScoreDataFile);
				return true;
			}
			catch
			{
				// Any error while zipping returns false instead of throwing.
				return false;
			}
		}

		private void Zip(string filePath)
		{
			using (ZipFile zip = new ZipFile())
			{
				// The empty directory name puts the file at the root of the zip.
				zip.AddFile(filePath, "");
				zip.Save(ScoreDataZipFile);
			}
		}
	}
}
