// Written from its callers: downloads a cloud recording's signal files and videos into the local recording folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Signals;

namespace Lorvitor.RecordingServerCore
{
	/// <summary>
	/// Downloads every signal file before any video into one folder. SignalDownloadTask reports on
	/// the signal files only, and the videos report only through VideoDownloadStatusChanged.
	/// </summary>
	public class RecordingServerSignalDownloader : IDisposable
	{
		static readonly ILog Logger = LogManager.GetLogger(typeof(RecordingServerSignalDownloader));
		readonly string _folder;
		readonly List<NdfSignal> _signals;
		readonly List<VideoSignal> _videos;
		/// <summary>
		/// Set only with TrySetResult, so awaiting callers get false on failure instead of an
		/// exception, and a second result is ignored.
		/// </summary>
		readonly TaskCompletionSource<bool> _signalDownload = new TaskCompletionSource<bool>();
		/// <summary>
		/// Its token goes to each GetAsync, so Dispose makes the pending fetch throw, and the catch
		/// blocks turn that into false or a Failed status.
		/// </summary>
		readonly System.Threading.CancellationTokenSource _cancel = new System.Threading.CancellationTokenSource();

		public RecordingServerSignalDownloader(string folder, IEnumerable<NdfSignal> signals, IEnumerable<VideoSignal> videos)
		{
			_folder = folder;
			// Copied once so Sum, Count and the loops below all see the same items.
			_signals = signals.ToList();
			_videos = videos.ToList();
		}

		public event EventHandler<VideoDownloadEventArgs> VideoDownloadStatusChanged;

		/// <summary>The share of the signal bytes downloaded so far (0 to 1).</summary>
		public IProgress<double> Progress { get; } = new Progress<double>();

		public bool ContainsVideo => _videos.Count > 0;

		public Task<bool> SignalDownloadTask => _signalDownload.Task;

		/// <summary>Starts the download; the signals first, then the videos.</summary>
		public void Download() => Task.Run(DownloadAll);

		async Task DownloadAll()
		{
			using var http = new HttpClient();
			try
			{
				Directory.CreateDirectory(_folder);
				// Math.Max keeps the divisor at least 1 when all sizes are zero. For example,
				// sizes 300 and 700 report 0.3 and then 1.0.
				long total = Math.Max(1, _signals.Sum(s => s.Size)), done = 0;
				foreach (var signal in _signals)
				{
					await Fetch(http, signal.DownloadUrl, signal.Name);
					done += signal.Size;
					Progress.Report((double)done / total);
				}
				Logger.Info($"Downloaded {_signals.Count} signal files to {_folder}");
				// The signal result is settled before any video is fetched, so callers can go on
				// while the videos still download.
				_signalDownload.TrySetResult(true);
			}
			catch (Exception e)
			{
				Logger.Error("Signal download failed", e);
				_signalDownload.TrySetResult(false);
				// A signal failure skips the videos and raises no video event.
				return;
			}
			// Without videos no Started event is raised.
			if (!ContainsVideo) return;
			VideoDownloadStatusChanged?.Invoke(this, VideoDownloadEventArgs.Started());
			try
			{
				foreach (var video in _videos) await Fetch(http, video.DownloadUrl, video.Name);
				VideoDownloadStatusChanged?.Invoke(this, VideoDownloadEventArgs.Complete());
			}
			catch (Exception e)
			{
				Logger.Error("Video download failed", e);
				VideoDownloadStatusChanged?.Invoke(this, VideoDownloadEventArgs.New(VideoDownloadStatus.Failed));
			}
		}

		/// <summary>Stops a download still running (the recording is closed).</summary>
		public void Dispose() => _cancel.Cancel();

		async Task Fetch(HttpClient http, string url, string name)
		{
			using var response = await http.GetAsync(url, _cancel.Token);
			response.EnsureSuccessStatusCode();
			// Path.GetFileName drops any directory part of the name, so each file lands directly
			// in _folder and overwrites a file of the same name. The whole body is buffered in
			// memory.
			File.WriteAllBytes(Path.Combine(_folder, Path.GetFileName(name)), await response.Content.ReadAsByteArrayAsync());
		}
	}
}
