/*
 * Carries download progress to event handlers. It holds the progress of the current file, the
 * overall progress, the current message and the set of completed downloads (both
 * DownloadMessages), and optionally a file name, a comment and whether to show the download UI.
 * The constructors chain so that each longer overload runs the next shorter one first and then
 * sets one extra field. Cancel is the only member a handler can change.
 */
using System;
namespace BraneRix.ComponentModel
{
	public class DownloadEventArgs : EventArgs
	{
		private double _progress;
		private double _overallProgress;
		private string _fileName;
		private string _comment;
		private DownloadMessages _message;
		private bool _cancel;
		private bool _showDownloadUI;
		/// <summary>
		/// Has the same DownloadMessages type as _message but is exposed separately through
		/// CompletedDownloads.
		/// </summary>
		private DownloadMessages _completedDownloads;
		public double Progress
		{
			get
			{
				return this._progress;
			}
		}
		public double OverallProgress
		{
			get
			{
				return this._overallProgress;
			}
		}
		public string FileName
		{
			get
			{
				return this._fileName;
			}
		}
		public DownloadMessages DownloadMessage
		{
			get
			{
				return this._message;
			}
		}
		public string Comment
		{
			get
			{
				return this._comment;
			}
		}
		/// <summary>
		/// True unless the seven-argument constructor was given false.
		/// </summary>
		public bool ShowDownalodUI
		{
			get
			{
				return this._showDownloadUI;
			}
		}
		public bool Cancel
		{
			get
			{
				return this._cancel;
			}
			set
			{
				this._cancel = value;
			}
		}
		public DownloadMessages CompletedDownloads
		{
			get
			{
				return this._completedDownloads;
			}
		}
		/// <summary>
		/// Starts with _cancel false and _showDownloadUI true; fileName and comment stay null
		/// unless a longer overload supplies them.
		/// </summary>
		public DownloadEventArgs(double progress, double overallProgress, DownloadMessages downloadMessage, DownloadMessages completed)
		{
			this._overallProgress = overallProgress;
			this._progress = progress;
			this._message = downloadMessage;
			this._cancel = false;
			this._showDownloadUI = true;
			this._completedDownloads = completed;
		}
		/// <summary>
		/// The chained constructor runs before this body, so each added field is set after all the
		/// shorter overloads have run.
		/// </summary>
		public DownloadEventArgs(double progress, double overallProgress, DownloadMessages downloadMessage, DownloadMessages completed, string fileName) : this(progress, overallProgress, downloadMessage, completed)
		{
			this._fileName = fileName;
		}
		public DownloadEventArgs(double progress, double overallProgress, DownloadMessages downloadMessage, DownloadMessages completed, string fileName, string comment) : this(progress, overallProgress, downloadMessage, completed, fileName)
		{
			this._comment = comment;
		}
		public DownloadEventArgs(double progress, double overallProgress, DownloadMessages downloadMessage, DownloadMessages completed, string fileName, string comment, bool showDownloadUI) : this(progress, overallProgress, downloadMessage, completed, fileName, comment)
		{
			this._showDownloadUI = showDownloadUI;
		}
	}
}
