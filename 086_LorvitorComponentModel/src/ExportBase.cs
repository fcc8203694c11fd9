/*
 * Runs one recording export at a time, either on the calling thread through Export or in the
 * background through ExportAsync, and leaves the writing to subclasses that override ExportData.
 * Export raises ExportStarted, locks each non-null signal, calls ExportData with the shared
 * cancellation token, unlocks the signals and raises ExportFinished. An exception becomes an
 * ExportError event instead of propagating. RunExport marks a running export and is written under
 * _syncObject, while _asyncResult tracks the background call; IsExporting reads one or the other.
 */
using System;
using System.Threading;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Implements an exporter that can be run asynchrous.
    /// Call Export to make synchrous calls.
    /// </summary>
    public abstract class ExportBase : IRecordingExport
    {
        private IAsyncResult _asyncResult;

        private readonly object _syncObject = new object();

        private CancellationTokenSource CancellationTokenSource = new CancellationTokenSource();

        protected bool RunExport;

        public event EventHandler<ExportEventArgs>? ExportStarted;

        public event EventHandler<ExportEventArgs>? ExportFinished;

        public event EventHandler<ExportEventArgs>? ExportError;

        public void Export(string path, IRecordingInfo info, ISignal[]? signals, Marker[]? markers, Period period, IProgress<double>? progress)
        {
            // A missing path or info, a call while RunExport is set, or any call after Cancel
            // returns without raising an event. The token source is created once, so after Cancel
            // every later call stops here.
            if (info == null || string.IsNullOrEmpty(path) || RunExport || CancellationTokenSource.IsCancellationRequested)
                return;

            try
            {
                lock (_syncObject)
                {
                    RunExport = true;
                }
                ExportStarted?.Invoke(this, new ExportEventArgs());

                try
                {
                    // With neither signals nor markers, ExportData is skipped, but ExportStarted
                    // and ExportFinished are still raised.
                    if (signals != null || markers != null)
                    {
                        if (signals != null)
                        {
                            foreach (ISignal s in signals)
                            {
                                // Locking happens before ExportData runs, so the signals stay
                                // locked for the whole export.
                                if (s != null)
                                    s.Locked = true;
                            }
                        }

                        ExportData(path, info, signals, markers, period, progress, CancellationTokenSource.Token);
                    }
                }
                finally
                {
                    // This finally unlocks the signals even when ExportData throws, before the
                    // outer catch turns that exception into ExportError. Null entries are skipped
                    // in both loops.
                    if (signals != null)
                    {
                        foreach (ISignal s in signals)
                        {
                            if (s != null)
                                s.Locked = false;
                        }
                    }
                }

                ExportFinished?.Invoke(this, new ExportEventArgs());
            }
            catch (Exception ex)
            {
                // ExportFinished is not raised on this path. The message joins the Strings error
                // text, a newline and the exception message.
                ExportError?.Invoke(this, new ExportEventArgs() { ErrorMessage = Strings.Error_while_exporting_recording + ":" + Environment.NewLine + ex.Message });
            }
            finally
            {
                lock (_syncObject)
                {
                    RunExport = false;
                }
                // Runs after success and failure alike: it clears RunExport under the lock and
                // drops the async handle, so IsExporting falls back to RunExport.
                _asyncResult = null;
            }
        }

        public void ExportAsync(string path, IRecordingInfo info, ISignal[]? signals, Marker[] markers, Period period, IProgress<double>? progress)
        {
            // While a background export is still running, this call returns without starting
            // another.
            if (_asyncResult != null && !_asyncResult.IsCompleted)
            {
                return;
            }

            Action<string, IRecordingInfo, ISignal[], Marker[], Period, IProgress<double>> exportRecording = Export;

            // BeginInvoke runs Export on a thread pool thread with no callback or EndInvoke, so
            // the outcome is reported only through the events.
            _asyncResult = exportRecording.BeginInvoke(path, info, signals, markers, period, progress, null, null);
        }

        public void Cancel()
        {
            CancellationTokenSource.Cancel();
        }

        public bool IsExporting
        {
            get
            {
                IAsyncResult asyncResult = _asyncResult;
                if (asyncResult == null)
                {
                    // Without a stored handle, a synchronous export counts as running until
                    // cancellation is requested.
                    return RunExport && !CancellationTokenSource.IsCancellationRequested;
                }

                // With a handle, only the completion of the background call decides.
                return !asyncResult.IsCompleted;
            }
        }

        /// <summary>
        /// Export data to path
        /// </summary>
        /// <param name="path">Path to store signals in</param>
        /// <param name="info">Recording info</param>
        /// <param name="signals">Signals to store</param>
        /// <param name="markers">Markers to store</param>
        /// <param name="period">Period to store. used if no markers are specified</param>
        /// <param name="progress">Reporter for status of export. Progress is reported as a percentage</param>
        /// <param name="token">CancellationToken for cancelling the export</param>
        protected virtual void ExportData(string path, IRecordingInfo info, ISignal[]? signals, Marker[]? markers, Period period, IProgress<double>? progress, CancellationToken token)
        {
        }
    }
}
