/*
 * Represents a recording whose data comes from a recording server connection. It holds the
 * signals, scorings, media channels and file list it is given, and passes the connection to the
 * period handler, data wrapper and bookmark manager it creates. Start and stop times combine the
 * recording info with the signals' own times, and the signals win when they carry a real value.
 * When the signal downloader has video, a finished download loads the video index into the media
 * channels, and every status change is forwarded to the connection. Close shuts down scorings and
 * signals in a fixed order, then drops them and releases the downloader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ComponentModel.BraneRix.DataEngine.Interfaces;
using Lorvitor.ComponentModel.BraneRix.DataEngine.Signals;
using Lorvitor.Core;
using Lorvitor.Core.DataContainer;
using Lorvitor.Core.Interfaces;
using Lorvitor.PriraRa;
using Lorvitor.RecordingServerCore;
using Lorvitor.SystemUtilities;
using Lorvitor.VideoUtilitiesFW;
using Constants = Lorvitor.ComponentModel.Constants;
using ICloudConnectedRecording = Lorvitor.ComponentModel.Cloud.ICloudConnectedRecording;

namespace Lorvitor.RecordingServerCore
{
    /// <summary>
    /// Several members of the two contracts are fixed values or empty methods here:
    /// HasALocalDatabase is false and the two WaitFor methods return at once.
    /// </summary>
    public class LorvitorCloudRecording : IRecording, ICloudConnectedRecording
    {
        private readonly RecordingServerConnection _connection;
        private bool _isOnlineRecording;
        /// <summary>
        /// Filled once from the constructor's array and not changed afterwards.
        /// </summary>
        private readonly List<string> _files = new List<string>();
        private bool _isInPreviewMode;
        /// <summary>
        /// Used only by Close, to save cached derived signals in cloud mode; it is separate from
        /// the settable FileFormat property.
        /// </summary>
        private readonly IWriteableFileFormat _writeableFileFormat;
        private readonly RecordingServerSignalDownloader _signalDownloader;
        public event EventHandler PreviewModeChanged;

        public LorvitorCloudRecording(IRecordingInfo recordingInfo, ISignals signals, IScorings scorings, string[] files,
            IMediaChannels mediaChannels, RecordingServerConnection connection, RecordingServerSignalDownloader signalDownloader)
        {
            Info = recordingInfo;
            Signals = signals;
            Scorings = scorings;
            MediaChannels = mediaChannels;
            // AddRange copies the paths, so later changes to the caller's array do not reach this
            // recording.
            _files.AddRange(files);
            _connection = connection;
            _writeableFileFormat = new LorvitorFileFormat();
            _signalDownloader = signalDownloader;
            // The period handler shares the scorings, signals and connection passed in here.
            PeriodHandler = new RecordingServerPeriodHandler(scorings, signals, _connection);

            // Only downloaders that contain video are subscribed; Close removes the handler either
            // way, which C# allows for a handler that was never added.
            if (_signalDownloader.ContainsVideo)
            {
                _signalDownloader.VideoDownloadStatusChanged += SignalDownloaderOnVideoDownloadStatusChanged;
            }
        }

        public IScorings Scorings { get; private set; }

        public ISignals Signals { get; private set; }

        public IMediaChannels MediaChannels { get; }

        public DateTime StartTime
        {
            get
            {
                // Signals win whenever their start is a real time, that is neither MinValue nor
                // MaxValue, and the info start is only a fallback. Example: info start 08:00 with
                // signals start 08:05 gives 08:05; with signals start MinValue it gives 08:00.
                if (!Info.RecordingStart.HasValue || 
                    (Signals != null && Signals.StartTime != DateTime.MinValue && Signals.StartTime != DateTime.MaxValue))
                {
                    return Signals.StartTime;
                }
                return Info.RecordingStart.Value;
            }
        }

        public DateTime StopTime
        {
            get
            {
                // With neither an info stop nor signals there is no end, so the recording has zero
                // length.
                if (!Info.RecordingStop.HasValue && Signals == null)
                    return StartTime;
                // The info stop is taken only when it is present and the signals are missing or
                // hold MinValue or MaxValue; otherwise the signals' stop is used.
                DateTime time = Info.RecordingStop.HasValue 
                                && (Signals == null || Signals.StopTime == DateTime.MinValue || Signals.StopTime == DateTime.MaxValue)
                    ? Info.RecordingStop.Value : Signals.StopTime;
                // The clamp keeps Duration from going negative. Example: start 08:00, info stop
                // 07:59 and signals stop MinValue give 08:00 and a Duration of zero.
                if (time < StartTime)
                    time = StartTime;
                return time;
            }
        }

        public TimeSpan Duration => StopTime - StartTime;

        /// <summary>
        /// ToArray returns a fresh copy on each call, so callers cannot change the internal list.
        /// </summary>
        public string[] Files => _files.ToArray<string>();

        public IWriteableFileFormat FileFormat { get; set; }

        public IRecordingInfo Info { get; }

        public IRecordingStorage Storage => Info?.Storage;

        public IPeriodHandler PeriodHandler { get; }

        public bool IsReadOnly { get; }

        /// <summary>
        /// True only when there are no signals and no scorings; it reads both collections, so it
        /// needs them set, which is no longer the case after Close.
        /// </summary>
        public bool Empty => Signals.Count == 0 && Scorings.Count == 0;

        public bool PreviewMode
        {
            get
            {
                return _isInPreviewMode;
            }
            set
            {
                // Setting the same value is ignored, so PreviewModeChanged fires only on a real
                // change.
                if(value == _isInPreviewMode)
                {
                    return;
                }

                _isInPreviewMode = value;
                PreviewModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool DownloadWasCancelled { get; set; }

        public bool HasALocalDatabase => false;

        public void WaitForDerivedSignals()
        {
        }

        public void WaitForAllSignalProcessing()
        {
        }

        public bool IsOnlineRecording
        {
            get
            {
                return _isOnlineRecording;
            }

            set
            {
                // Same guard as PreviewMode: OnlineRecordingStatusChanged fires only when the
                // value actually flips.
                if(value == _isOnlineRecording)
                {
                    return;
                }

                _isOnlineRecording = value;
                OnlineRecordingStatusChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler OnlineRecordingStatusChanged;

        public void Close()
        {
            // Scorings are closed before any signal is touched; their device events are closed
            // separately near the end.
            Scorings?.Close();
            if (Signals != null)
            {
                // The first pass handles only derived signals that are disposable, so every one of
                // them is shut down while the non-derived signals are still undisposed.
                for (int index = 0; index < Signals.Count; ++index)
                {
                    if (Signals[index] is IDerivedSignal)
                    {
                        if (Signals[index] is IDisposable disposable)
                        {
                            // A cached derived signal is cancelled first. In cloud mode it is then
                            // saved to the recording's storage path with this recording's file
                            // format, and only after that disposed.
                            if (Signals[index] is ICachedDerivedSignal cache)
                            {
                                cache.Cancel();
                                if (Constants.Settings.CloudMode == ComponentModel.Mode.CloudMode.Cloud)
                                {
                                    cache.SaveSignal(_writeableFileFormat, Info.Storage.FullPath, true);
                                }
                            }
                            // A failing Dispose is logged and the loop goes on, so one bad signal
                            // does not stop the rest from being released.
                            try
                            {
                                disposable.Dispose();
                            }
                            catch (Exception ex)
                            {
                                var signalName = Signals[index].ToString();
                                Logger.Error($"{nameof(Close)}: Error while disposing signal {signalName}", ex);
                            }
                        }
                    }
                }
                // Short pause between the derived pass and the non-derived pass.
                System.Threading.Thread.Sleep(10);
                // The second pass disposes each remaining disposable signal that is not derived,
                // with the same log-and-continue handling.
                for (int index = 0; index < Signals.Count; ++index)
                {
                    if (!(Signals[index] is IDerivedSignal))
                    {
                        if (Signals[index] is IDisposable disposable)
                        {
                            try
                            {
                                disposable.Dispose();
                            }
                            catch (Exception ex)
                            {
                                var signalName = Signals[index].ToString();
                                Logger.Error($"{nameof(Close)}: Error while disposing signal {signalName}", ex);
                            }
                        }
                    }
                }
            }

            Scorings?.DeviceEvents.Close();
            // From here on the recording exposes no signals or scorings, and
            // VerifySignalsHaveCorrectRecordingId reports a failure.
            Signals = null;
            Scorings = null;

            if (_signalDownloader != null)
            {
                // The handler is removed before Dispose so that no status event reaches this
                // recording after the downloader is released.
                _signalDownloader.VideoDownloadStatusChanged -= SignalDownloaderOnVideoDownloadStatusChanged;
            }

            _signalDownloader?.Dispose();
        }

        /// <summary>
        /// Each call creates a new data wrapper over the shared connection.
        /// </summary>
        public IRecordingDataWrapper CreateDataWrapper()
        {
            return new LorvitorCloudRecordingDataWrapper(_connection);
        }

        public IBookmarks CreateBookmarkManager()
        {
            return new Lorvitor.RecordingServerCore.Model.Bookmark.LorvitorCloudBookmarks(_connection);
        }

        /// <summary>
        /// Compares each signal's HASH with the connection's recording id after trimming both.
        /// Every empty id or mismatch adds one line to the message, and the result is valid only if
        /// no line was added. Example: " R1" and "R1 " match; a signal with null Info counts as
        /// empty.
        /// </summary>
        public Validation VerifySignalsHaveCorrectRecordingId()
        {
            if (Signals == null)
            {
                return Validation.Failure("No signals in recording");
            }

            var expectedId = _connection.RecordingId;
            var isValid = true;
            var builder = new System.Text.StringBuilder();

            foreach (var signal in Signals)
            {
                string id = signal.Info?.HASH;
                if (string.IsNullOrEmpty(id))
                {
                    isValid = false;
                    builder.AppendLine(signal.ToString() + " has an empty recording id ");
                }
                else if (!id.Trim().Equals(expectedId.Trim()))
                {
                    isValid = false;
                    builder.AppendLine(signal.ToString() + " has recording id " + id + " - Expected " + expectedId);
                }
            }

            return Validation.Create(isValid, builder.ToString());
        }

        private void SignalDownloaderOnVideoDownloadStatusChanged(object sender, VideoDownloadEventArgs e)
        {
            // Only a Complete status triggers a video load, but every status, Complete included,
            // is passed on to the connection as cloud information.
            if(e.Status == VideoDownloadStatus.Complete)
            {
                LoadVideos();
            }
            _connection.InvokeCloudInformationUpdate(e);
        }

        private void LoadVideos()
        {
            // Media channels that already hold entries are left alone, so repeated Complete events
            // do not load the index twice.
            if(MediaChannels != null && MediaChannels.Any())
            {
                return;
            }
            VideoUtilities.LoadVideoIndexFile(Storage.Directory, MediaChannels);
        }

        /// <summary>
        /// One logger is shared by all instances.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(LorvitorCloudRecording));
    }
}
