using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Used for the download complete event args
	/// </summary>
	public class DownloadingArgs : System.EventArgs
	{
		/// <summary>
		/// Kept as passed, null included, so handlers get the same downloader instance the caller
		/// supplied.
		/// </summary>
		private IRecordingDownload downloader;

		/// <summary>
		/// Initializes the DownloadingArgs
		/// </summary>
		/// <param name="dowloader"></param>
		public DownloadingArgs(IRecordingDownload dowloader)
		{
			this.downloader = dowloader;
		}

		/// <summary>
		/// Gets the downloader
		/// </summary>
		/// <value>The downloader</value>
		public IRecordingDownload Downloader
		{
			get { return downloader; }
		}
	}
}
