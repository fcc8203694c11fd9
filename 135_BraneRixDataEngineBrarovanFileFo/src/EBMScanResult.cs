/*
 * Loads an EBM recording from its folder. Every matching data file becomes a signal through
 * EBMLoader, and scoring files in the folder supply markers. Metadata comes from
 * EBMLoader.LoadRecordingInfo, and AVI files in the same folder form one video channel. Each file
 * that loads is registered with AddFile or AddFiles, and per-file failures are logged or ignored
 * so the remaining files still load.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.WMediaEditor;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	public class EBMScanResult : ScanResult
	{
		private static ILog sm_Log = LogManager.GetLogger(typeof(EBMScanResult));

		internal EBMScanResult(RecordingStorage storage)
			: base(storage)
		{

		}

		protected override string Type
		{
			get { return "EBM"; }
		}

		public override bool IsFolderBased
		{
			get { return true; }
		}

		protected override async Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals, CancellationToken cancellationToken)
		{
			await base.OnLoadMarkers(scorings, signals, cancellationToken);
			ScoringFileLoader folder = new ScoringFileLoader(Info.Storage.Directory);
			// Scorings are loaded with CancellationToken.None, so the token passed in does not
			// stop this step.
			await scorings.Load(folder, CancellationToken.None);
			AddFiles(folder.GetLoadedPaths());
		}

		protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
		{
			base.OnLoadSignals(ref scorings, ref signals);
			List<ISignal> signalslist = new List<ISignal>();
			List<string> fileNames = new List<string>();
			try {
				string[] files = System.IO.Directory.GetFiles(Info.Storage.Directory, BrarovanRecordingStorage.FileFilter);
				foreach(string filename in files) {
					try {

						// Files whose name starts with "_sjn-descr", in any letter case, are not
						// loaded as signals; files for which LoadSignal returns null are skipped
						// without a log entry.
						if(System.IO.Path.GetFileNameWithoutExtension(filename).ToLower().StartsWith("_sjn-descr")) {
							continue;
						}

						Signal signal = EBMLoader.LoadSignal(filename);
						if(signal == null) {
							continue;
						}
						signalslist.Add(signal);
						fileNames.Add(filename);
					} catch(Exception e) {
						sm_Log.Error("Error loading signal: " + filename, e);
					}
				}
			} catch(Exception e) {
				sm_Log.Error("Error loading EBM", e);
			}

			// Signals and file names are added only after the whole folder is scanned, and only
			// for files that loaded.
			foreach(ISignal signal in signalslist) {
				signals.Add(signal);
			}
			foreach(string fileName in fileNames) {
				AddFile(fileName);
			}
		}

		protected override RecordingInfo OnLoadRecordingInfo(IRecordingStorage storage)
		{
			RecordingInfo r = EBMLoader.LoadRecordingInfo(storage);
			try {
				// HasVideo is true whenever any .avi file exists, before OnLoadMedia checks
				// whether the files are readable.
				r.HasVideo = System.IO.Directory.GetFiles(r.Storage.Directory, @"*.avi").Length > 0;
			} catch { }
			return r;
		}

		protected override void OnLoadMedia(ref IMediaChannels mediaChannels)
		{
			base.OnLoadMedia(ref mediaChannels);

			string[] aviFiles = System.IO.Directory.GetFiles(Info.Storage.Directory, @"*.avi");
			if(aviFiles.Length > 0) {
				MediaChannel channel = new MediaChannel(MediaType.Video, 0);
				foreach(string filepath in aviFiles) {
					try {
						using(MetadataEditor me = new MetadataEditor(filepath)) {
							object dateString = me.GetAttributeByName(KeyConstants.VIDEO_CREATION_TIME);
							DateTime dt = DateTime.MinValue;

							if(dateString != null) {
								string ds = dateString as string;
								// A creation time that DateTime.TryParse rejects is read as a
								// compact ISO string instead.
								if(!DateTime.TryParse(ds, out dt))
									dt = ds.CompactISOAsDateTime();
							}

							ulong duration = (ulong)(me.GetAttributeByName(KeyConstants.DURATION));


							if(dt != DateTime.MinValue && duration > 0) {
								// The duration is taken as 100-nanosecond ticks; files without a
								// usable date or with zero duration add no part.
								TimeSpan t = TimeSpan.FromTicks((long)duration);
								channel.Parts.Add(new MediaPart(filepath, dt, t, new PropertyBag()));
								Info.HasVideo = true;
							}
						}
					} catch(Exception) { /*if it fails, we just ignore that file*/}
				}

				if(channel.Parts.Count > 0) {
					mediaChannels.Add(channel);
				}
			}
		}

		public override bool IsNativeFormat
		{
			get { return false; }
		}

		public override Version Version
		{
			get { return new Version(2, 0, 0); }
		}
	}
}
