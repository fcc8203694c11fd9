/*
 * Base class for recording exporters. Export runs the whole flow on the calling thread: it sets
 * _runExport, raises ExportStarted, locks the signals, calls the overridable ExportData, unlocks
 * the signals, raises ExportFinished and clears the flag. ExportAsync runs Export through a
 * delegate's BeginInvoke. IsExporting prefers the state of that async result. Subclasses report
 * progress with UpdateProgress, and they can poll _runExport, which Cancel clears.
 */
using System;
namespace BraneRix.ComponentModel
{
	public abstract class ExportBase : IRecordingExport
	{
		public event EventHandler<ExportEventArgs> ExportStarted;
		public event EventHandler<ExportEventArgs> ProgressUpdate;
		public event EventHandler<ExportEventArgs> ExportFinished;
		private object _syncObject = new object();
		private IAsyncResult _asyncResult;
		/// <summary>
		/// True while an export runs; Cancel sets it false during a run, so an ExportData that
		/// checks it can stop early.
		/// </summary>
		protected bool _runExport;
		public void Export(string path, IRecordingInfo info, ISignal[] signals, IFindResult markers, Period period)
		{
			// Returns without raising any event when info is null, the path is empty, or an export
			// is already flagged as running.
			if (info != null && !string.IsNullOrEmpty(path) && !this._runExport)
			{
				try
				{
					lock (this._syncObject)
					{
						this._runExport = true;
					}
					if (this.ExportStarted != null)
					{
						this.ExportStarted(this, new ExportEventArgs(path));
					}
					// With both signals and markers null, only ExportData is skipped; both events
					// are still raised.
					if (signals != null || markers != null)
					{
						if (signals != null)
						{
							for (int i = 0; i < signals.Length; i++)
							{
								ISignal signal = signals[i];
								if (signal != null)
								{
									signal.Locked = true;
								}
							}
						}
						this.ExportData(path, info, signals, markers, period);
					}
				}
				catch
				{
				}
				// Runs after the empty catch, so the signals are unlocked and ExportFinished is
				// raised even when a handler or ExportData throws.
				if (signals != null)
				{
					for (int j = 0; j < signals.Length; j++)
					{
						ISignal signal = signals[j];
						if (signal != null)
						{
							signal.Locked = false;
						}
					}
				}
				if (this.ExportFinished != null)
				{
					this.ExportFinished(this, new ExportEventArgs(path));
				}
				lock (this._syncObject)
				{
					this._runExport = false;
				}
				// Clearing the result lets ExportAsync start another run and makes IsExporting
				// fall back to _runExport.
				this._asyncResult = null;
			}
		}
		public void ExportAsync(string path, IRecordingInfo info, ISignal[] signals, IFindResult markers, Period period)
		{
			// A new background run starts only when none exists or the last one has completed;
			// otherwise the call does nothing.
			if (this._asyncResult == null || this._asyncResult.IsCompleted)
			{
				Action<string, IRecordingInfo, ISignal[], IFindResult, Period> action = new Action<string, IRecordingInfo, ISignal[], IFindResult, Period>(this.Export);
				this._asyncResult = action.BeginInvoke(path, info, signals, markers, period, null, null);
			}
		}
		public void Cancel()
		{
			lock (this._syncObject)
			{
				this._runExport = false;
			}
		}
		public bool IsExporting
		{
			get
			{
				if (this._asyncResult != null)
				{
					return !this._asyncResult.IsCompleted;
				}
				return this._runExport;
			}
		}
		protected virtual void ExportData(string path, IRecordingInfo info, ISignal[] signals, IFindResult markers, Period period)
		{
		}
		/// <summary>
		/// Raised on whatever thread runs ExportData, which is a pool thread when ExportAsync was
		/// used.
		/// </summary>
		protected void UpdateProgress(double progress)
		{
			if (this.ProgressUpdate != null)
			{
				this.ProgressUpdate(this, new ExportEventArgs(progress));
			}
		}
	}
}
