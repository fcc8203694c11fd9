using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	/// <summary>
	/// Written from its caller (EBMScanResult.OnLoadMarkers) and S3MarkerLoader: reads the scoring files
	/// of an EBM recording folder. Each file (chosen pattern "*.s3s", see the README) is one parcel that
	/// S3MarkerLoader turns into markers under a scoring named after the file. A file that does not parse is logged
	/// and skipped; the paths read are kept for the scan result's file list.
	/// </summary>
	internal sealed class ScoringFileLoader : IScoringReader
	{
		public const string FileFilter = "*.s3s";

		private static readonly ILog log = LogManager.GetLogger(typeof(ScoringFileLoader));
		private readonly string directory;
		private readonly List<string> loadedPaths = new List<string>();

		public ScoringFileLoader(string directory)
		{
			this.directory = directory;
		}

		public Task<ScoringLoadResults> Load(CancellationToken cancellationToken)
		{
			var results = new ScoringLoadResults();
			foreach (var file in Directory.GetFiles(directory, FileFilter))
			{
				try
				{
					var key = new ScoringKey(string.Empty, Path.GetFileNameWithoutExtension(file));
					S3MarkerLoader.LoadScorings(new Parcel(File.ReadAllBytes(file)), key, false, ref results);
					loadedPaths.Add(file);
				}
				catch (Exception e)
				{
					log.Error("Could not load the scoring file " + file, e);
				}
			}
			return Task.FromResult(results);
		}

		public string[] GetLoadedPaths() { return loadedPaths.ToArray(); }
	}
}
